using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// Finish for SUBS ViewModel.
    /// </summary>
    public class FinishSubscriptionViewModel : FinishViewModel
    {
        /// <inheritdoc/>
        public FinishSubscriptionViewModel(params object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
