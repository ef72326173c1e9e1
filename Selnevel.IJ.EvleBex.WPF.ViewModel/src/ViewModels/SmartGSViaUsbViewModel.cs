using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model class related to the view when SmartGuideService is started in Setup by USB
    /// </summary>
    public class SmartGSViaUsbViewModel : SmartGSViewModel
    {
        #region Constructor   

        /// <summary>
        /// Initializes a new instance of the SmartGSViaUsbViewModel class.
        /// </summary>
        /// <param name="objectArgs">Use default parameter</param>
        public SmartGSViaUsbViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            // Initialize Screen ID
            this.SmartgsScreenId = "2-12-4";
            // These IDs tell this USB variant apart from the base guide service screens in the
            // screen and error reporting.
            this.ErrorScreenId = "2-12-5";
        }
        #endregion
    }
}
