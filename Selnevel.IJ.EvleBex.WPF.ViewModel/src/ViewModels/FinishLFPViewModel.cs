using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// Finish for LFP ViewModel.
    /// </summary>
    public class FinishLFPViewModel : FinishViewModel
    {
        /// <inheritdoc/>
        public FinishLFPViewModel(params object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
