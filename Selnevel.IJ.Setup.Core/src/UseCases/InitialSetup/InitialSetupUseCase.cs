/*
 * Initial setup of the target printer (the last printer in shared storage): downloads and parses
 * the SmartGS contents for the printer and language, reads device status over IVEC (error to
 * notify, support code, PDR, capabilities, auto ROM update, subscription, initial setup mode) and
 * runs the SmartGS session. Values read from the printer are written back onto the target printer
 * (Pdr, IsSupport*). Scene changes of the SmartGS session are passed on as ScenesDataInfo.
 */
namespace Selnevel.IJ.Setup.UseCase.InitialSetup
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core;
    using Selnevel.IJ.Setup.Core.CoreObjects.DLFileFullPathInfos;
    using Selnevel.IJ.Setup.Core.ICoreHandlers;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.IUseCases;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// 初期設定ユースケース
    /// </summary>
    public class InitialSetupUseCase : UseCaseBase, IInitialSetupUseCase
    {
        /// <summary>
        /// 初期設定モードの値 : ユーザーモード (初期設定済み)
        /// </summary>
        private const string InitialSetupModeUser = "0";

        /// <summary>
        /// Downloads the SmartGS contents for the target printer and prepares them: it creates the
        /// folder, builds the source and destination, fetches the file, unzips it and parses the
        /// XML.
        /// </summary>
        private readonly ISmartGSDLProcessService smartGSDLProcessService;

        /// <summary>
        /// Holds the parsed contents and runs the SmartGS session. It is also the source of
        /// SmartGsStatusInfo and ScenesDataInfo, and its PropertyChanged is partly forwarded by
        /// SmartGSService_PropertyChanged.
        /// </summary>
        private readonly ISmartGSService smartGSService;

        /// <summary>
        /// Each method below that talks to the printer sets this service's TargetPrinter to the
        /// current target printer before the call, so a printer added to shared storage since the
        /// last call is picked up.
        /// </summary>
        private readonly IPrinterCommunicationService printerCommunicationService;

        /// <summary>
        /// Used only by IsPrinterInitialSetup, which is also the one printer read here that does
        /// not set a target printer first.
        /// </summary>
        private readonly IGetDeviceStatusService getDeviceStatusService;

        private readonly IWebManualService webManualService;

        /// <summary>
        /// 最後に読み取ったサポートコード (未取得はnull)
        /// </summary>
        private string currentSupportCode;

        /// <summary>
        /// Backing field for InkColorDataInfo. Setting it through the property raises
        /// PropertyChanged; InkStatusDataInfo has no such notification.
        /// </summary>
        private List<IInkColorData> inkColorDataInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="InitialSetupUseCase"/> class.
        /// </summary>
        /// <param name="serviceList">サービス一覧</param>
        public InitialSetupUseCase(IEnumerable<object> serviceList)
            : base(serviceList)
        {
            // Each service is found in serviceList by its interface type; the as cast leaves the
            // field null when the found object is not of that type.
            this.smartGSDLProcessService = this.ExtractService(typeof(ISmartGSDLProcessService)) as ISmartGSDLProcessService;
            this.smartGSService = this.ExtractService(typeof(ISmartGSService)) as ISmartGSService;
            this.printerCommunicationService = this.ExtractService(typeof(IPrinterCommunicationService)) as IPrinterCommunicationService;
            this.getDeviceStatusService = this.ExtractService(typeof(IGetDeviceStatusService)) as IGetDeviceStatusService;
            this.webManualService = this.ExtractService(typeof(IWebManualService)) as IWebManualService;

            // Subscribed once for the life of this instance. Only ScenesDataInfo changes are
            // passed on to this object's listeners.
            this.smartGSService.PropertyChanged += this.SmartGSService_PropertyChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Read anew from shared storage on every access, so it is null while no printer is stored.
        /// It changes as soon as another printer is added.
        /// </summary>
        public IPrinter TargetPrinter => StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();

        /// <summary>
        /// SmartGSコンテンツの取得に失敗したURL (値はHTTPステータス、不明は0)
        /// </summary>
        public Dictionary<string, uint> SmartGsDlFailDictionary { get; } = new Dictionary<string, uint>();

        /// <summary>
        /// The service's own live collection is returned, not a copy, so callers see entries as the
        /// service adds them.
        /// </summary>
        public ObservableCollection<IParamSmartGsStatus> SmartGsStatusInfo => this.smartGSService.ParamReciveFromPrinterInfoList;

        public IScenesData ScenesDataInfo => this.smartGSService.ScenesDataInfo;

        public List<IInkColorData> InkColorDataInfo
        {
            get
            {
                return this.inkColorDataInfo;
            }

            private set
            {
                // For example, ExecuteSmartGSDLProcess sets this after a parse, and binders are
                // notified of the new ink color list.
                BindingHelper.SetProperty(ref this.inkColorDataInfo, value, this.PropertyChanged, this);
            }
        }

        public List<IInkStatusData> InkStatusDataInfo { get; private set; }

        /// <summary>
        /// Hands the path-building and application-info handlers to the download service, which
        /// ExecuteSmartGSDLProcess then relies on.
        /// </summary>
        public void Initialize(IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler)
        {
            this.smartGSDLProcessService.Initialize(dLSrcDstMakeHandler, getApplicationUniqueInfoHandler);
        }

        /// <summary>
        /// 対象プリンタのSmartGSコンテンツを取得・展開・解析し、SmartGSに設定する
        /// </summary>
        /// <param name="language">コンテンツの言語 (EN, FR, ...)</param>
        public DownloadSetupResult ExecuteSmartGSDLProcess(string language)
        {
            // Cleared first, so after the call the dictionary holds only this run's failure.
            this.SmartGsDlFailDictionary.Clear();
            var printer = this.TargetPrinter;
            // With no target printer, null DeviceID and Pdr values are passed on. Failing to
            // create the folder or to build the paths returns Failure without a fail entry.
            if (!this.smartGSDLProcessService.CreatSmartGSDLFolder()
                || !this.smartGSDLProcessService.GetSrcDstForSmartGS(out string src, out string dst, printer?.DeviceID, printer?.Pdr))
            {
                return DownloadSetupResult.Failure;
            }

            // The proxy credentials used by the latest download, if any, are reused.
            var proxyInfo = StorageFactory.GetSharedInstanceAsReadOnly<IProxyInfo>().ListAllAsReadOnly().LastOrDefault();
            if (!this.smartGSDLProcessService.ExecuteObtainFile(src, dst, proxyInfo))
            {
                // Only a failed download is recorded, keyed by its source URL, with 0 because no
                // HTTP status is known here. Unzip and parse failures return without an entry.
                this.SmartGsDlFailDictionary[src] = 0;
                return DownloadSetupResult.Failure;
            }

            var contentsFolder = this.smartGSDLProcessService.ExecuteSmartGSUnZip(dst);
            // A failed unzip yields null and skips parsing, so both cases end in the single null
            // check below.
            var contentsXMLInfo = contentsFolder == null ? null : this.smartGSDLProcessService.SmartGSXMLParse(contentsFolder, language);
            if (contentsXMLInfo == null)
            {
                return DownloadSetupResult.Failure;
            }

            // The contents go to the SmartGS service before the ink lists are exposed.
            // InkColorDataInfo raises PropertyChanged, while InkStatusDataInfo changes silently.
            this.smartGSService.ContentsXMLInfo = contentsXMLInfo;
            this.InkStatusDataInfo = contentsXMLInfo.InkStatusList;
            this.InkColorDataInfo = contentsXMLInfo.InkColorList;

            // The old path is removed, so shared storage keeps only the folder unpacked by this
            // call.
            StorageFactory.GetSharedInstance<ISmartGSFilePathInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<ISmartGSFilePathInfo>().Add(new SmartGSFilePathInfo { SmartGSFolderPath = contentsFolder });
            return DownloadSetupResult.Success;
        }

        /// <summary>
        /// ユーザーに通知が必要なデバイスエラーか。読み取ったサポートコードとPDRを記録する
        /// </summary>
        public bool IsNotifyDeviceError(bool isSkipNotifyError)
        {
            this.printerCommunicationService.TargetPrinter = this.TargetPrinter;
            // The support code read on the previous call (null on the first) goes to the service.
            // The service returns the tag values it read alongside the result.
            var result = this.printerCommunicationService.IsNotifyDeviceError(isSkipNotifyError, this.currentSupportCode, out Dictionary<string, string> tagResultPairs);
            // The cached code changes only when the printer reported the tag; otherwise the
            // previous value stays.
            if (tagResultPairs.TryGetValue(CoreConstants.IvecTagCurrentSupportCode_Print, out string supportCode))
            {
                this.currentSupportCode = supportCode;
            }

            // The PDR read here is written onto the stored target printer, which
            // ExecuteSmartGSDLProcess later uses to build its download path.
            if (tagResultPairs.TryGetValue(CoreConstants.IvecTagPDR, out string pdr) && this.TargetPrinter != null)
            {
                this.TargetPrinter.Pdr = pdr;
            }

            return result;
        }

        /// <summary>
        /// Returns the value cached by IsNotifyDeviceError without reading the printer; it stays
        /// null until a support code has been read.
        /// </summary>
        public string GetCurrentSupportCode()
        {
            return this.currentSupportCode;
        }

        public string GetPDR()
        {
            this.printerCommunicationService.TargetPrinter = this.TargetPrinter;
            var pdr = this.printerCommunicationService.GetPDR();
            // A null PDR leaves the Pdr already stored on the printer untouched.
            if (pdr != null && this.TargetPrinter != null)
            {
                this.TargetPrinter.Pdr = pdr;
            }

            return pdr;
        }

        public bool IsDoSmartGS()
        {
            this.printerCommunicationService.TargetPrinter = this.TargetPrinter;
            // If the pre-session values cannot be read, the result is false and the SmartGS
            // service is not asked.
            if (!this.printerCommunicationService.GetDeviceServiceBeforeSmartGS(out Dictionary<string, List<string>> readDataListWithIvecTag))
            {
                return false;
            }

            return this.smartGSService.IsDoSmartGS(readDataListWithIvecTag);
        }

        /// <summary>
        /// SmartGSを開始する (StopSmartGS まで戻らない)
        /// </summary>
        public void StartSmartGS()
        {
            // The session is pointed at the printer that is the target at start time, not at any
            // printer added later.
            this.smartGSService.SmartGSTargetPrinter = this.TargetPrinter;
            this.smartGSService.StartSmartGS();
        }

        public void StopSmartGS()
        {
            this.smartGSService.StopSmartGS();
        }

        public void ButtonClick(string printerStatusName, string currentSupportCode, string sendData)
        {
            this.smartGSService.ButtonClick(printerStatusName, currentSupportCode, sendData);
        }

        public void SendProperty(string printerStatusName, string currentSupportCode, string sendPropertyString)
        {
            this.smartGSService.SendProperty(printerStatusName, currentSupportCode, sendPropertyString);
        }

        public bool? IsNeedSettingAutoRomUpdate()
        {
            this.printerCommunicationService.TargetPrinter = this.TargetPrinter;
            // The service's nullable answer is returned unchanged.
            return this.printerCommunicationService.IsNeedSettingAutoRomUpdate();
        }

        public void SetAutoRomUpdate(bool isEnable)
        {
            this.printerCommunicationService.TargetPrinter = this.TargetPrinter;
            this.printerCommunicationService.SetConfigurationAutoRomUpdate(isEnable);
        }

        public bool? IsNeedSubScriptionActivate()
        {
            this.printerCommunicationService.TargetPrinter = this.TargetPrinter;
            return this.printerCommunicationService.IsNeedSubScriptionActivate();
        }

        /// <summary>
        /// プリンタが初期設定済みか (ユーザーモードならtrue、読み取れなければnull)
        /// </summary>
        public bool? IsPrinterInitialSetup()
        {
            // Only the initial setup mode is used; the other two outputs are discarded. A failed
            // read gives null rather than false.
            if (!this.getDeviceStatusService.ParseDeviceInfo(out string initialSetupMode, out _, out _))
            {
                return null;
            }

            // For example, a mode of "0" gives true, and any other string, such as "1", gives
            // false.
            return initialSetupMode == InitialSetupModeUser;
        }

        /// <summary>
        /// プリンタの対応機能を読み取り、対象プリンタに設定する (読み取れなかった機能はnull)
        /// </summary>
        public bool GetDeviceServiceCapability()
        {
            // The printer is read once, so all three capabilities land on the same object even if
            // shared storage changes during the call.
            var printer = this.TargetPrinter;
            this.printerCommunicationService.TargetPrinter = printer;
            if (!this.printerCommunicationService.GetDeviceServiceCapability(out Dictionary<string, bool> tagResultPairs))
            {
                return false;
            }

            // A tag missing from the reply sets the matching capability to null rather than false.
            printer.IsSupportAppSmartGS = GetCapability(tagResultPairs, CoreConstants.IvecTagPrinterSetup);
            printer.IsSupportAutoRomUpdate = GetCapability(tagResultPairs, CoreConstants.IvecTagAutoPrinterRomUpdate);
            printer.IsSupportSubscription = GetCapability(tagResultPairs, CoreConstants.IvecTagSubscriptionState);
            return true;
        }

        public void OpenWebManual(string url)
        {
            this.webManualService.OpenWebManualViaBrowser(url);
        }

        /// <summary>
        /// For example, a reply of {PrinterSetup: true} gives true for that tag and null for the
        /// auto ROM update and subscription tags. A null dictionary gives null.
        /// </summary>
        private static bool? GetCapability(Dictionary<string, bool> tagResultPairs, string tag)
        {
            if (tagResultPairs != null && tagResultPairs.TryGetValue(tag, out bool isSupport))
            {
                return isSupport;
            }

            return null;
        }

        private void SmartGSService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes of any other property are ignored. The event is raised again with this use
            // case as sender, so listeners only ever see this object.
            if (e.PropertyName == nameof(this.ScenesDataInfo))
            {
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.ScenesDataInfo)));
            }
        }
    }
}
