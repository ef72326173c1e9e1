using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// SmartGSStarterViewModel
    /// </summary>
    public class SmartGSStarterViewModel : EvleBexViewModelBase
    {
        /// <inheritdoc/>
        public SmartGSStarterViewModel(params object[] objectArgs) : base(objectArgs, Selnevel.IJ.Common.ViewModel.Properties.ExitButtonState.AlwaysDisable)
        {
        }
    }
}
