using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// Represents a view model for starting smart guide service screen
    /// </summary>
    public class SmartGSViaUsbStarterViewModel : EvleBexViewModelBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the SmartGSViaUsbStarterViewModel class.
        /// </summary>
        /// <param name="objectArgs">Use default parameter</param>
        public SmartGSViaUsbStarterViewModel(object[] objectArgs)
            : base(objectArgs, ExitButtonState.NoCancel)
        {
        }
        #endregion
    }
}
