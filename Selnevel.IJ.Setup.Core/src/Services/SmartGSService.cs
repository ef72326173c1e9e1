/*
 * Runs a polling loop that drives a printer's guided first-time setup. Each pass either sends a
 * pending answer to the printer or reads the printer's setup status through a USB or network
 * IvecHandler. When the status has changed, the loop picks the matching scene from ContentsXMLInfo
 * and publishes it through ScenesDataInfo. SendProperty and ButtonClick only fill the shared
 * paramSendToPrinter buffer and raise isSendData, and the next pass sends that buffer. UpdateInfo
 * can fill the same buffer itself to auto-reply with the OS language, the region, the current time
 * or a fixed scene value. SmartGSTargetPrinter and ContentsXMLInfo must be set before
 * StartSmartGS, which blocks until isSmartGSExecuting is cleared.
 */
namespace Selnevel.IJ.Setup.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Threading;

    using Selnevel.IJ.Setup.Core.CoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.IJ.Setup.Core.CoreHandlers.IvecHandler;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS;
    using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData;
    using Selnevel.IJ.Setup.Core.IServices;

    /// <summary>
    /// Define SmartGSService
    /// </summary>
    public class SmartGSService : ServiceBase, ISmartGSService, INotifyPropertyChanged
    {
        /// <summary>
        /// A instance of ParamSmartGsAction
        /// </summary>
        private readonly ParamSmartGsAction paramSendToPrinter = new ParamSmartGsAction();

        /// <summary>
        /// A instance of ICnmpu2Wrapper
        /// </summary>
        private readonly ICnmpu2Wrapper cnmpu2wapper;

        /// <summary>
        /// A instance of ICnmpu3Wrapper
        /// </summary>
        private readonly ICnmpu3Wrapper cnmpu3wapper;

        /// <summary>
        /// A instance of ICnclxmlWrapper
        /// </summary>
        private readonly ICnclxmlWrapper cnclxmlWapper;

        /// <summary>
        /// Field of errorScenesData
        /// </summary>
        private IScenesData errorScenesData = null;

        /// <summary>
        /// Field of beforePrinterStatus
        /// </summary>
        private string beforePrinterStatus = string.Empty;

        /// <summary>
        /// Field of scenesData
        /// </summary>
        private IScenesData scenesData = new ScenesData(null, null);

        /// <summary>
        /// Field of isSendData
        /// </summary>
        private bool isSendData = false;

        /// <summary>
        /// Guards paramSendToPrinter and isSendData between the loop and callers
        /// </summary>
        private readonly object sendDataLock = new object();

        /// <summary>
        /// Field of isSmartGSExecuting
        /// </summary>
        private bool isSmartGSExecuting = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartGSService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">Dll wrapper list</param>
        public SmartGSService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Each wrapper is the first entry in dllWrapperList that implements the matching
            // interface, wrapped by LoggerFactory.CreateAutoLogger. The cnmpu3 wrapper serves USB
            // printers and cnmpu2 serves network printers in GetSmartGSStatus and
            // SendPrinterStatus, while the cnclxml wrapper is handed to both kinds of handler.
            this.cnmpu2wapper = LoggerFactory.CreateAutoLogger<ICnmpu2Wrapper>(dllWrapperList.FirstOrDefault(d => d is ICnmpu2Wrapper) as ICnmpu2Wrapper);
            this.cnmpu3wapper = LoggerFactory.CreateAutoLogger<ICnmpu3Wrapper>(dllWrapperList.FirstOrDefault(d => d is ICnmpu3Wrapper) as ICnmpu3Wrapper);
            this.cnclxmlWapper = LoggerFactory.CreateAutoLogger<ICnclxmlWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnclxmlWrapper) as ICnclxmlWrapper);
        }

        /// <summary>
        /// Defines the ParamReciveFromPrinterInfoList
        /// </summary>
        public ObservableCollection<IParamSmartGsStatus> ParamReciveFromPrinterInfoList { get; } = new ObservableCollection<IParamSmartGsStatus> { new ParamSmartGsStatus() };

        /// <summary>
        /// Defines the PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the SmartGSTargetPrinter
        /// </summary>
        public IPrinter SmartGSTargetPrinter { get; set; }

        /// <summary>
        /// Gets or sets the ContentsXML Info
        /// </summary>
        public ISmartGSContentsXMLInfo ContentsXMLInfo { get; set; }

        /// <summary>
        /// Gets or sets the ScenesDataInfo
        /// </summary>
        public IScenesData ScenesDataInfo
        {
            get
            {
                // Starts as an empty ScenesData rather than null, because null is the marker set
                // after a failed send or read. A null scene forces the next UpdateInfo to rebuild
                // the scene even when the printer status is unchanged.
                return this.scenesData;
            }

            set
            {
                // The assignment goes through BindingHelper.SetProperty with this service's
                // PropertyChanged handler and the name ScenesDataInfo, so subscribers are told
                // about new scenes, including the null set by ConnectPrinterStatus.
                BindingHelper.SetProperty(ref this.scenesData, value, this.PropertyChanged, this, "ScenesDataInfo");
            }
        }

        /// <summary>
        /// Judge can do SmartGs or not.
        /// </summary>
        /// <returns>can do</returns>
        public virtual bool IsDoSmartGS(Dictionary<string, List<string>> readDataListWithIvecTag)
        {
            // Null input returns false without parsing. Otherwise both flags must be set:
            // ParseSmartGSStatus sets IsInitialStatus when IvecTagMainStatus is present and
            // IsSmartGSSupport when IvecTagPrinterSetup is present. A dictionary holding only the
            // setup tag therefore returns false.
            if (readDataListWithIvecTag == null)
            {
                return false;
            }

            IParamSmartGsStatus paramSGSStatus;
            this.ParseSmartGSStatus(readDataListWithIvecTag, out paramSGSStatus);

            return paramSGSStatus.IsInitialStatus && paramSGSStatus.IsSmartGSSupport;
        }

        /// <summary>
        /// Start SmartGS
        /// </summary>
        /// <returns>Execute state</returns>
        public bool StartSmartGS()
        {
            // The flag is raised before the loop starts. StopSmartGS, or UpdateInfo seeing a
            // non-initial status, clears it, and the loop then ends after the current pass.
            this.isSmartGSExecuting = true;

            // The generic error scene is looked up once, by the StatusName error, so
            // ContentsXMLInfo has to be in place before this call. It stays null when
            // ContentsXMLInfo or its StatusDetail is null. UpdateInfo falls back to it when no
            // scene matches the printer's current support code.
            this.errorScenesData = this.ContentsXMLInfo?.StatusDetail?.Find(n => n.StatusName == "error");

            // Blocks the calling thread for the whole session, pausing about 100 ms per pass
            // inside ConnectPrinterStatus. SendProperty, ButtonClick and StopSmartGS therefore
            // have to be called from another thread. The result is always true once the loop ends;
            // an InvalidOperationException for an unsupported printer type leaves through here
            // instead.
            while (this.isSmartGSExecuting)
            {
                this.ConnectPrinterStatus();
            }

            return true;
        }

        /// <summary>
        /// Send properties info
        /// </summary>
        /// <param name="printerStatusName">printerStatusName</param>
        /// <param name="currentSupportCode">currentSupportCode</param>
        /// <param name="sendPropertyString">sendPropertyString</param>
        public void SendProperty(string printerStatusName, string currentSupportCode, string sendPropertyString)
        {
            // All three fields of the shared buffer are overwritten, unlike in ButtonClick. The
            // flag is raised only after the buffer is filled, so the next ConnectPrinterStatus
            // pass sends this request instead of polling.
            lock (this.sendDataLock)
            {
                this.paramSendToPrinter.PrinterStatusName = printerStatusName;
                this.paramSendToPrinter.CurrentSupportCode = currentSupportCode;
                this.paramSendToPrinter.SendParam = sendPropertyString;

                this.isSendData = true;
            }
        }

        /// <summary>
        /// when user click button or tick event, it will call this method.
        /// </summary>
        /// <param name="pritnerStatusName">printer status name.</param>
        /// <param name="currentSupportCode">current support code</param>
        /// <param name="sendData">send Data</param>
        public void ButtonClick(string pritnerStatusName, string currentSupportCode, string sendData)
        {
            lock (this.sendDataLock)
            {
                this.paramSendToPrinter.PrinterStatusName = pritnerStatusName;
                this.paramSendToPrinter.CurrentSupportCode = currentSupportCode;

                // A null sendData keeps whatever SendParam was left by the previous request or by an
                // auto-reply in UpdateInfo. A button with no value of its own therefore sends that
                // earlier value along with the new status name and support code.
                if (sendData != null)
                {
                    this.paramSendToPrinter.SendParam = sendData;
                }

                this.isSendData = true;
            }
        }

        /// <summary>
        /// Stop smartGS
        /// </summary>
        public void StopSmartGS()
        {
            // Only clears the flag. The loop in StartSmartGS still finishes its current pass,
            // including any send or read in progress and the 100 ms sleep, before StartSmartGS
            // returns.
            this.isSmartGSExecuting = false;
        }

        /// <summary>
        /// This method is used to judge whether or not the parameter that was got from printer matches the specification.
        /// </summary>
        /// <param name="readDataListWithIvecTag">The parameter from printer.</param>
        /// <returns>True: the parameter is matched.</returns>
        internal static bool IsSmartGSReceiveProcessSuccess(Dictionary<string, List<string>> readDataListWithIvecTag)
        {
            // Passed to IvecHandler.GetDeviceServiceStatus as the check a reply must pass. A null
            // dictionary or a missing IvecTagPrinterSetup entry fails it.
            if (readDataListWithIvecTag == null)
            {
                return false;
            }

            List<string> printerSetupDataList;

            if (!readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagPrinterSetup, out printerSetupDataList))
            {
                return false;
            }

            List<string> mainStatusDataList;
            // Ink data is optional. Once IvecTagInk is present, the color, status and order lists
            // must all exist and hold one entry per ink, because ParseSmartGSStatus reads them at
            // the same index. Example: 4 ink entries with 4 colors, 3 statuses and 4 orders
            // returns false.
            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInk, out mainStatusDataList))
            {
                List<string> inkColorDataList;
                List<string> inkStatusDataList;
                List<string> inkOrderDateList;

                if (!readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInkColor, out inkColorDataList)
                    || !readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInkStatus, out inkStatusDataList)
                    || !readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInkOrder, out inkOrderDateList))
                {
                    return false;
                }

                if ((mainStatusDataList.Count != inkColorDataList.Count)
                    || (mainStatusDataList.Count != inkStatusDataList.Count)
                    || (mainStatusDataList.Count != inkOrderDateList.Count))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Get printer SmartGS status
        /// </summary>
        /// <param name="paramSGSStatus">Printer SmartGS status</param>
        /// <returns>Methods result</returns>
        protected virtual bool GetSmartGSStatus(out IParamSmartGsStatus paramSGSStatus)
        {
            // The out value is assigned first, so the caller gets a blank status even when the
            // read fails and false is returned.
            paramSGSStatus = new ParamSmartGsStatus();
            var ivecSettingInfo = this.GetIvecSettingInfo();
            IIvecHandler ivecHandler;
            // A USB printer is addressed by its port name through the cnmpu3 wrapper, and a
            // network printer by its IP address string through cnmpu2. Any other target, including
            // null, throws. A new handler with fresh settings from GetIvecSettingInfo is built on
            // every poll.
            var usbPrinter = this.SmartGSTargetPrinter as IUsbPrinter;
            if (usbPrinter != null)
            {
                ivecHandler = new IvecHandler<ICnmpu3Wrapper>(this.cnclxmlWapper, this.cnmpu3wapper, new List<string> { usbPrinter?.PortName }, ivecSettingInfo);
            }
            else
            {
                var infraPrinter = this.SmartGSTargetPrinter as IInfraPrinter;
                if (infraPrinter == null)
                {
                    throw new InvalidOperationException("SmartGSTargetPrinter");
                }

                ivecHandler = new IvecHandler<ICnmpu2Wrapper>(this.cnclxmlWapper, this.cnmpu2wapper, new List<string> { infraPrinter?.IPAddressStr }, ivecSettingInfo);
            }

            // The twelve tags cover everything ParseSmartGSStatus reads. A tag the printer leaves
            // out simply leaves its field at the default in the parsed status.
            var ivecTags = new List<string>
            {
                CoreConstants.IvecTagPrinterSetup,
                CoreConstants.IvecTagMainStatus,
                CoreConstants.IvecTagInk,
                CoreConstants.IvecTagInkColor,
                CoreConstants.IvecTagInkStatus,
                CoreConstants.IvecTagInkOrder,
                CoreConstants.IvecTagSupportParam,
                CoreConstants.IvecTagCurrentSupportCode,
                CoreConstants.IvecTagProcessingStatus,
                CoreConstants.IvecTagProcessingTotal,
                CoreConstants.IvecTagProcessingRemain,
                CoreConstants.IvecTagProcessingUnit
            };

            Dictionary<string, List<string>> readDataListWithIvecTag;
            // IsSmartGSReceiveProcessSuccess is handed over as the acceptance check for the reply.
            // A false result returns false here, and ConnectPrinterStatus then clears
            // ScenesDataInfo.
            if (!ivecHandler.GetDeviceServiceStatus(ivecTags, out readDataListWithIvecTag, IsSmartGSReceiveProcessSuccess))
            {
                return false;
            }

            this.ParseSmartGSStatus(readDataListWithIvecTag, out paramSGSStatus);

            return true;
        }

        /// <summary>
        /// Send printer status to show key words.
        /// </summary>
        /// <returns>send result.</returns>
        protected virtual bool SendPrinterStatus()
        {
            // Uses the same handler choice as GetSmartGSStatus, so the same printer-type rules and
            // the same exception apply.
            var ivecSettingInfo = this.GetIvecSettingInfo();
            IIvecHandler ivecHandler;
            var usbPrinter = this.SmartGSTargetPrinter as IUsbPrinter;
            if (usbPrinter != null)
            {
                ivecHandler = new IvecHandler<ICnmpu3Wrapper>(this.cnclxmlWapper, this.cnmpu3wapper, new List<string> { usbPrinter?.PortName }, ivecSettingInfo);
            }
            else
            {
                var infraPrinter = this.SmartGSTargetPrinter as IInfraPrinter;
                if (infraPrinter == null)
                {
                    throw new InvalidOperationException("SmartGSTargetPrinter");
                }

                ivecHandler = new IvecHandler<ICnmpu2Wrapper>(this.cnclxmlWapper, this.cnmpu2wapper, new List<string> { infraPrinter?.IPAddressStr }, ivecSettingInfo);
            }

            // Writes the buffered answer as a configuration without starting a job: the status
            // name, SendParam and CurrentSupportCode as filled by SendProperty, ButtonClick or
            // UpdateInfo. The buffer is not cleared afterwards, so its values carry over into
            // later requests.
            string printerStatusName;
            string sendParam;
            string currentSupportCode;
            lock (this.sendDataLock)
            {
                printerStatusName = this.paramSendToPrinter.PrinterStatusName;
                sendParam = this.paramSendToPrinter.SendParam;
                currentSupportCode = this.paramSendToPrinter.CurrentSupportCode;
            }

            return ivecHandler.SetConfigurationWithoutStartJob(printerStatusName, sendParam, currentSupportCode, null);
        }

        /// <summary>
        /// Connect printer status.
        /// </summary>
        private void ConnectPrinterStatus()
        {
            // Catches a stop that arrives between loop passes.
            if (!this.isSmartGSExecuting)
            {
                return;
            }

            // A pending answer takes priority, and a pass either sends or polls, never both, so
            // the status read after an answer comes at least one pass later. isSendData is lowered
            // whether or not the send succeeded, so the loop does not repeat a failed answer. The
            // null scene instead makes the next poll rebuild the screen.
            if (this.isSendData)
            {
                lock (this.sendDataLock)
                {
                    this.isSendData = false;
                }

                if (!this.SendPrinterStatus())
                {
                    this.ScenesDataInfo = null;
                }
            }
            else
            {
                IParamSmartGsStatus paramSGSStatus;

                // A failed read also clears the scene, and UpdateInfo is only called with a
                // successfully parsed status.
                if (this.GetSmartGSStatus(out paramSGSStatus))
                {
                    this.UpdateInfo(paramSGSStatus);
                }
                else
                {
                    this.ScenesDataInfo = null;
                }
            }

            // set sleep time to reduce CPU usage.
            Thread.Sleep(100);
        }

        /// <summary>
        /// Parse SmartGs status.
        /// </summary>
        /// <param name="readDataListWithIvecTag">readDataListWithIvecTag</param>
        /// <param name="getParamSGSStatus">getParamSGSStatus</param>
        private void ParseSmartGSStatus(Dictionary<string, List<string>> readDataListWithIvecTag, out IParamSmartGsStatus getParamSGSStatus)
        {
            getParamSGSStatus = new ParamSmartGsStatus();

            // Each tag is optional. The mere presence of IvecTagPrinterSetup, IvecTagMainStatus or
            // IvecTagProcessingStatus sets its flag, whatever the value, and a missing tag leaves
            // the new status at its default.
            var paramSGSStatus = new ParamSmartGsStatus();

            List<string> smartGsData;
            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagPrinterSetup, out smartGsData))
            {
                paramSGSStatus.IsSmartGSSupport = true;
            }

            List<string> mainStatusDataList;
            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagMainStatus, out mainStatusDataList))
            {
                paramSGSStatus.IsInitialStatus = true;
                // Only the first entry becomes PrinterStatus; an empty list gives null.
                paramSGSStatus.PrinterStatus = mainStatusDataList.FirstOrDefault();
            }

            List<string> mainStatusDataListCount;
            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInk, out mainStatusDataListCount))
            {
                List<string> inkColorDataList;
                readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInkColor, out inkColorDataList);

                List<string> inkStatusDataList;
                readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInkStatus, out inkStatusDataList);

                List<string> inkOrderDateList;
                readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInkOrder, out inkOrderDateList);

                // Builds one InkInfoData per IvecTagInk entry, taking the color, status and order
                // at the same index. A shorter list yields the default at that index, and a null
                // order converts to 0 because Convert.ToInt32 treats a null string as zero.
                // Example: orders "1" and "2" give InkOrder 1 for ink 0 and 2 for ink 1.
                for (var i = 0; i < mainStatusDataListCount.Count; i++)
                {
                    IInkInfoData inkInfo = new InkInfoData
                    {
                        InkColorName = inkColorDataList.ElementAtOrDefault(i),
                        InkStatus = inkStatusDataList.ElementAtOrDefault(i),
                        InkOrder = Convert.ToInt32(inkOrderDateList.ElementAtOrDefault(i), CultureInfo.InvariantCulture)
                    };

                    paramSGSStatus.InkInfo.Add(inkInfo);
                }
            }

            List<string> supportParamData;
            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagSupportParam, out supportParamData))
            {
                // The printer sends its choices as one comma-separated string in the first entry.
                // For example, "A,B,C" becomes SupportParam A, B, C in that order, and UpdateInfo
                // keeps that order when it filters scene lists.
                var temp = supportParamData.FirstOrDefault()?.Split(new char[] { ',' });
                if (temp != null)
                {
                    foreach (var item in temp)
                    {
                        paramSGSStatus.SupportParam.Add(item);
                    }
                }
            }

            List<string> currentSupportCode;
            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagCurrentSupportCode, out currentSupportCode))
            {
                // UpdateInfo matches this code against scene StatusName values while the printer
                // reports the error state.
                paramSGSStatus.CurrentSupportCode = currentSupportCode.FirstOrDefault();
            }

            List<string> processStatusData;
            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagProcessingStatus, out processStatusData))
            {
                // Only the tag's presence matters here; its value is not read.
                paramSGSStatus.IsProcessingStatus = true;
            }

            List<string> processingTotal;
            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagProcessingTotal, out processingTotal))
            {
                // Counts are parsed with the invariant culture: "12" gives 12, and an empty list
                // gives 0. Text that is not an integer throws FormatException.
                paramSGSStatus.ProcessingTotal = Convert.ToInt32(processingTotal.FirstOrDefault(), CultureInfo.InvariantCulture);
            }

            List<string> processingRemain;
            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagProcessingRemain, out processingRemain))
            {
                paramSGSStatus.ProcessingRemain = Convert.ToInt32(processingRemain.FirstOrDefault(), CultureInfo.InvariantCulture);
            }

            List<string> processingUnit;
            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagProcessingUnit, out processingUnit))
            {
                paramSGSStatus.ProcessingUnit = processingUnit.FirstOrDefault();
            }

            getParamSGSStatus = paramSGSStatus;
        }

        /// <summary>
        /// update status information.
        /// </summary>
        /// <param name="paramSGSStatus">paramSGSStatus</param>
        private void UpdateInfo(IParamSmartGsStatus paramSGSStatus)
        {
            // In this class the list is only ever cleared and refilled with a single status,
            // starting from one default ParamSmartGsStatus, so the first poll is compared against
            // default values.
            var targetParamReciveFromPrinterInfo = this.ParamReciveFromPrinterInfoList.FirstOrDefault();

            // A poll identical to the stored one is ignored unless a failure cleared the scene.
            // Returning here skips the ResetIndex call below, so the scene index is not reset
            // every 100 ms while the user works through a screen.
            if (DiffPrinterParam(targetParamReciveFromPrinterInfo, paramSGSStatus) || this.ScenesDataInfo == null)
            {
                this.ParamReciveFromPrinterInfoList.Clear();
                this.ParamReciveFromPrinterInfoList.Add(paramSGSStatus);
            }
            else
            {
                return;
            }

            targetParamReciveFromPrinterInfo = paramSGSStatus;

            // A status without IvecTagMainStatus ends the session: the loop is stopped and the
            // current scene stays as it was.
            if (!targetParamReciveFromPrinterInfo.IsInitialStatus)
            {
                this.StopSmartGS();
                return;
            }

            // In the error state the scene is chosen by matching the printer's current support
            // code against StatusName, with the generic error scene cached by StartSmartGS as the
            // fallback. This branch runs on every changed poll, even when the status name stays
            // error, so a new support code switches the screen.
            if (targetParamReciveFromPrinterInfo.PrinterStatus.Equals("error", StringComparison.InvariantCulture))
            {
                var supportCodeErrorScenesData = this.ContentsXMLInfo?.StatusDetail?.Find(
                                              n => n.StatusName.Equals(targetParamReciveFromPrinterInfo.CurrentSupportCode, StringComparison.InvariantCulture));

                if (supportCodeErrorScenesData == null)
                {
                    this.ScenesDataInfo = this.errorScenesData;
                }
                else
                {
                    this.ScenesDataInfo = supportCodeErrorScenesData;
                }
            }
            else if (!this.beforePrinterStatus.Equals(targetParamReciveFromPrinterInfo.PrinterStatus, StringComparison.InvariantCulture) || this.ScenesDataInfo == null)
            {
                // Outside the error state, a scene is rebuilt only when the status name differs
                // from the last one handled or the scene was cleared. Other changes, such as ink
                // or progress values, just refresh the stored status and reset the scene index.
                var senseDataResult = this.ContentsXMLInfo?.StatusDetail?.Find(
                                          n => n.StatusName.Equals(targetParamReciveFromPrinterInfo.PrinterStatus, StringComparison.InvariantCulture));

                // if sense data result is null means printer status is not defined in XML, so we won't do anything.
                if (senseDataResult == null)
                {
                    // Returning here also skips the update of beforePrinterStatus and
                    // ScenesDataInfo, so the same status is looked up again on the next changed
                    // poll.
                    return;
                }

                var isAutoSend = false;

                // Auto-replies apply only to single-scene statuses. The flags are checked in the
                // order country, language, time, fixed value, and the first one set on the default
                // scene decides. Multi-scene statuses are always left for the user to answer.
                if (senseDataResult.SceneCount == 1)
                {
                    // If the OS region maps to a value the printer supports, that value is already
                    // in SendParam and the flag stays true. Otherwise the flag is cleared and the
                    // list is cut to the entries whose Param the printer supports, in the
                    // printer's order: SupportParam B, A against list entries A, C, B leaves B, A.
                    // Both changes are made on the scene object held in ContentsXMLInfo, so they
                    // persist when this status comes back.
                    if (senseDataResult.DefaultScene?.IsAutoReplyWithActionCountry ?? false)
                    {
                        isAutoSend = this.IsAutoSendCountry(targetParamReciveFromPrinterInfo);
                        senseDataResult.DefaultScene.IsAutoReplyWithActionCountry = isAutoSend;

                        if (!isAutoSend)
                        {
                            var supportParamList = targetParamReciveFromPrinterInfo.SupportParam;
                            var list = new List<IListData>();
                            for (var i = 0; i < supportParamList.Count; i++)
                            {
                                var param = supportParamList[i];
                                for (var j = 0; j < senseDataResult.DefaultScene.ListDataList.Count; j++)
                                {
                                    if (senseDataResult.DefaultScene.ListDataList[j].Param == param)
                                    {
                                        list.Add(senseDataResult.DefaultScene.ListDataList[j]);
                                        break;
                                    }
                                }
                            }

                            senseDataResult.DefaultScene.ListDataList = list;
                        }
                    }
                    else if (senseDataResult.DefaultScene?.IsAutoReplyWithActionLangage ?? false)
                    {
                        // Same handling as the country case, but keyed on the OS culture name and
                        // the SmartGSLanguage table instead of the region.
                        isAutoSend = this.IsAutoSendLangage(targetParamReciveFromPrinterInfo);
                        senseDataResult.DefaultScene.IsAutoReplyWithActionLangage = isAutoSend;

                        if (!isAutoSend)
                        {
                            var supportParamList = targetParamReciveFromPrinterInfo.SupportParam;
                            var list = new List<IListData>();
                            for (var i = 0; i < supportParamList.Count; i++)
                            {
                                var param = supportParamList[i];
                                for (var j = 0; j < senseDataResult.DefaultScene.ListDataList.Count; j++)
                                {
                                    if (senseDataResult.DefaultScene.ListDataList[j].Param == param)
                                    {
                                        list.Add(senseDataResult.DefaultScene.ListDataList[j]);
                                        break;
                                    }
                                }
                            }

                            senseDataResult.DefaultScene.ListDataList = list;
                        }
                    }
                    else if (senseDataResult.DefaultScene?.IsAutoReplyWithActionTime ?? false)
                    {
                        // A time reply is always sent. SendParam stays "0" unless the printer's
                        // first support parameter is non-empty, in which case it becomes the
                        // current local time formatted with
                        // CoreConstants.SmartGSTimeSettingFormatStr.
                        isAutoSend = true;
                        // the param must be "0" when printer status is idle, so we just set it as default value.
                        this.paramSendToPrinter.SendParam = "0";

                        if (targetParamReciveFromPrinterInfo?.SupportParam?.Count > 0 && !string.IsNullOrEmpty(targetParamReciveFromPrinterInfo.SupportParam?.FirstOrDefault()))
                        {
                            this.paramSendToPrinter.SendParam = DateTime.Now.ToString(CoreConstants.SmartGSTimeSettingFormatStr, CultureInfo.InvariantCulture);
                        }
                    }
                    else if (senseDataResult.DefaultScene?.IsAutoReplyWithParam ?? false)
                    {
                        // Sends the AutoReplyParam defined on the scene unchanged.
                        isAutoSend = true;

                        this.paramSendToPrinter.SendParam = senseDataResult.DefaultScene.AutoReplyParam;
                    }
                }

                // Only the status name is set here; CurrentSupportCode keeps whatever the previous
                // send left in the buffer. The reply goes out on the next loop pass, while the
                // scene below is still published.
                if (isAutoSend)
                {
                    this.paramSendToPrinter.PrinterStatusName = targetParamReciveFromPrinterInfo.PrinterStatus;
                    this.isSendData = true;
                }

                this.ScenesDataInfo = senseDataResult;
            }

            // Every path that reaches here restarts the scene at its first index: an error scene,
            // a new scene, or an unchanged status name with changed details.
            this.ScenesDataInfo.ResetIndex();

            // Remembered so the next poll can tell whether the status name changed. The error
            // branch updates it too, so going from error back to a status seen earlier still
            // rebuilds that status's scene.
            this.beforePrinterStatus = targetParamReciveFromPrinterInfo.PrinterStatus;
        }

        /// <summary>
        /// DiffPrinterParam
        /// </summary>
        /// <param name="beforeStatus">beforeStatus</param>
        /// <param name="afterStatus">afterStatus</param>
        /// <returns>result</returns>
        private static bool DiffPrinterParam(IParamSmartGsStatus beforeStatus, IParamSmartGsStatus afterStatus)
        {
            // Compares field by field and returns true at the first difference. Ink entries and
            // support parameters are compared by position, so the same values in another order
            // count as a change: SupportParam A, B against B, A returns true.
            if (beforeStatus.IsSmartGSSupport != afterStatus.IsSmartGSSupport)
            {
                return true;
            }

            if (beforeStatus.IsInitialStatus != afterStatus.IsInitialStatus)
            {
                return true;
            }

            if (beforeStatus.PrinterStatus != afterStatus.PrinterStatus)
            {
                return true;
            }

            if (beforeStatus.InkInfo.Count != afterStatus.InkInfo.Count)
            {
                return true;
            }

            for (var i = 0; i < beforeStatus.InkInfo.Count; i++)
            {
                var beforeInkInfoData = beforeStatus.InkInfo[i];
                var afterInkInfoData = afterStatus.InkInfo[i];

                if (beforeInkInfoData.InkColorName != afterInkInfoData.InkColorName)
                {
                    return true;
                }

                if (beforeInkInfoData.InkOrder != afterInkInfoData.InkOrder)
                {
                    return true;
                }

                if (beforeInkInfoData.InkStatus != afterInkInfoData.InkStatus)
                {
                    return true;
                }
            }

            if (beforeStatus.SupportParam.Count != afterStatus.SupportParam.Count)
            {
                return true;
            }

            for (var i = 0; i < beforeStatus.SupportParam.Count; i++)
            {
                if (beforeStatus.SupportParam[i] != afterStatus.SupportParam[i])
                {
                    return true;
                }
            }

            if (beforeStatus.CurrentSupportCode != afterStatus.CurrentSupportCode)
            {
                return true;
            }

            if (beforeStatus.IsProcessingStatus != afterStatus.IsProcessingStatus)
            {
                return true;
            }

            if (beforeStatus.ProcessingTotal != afterStatus.ProcessingTotal)
            {
                return true;
            }

            if (beforeStatus.ProcessingRemain != afterStatus.ProcessingRemain)
            {
                return true;
            }

            if (beforeStatus.ProcessingUnit != afterStatus.ProcessingUnit)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Is auto send language.
        /// </summary>
        /// <param name="printerStatus">printerStatus</param>
        /// <returns>Is auto send or not.</returns>
        private bool IsAutoSendLangage(IParamSmartGsStatus printerStatus)
        {
            // The full culture name, such as en-US, is the key into
            // CoreDictionaries.SmartGSLanguage.
            var osSettingParam = CultureInfo.CurrentCulture.Name;

            return this.IsAutoSendParamater(printerStatus, CoreDictionaries.SmartGSLanguage, osSettingParam);
        }

        /// <summary>
        /// Is auto send country.
        /// </summary>
        /// <param name="printerStatus">printerStatus</param>
        /// <returns>Is auto send or not.</returns>
        private bool IsAutoSendCountry(IParamSmartGsStatus printerStatus)
        {
            // The region is built from the current culture's name, and its three-letter ISO code,
            // such as USA for en-US, is the key into CoreDictionaries.SmartGSRegion.
            var regionInfo = new RegionInfo(CultureInfo.CurrentCulture.Name);

            var osSettingParam = regionInfo.ThreeLetterISORegionName;

            return this.IsAutoSendParamater(printerStatus, CoreDictionaries.SmartGSRegion, osSettingParam);
        }

        /// <summary>
        /// Is auto send paramater.
        /// </summary>
        /// <param name="printerStatus">printerStatus</param>
        /// <param name="paramaterDictionary">paramaterDictionary</param>
        /// <param name="osSettingParam">osSettingParam</param>
        /// <returns>Is auto send or not.</returns>
        private bool IsAutoSendParamater(IParamSmartGsStatus printerStatus, IReadOnlyDictionary<string, string> paramaterDictionary, string osSettingParam)
        {
            // Succeeds only when the OS value is a key of the table and the mapped value is among
            // the printer's SupportParam entries. Only then is SendParam overwritten, so a false
            // result leaves the buffer untouched. Example: key K mapped to V, with SupportParam V,
            // W, writes V and returns true.
            if (paramaterDictionary.ContainsKey(osSettingParam) && printerStatus.SupportParam.Contains(paramaterDictionary[osSettingParam]))
            {
                this.paramSendToPrinter.SendParam = paramaterDictionary[osSettingParam];
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get ivec setting info.
        /// </summary>
        /// <returns>IvecSettingInfo.</returns>
        private IIvecSettingInfo GetIvecSettingInfo()
        {
            // A new setting set is built for every handler. The PU2 and PU3 settings each get
            // their own no-content timeout and try count for guided setup and share one retry wait
            // time; which set applies is left to IvecHandler.
            var pu2PrinterCommInfo = new PrinterCommInfo
            {
                PuConnectionTimeout = CoreConstants.PU2READ_NOCONTENT_RETRY_TIMEOUT_SGS,
                PuConnectionTryCount = CoreConstants.IvecTryCountForPU2SGS,
                PuConnectionRetryWaitTime = CoreConstants.IvecRetryWaitTimeForSGS
            };

            var pu3PrinterCommInfo = new PrinterCommInfo
            {
                PuConnectionTimeout = CoreConstants.PU3READ_NOCONTENT_RETRY_TIMEOUT_SGS,
                PuConnectionTryCount = CoreConstants.IvecTryCountForPU3SGS,
                PuConnectionRetryWaitTime = CoreConstants.IvecRetryWaitTimeForSGS
            };

            var ivecSettingInfo = new IvecSettingInfo()
            {
                PU2IvecSettingInfo = pu2PrinterCommInfo,
                PU3IvecSettingInfo = pu3PrinterCommInfo
            };

            return ivecSettingInfo;
        }
    }
}
