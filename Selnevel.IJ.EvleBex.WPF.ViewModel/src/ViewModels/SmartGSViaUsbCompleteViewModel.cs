using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The View Model class for app-sgsamazon screen
    /// </summary>
    public class SmartGSViaUsbCompleteViewModel : ShowWiFiInductionPopupViewModelBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the SmartGSViaUsbCompleteViewModel class.
        /// </summary>
        /// <param name="objectArgs">Use default parameter</param>
        public SmartGSViaUsbCompleteViewModel(object[] objectArgs)
            : base(objectArgs)
        {
        }
        #endregion

        #region Protected Method
        /// <summary>
        /// Gets the result of Smart Guide Service feature
        /// or WiFi Induction
        /// </summary>
        /// <returns>the result of Smart Guide Service feature
        /// or WiFi Induction</returns>
        protected override WifiOrUsbDeterminationResult GetDeterminationResult()
        {
            // This screen always resolves to wireless induction without checking the printer or
            // the guide service.
            return WifiOrUsbDeterminationResult.WifiInduction;
        }
        #endregion
    }
}
