using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The View Model class for app-sgsamazon-download screen
    /// </summary>
    public class SmartGSViaUsbDownloadViewModel : ShowWiFiInductionPopupViewModelBase
    {
        #region public
        /// <summary>
        /// Gets the IsDownloadError in UsageInfoManager
        /// </summary>
        public IUsageInfo IsDownloadError { get; } = new UsageInfo("IsDownloadError");
        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the SmartGSViaUsbDownloadViewModel class.
        /// </summary>
        /// <param name="objectArgs">Use default parameter</param>
        public SmartGSViaUsbDownloadViewModel(object[] objectArgs)
            : base(objectArgs)
        {
        }
        #endregion
        #region Protected Method

        /// <summary>
        /// To get Smart Guide Service feature result or wifi induction result
        /// </summary>
        /// <returns>If attempt to start smart guide is not success return WifiInduction or UsbInduction</returns>
        protected override WifiOrUsbDeterminationResult GetDeterminationResult()
        {
            // The checks run in order and stop at the first that decides, so the guide service
            // contents are downloaded only when every earlier check passes.
            var isSupportAppSmartGS = IsSupportAppSmartGS();

            // this printer cannot get capability
            if (isSupportAppSmartGS == null)
            {
                // When the capability cannot be read, the flow falls back to USB induction rather
                // than wireless.
                return WifiOrUsbDeterminationResult.UsbInduction;
            }

            // no support app smart gs
            if (isSupportAppSmartGS.Value == false)
            {
                return WifiOrUsbDeterminationResult.WifiInduction;
            }

            // not need sgs
            if (!IsDoSmartGS())
            {
                return WifiOrUsbDeterminationResult.WifiInduction;
            }

            // goto usbInduction when downloading error happend
            if (!IsSuccessDownloadSmartGSContents())
            {
                // A download failure sends the user to USB induction, while an unsupported or
                // unneeded guide service goes to wireless.
                return WifiOrUsbDeterminationResult.UsbInduction;
            }

            // can't decide wifi or usb induction
            // need preform sgs in next moment
            return WifiOrUsbDeterminationResult.Indeterminant;
        }
        #endregion

        /// <summary>
        /// To check whether SmartGuideservice is supported or not
        /// </summary>
        /// <returns>Check result,null if cannot get printer capability </returns>
        private bool? IsSupportAppSmartGS()
        {
            // The capability must be fetched first; IsSupportAppSmartGS is only asked after this
            // succeeds.
            if (!MsInitialSetupUseCase.GetPrinterCapability())
            {
                return null;
            }

            return MsInitialSetupUseCase.IsSupportAppSmartGS();
        }

        /// <summary>
        /// To check whether smart guide requires or not
        /// </summary>
        /// <returns>smart guide require result</returns>
        private bool IsDoSmartGS()
        {
            CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_sgs_check);

            return MsInitialSetupUseCase.IsDoSmartGS();
        }

        /// <summary>
        /// To check whether SmartGuideservice feature contents have been downloaded successfully
        /// </summary>
        /// <returns>downloaded result of SmartGuideService feature contents</returns>
        private bool IsSuccessDownloadSmartGSContents()
        {
            CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_sgs_execute);
            if (MsInitialSetupUseCase.ExecuteSmartGSDLProcess() == ViewProcessResult.Success)
            {
                // The flag is written on both outcomes so a value from an earlier attempt never
                // lingers.
                IsDownloadError.UpdateByValue(false);
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_sgs_start);
                return true;
            }

            IsDownloadError.UpdateByValue(true);
            CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_sgs_error_contents_download);
            return false;
        }
    }
}
