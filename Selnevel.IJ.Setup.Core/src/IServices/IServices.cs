/*
 * Public surfaces of the core services, as the core use cases reach them through
 * UseCaseBase.ExtractService. Variants of one job share an interface (UsbSearch / UsbPortSearch,
 * TestPrint / TestPrintForUserAuthority, WebManual / WebManualForUserAuthority).
 */
namespace Selnevel.IJ.Setup.Core.IServices
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Net;
    using System.Threading.Tasks;
    using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
    using Selnevel.IJ.Setup.Core.ICoreHandlers;
    using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>別アプリケーションの実行</summary>
    public interface IAppExecuteService
    {
        /// <summary>
        /// Two ways to run an IEIRExecuteInfo made by CreateEIRAppExecuteInfo: silently or by
        /// opening a browser.
        /// </summary>
        bool ExecuteEIR_SilentMode(IEIRExecuteInfo appInfo);

        bool ExecuteEIR_OpenBrowser(IEIRExecuteInfo appInfo);

        bool ExecuteAWI(IAppExecuteInfo appInfo);

        /// <summary>
        /// The overloads differ only by the out type, string or uint, so the declared out variable
        /// decides which kind of registry value is read.
        /// </summary>
        bool GetOtherAppRegistry(ReadOnlyRegistrySubKey readRegistryEntry, string entry, out string value);

        bool GetOtherAppRegistry(ReadOnlyRegistrySubKey readRegistryEntry, string entry, out uint value);

        IEIRExecuteInfo CreateEIRAppExecuteInfo();

        IAppExecuteInfo CreateAppExecuteInfo();

        /// <summary>
        /// Pair each successful LaunchSetupHelper with CloseSetupHelper, because the helper is a
        /// separate administrator process.
        /// </summary>
        bool LaunchSetupHelper();

        void CloseSetupHelper();
    }

    /// <summary>アプリケーション情報の登録 (ファイアウォール、レジストリ、接続情報、ショートカット)</summary>
    public interface IAppInfoRegisterService
    {
        bool RegistFirewallUnblock(string appPath, string appName);

        bool UnregistFirewallUnblock(string appPath, string appName);

        void SetRegistryInstalledDevice(string printerCategory, string deviceID, string entry, RegistryEntryType regType, string value);

        /// <summary>
        /// Same as SetRegistryInstalledDevice, but with serialNumber as an added key part, so
        /// values can differ between units that share one deviceID.
        /// </summary>
        void SetRegistryInstalledSerealDevice(string printerCategory, string deviceID, string serialNumber, string entry, RegistryEntryType regType, string value);

        void SetRegistryLatestDevice(string entry, RegistryEntryType regType, string value);

        bool SaveRegistryEntry(string subKey, string entry, RegistryEntryType regType, string value);

        void SetRegistryEULAVersion(string eulaPath);

        bool GetSetupStartTimeForApps(out string timeStr);

        void CreateConnectInfo(IPrinter printerInfo);

        void CreateShortcut(string fullpath, string targetPath, bool isDesktop);

        void CreateInternetShortcut(string fullpath, string targetPath);

        void CreateDirectory(string folderPath);
    }

    /// <summary>アプリケーションのインストール</summary>
    public interface IAppInstallService
    {
        void DeleteAppInstallRegSubkey();

        bool IsAvailableShowSendInfoEULA(string appPath, List<string> resourceIDs);

        Dictionary<string, string> GetShowSendInfoEULA(string appPath, List<string> resourceIDs);

        bool InstallESP(IAppInstaller installer, bool almAgree, bool gaAgreeForIntalledApps);

        bool InstallEIR(IAppInstaller installer);

        IAppInstaller CreateAppInstallerInfo();
    }

    /// <summary>アプリケーションのダウンロード</summary>
    public interface IApplicationDLProcessService : INotifyPropertyChanged
    {
        bool IsCanceling { get; }

        ulong AlreadyDownloadSize { get; }

        int DLSizeDecisionCount { get; }

        ulong DlTotalFilesSize { get; }

        /// <summary>
        /// The handler is passed by ref, so the service can combine into or replace the caller's
        /// delegate variable. Call Initialize before the other members.
        /// </summary>
        void Initialize(IXMLCheckHandler xMLCheckHandler, IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler, ref PropertyChangedEventHandler usecaseChangedEventHandler);

        bool CreateAppXMLDLFolder();

        bool CreateAppModuleDLFolder();

        /// <summary>
        /// Both return the remote source in src and the local target in dst, ready to pass to
        /// ExecuteObtainFile as url and path.
        /// </summary>
        bool GetSrcDstForAppXML(IAppDownloadInfo appDownloadInfo, LatestType latestType, out string src, out string dst);

        bool GetSrcDstForAppModule(IAppDownloadInfo appDownloadInfo, LatestType latestType, out string src, out string dst);

        /// <summary>アプリケーションXMLからこの機種・OS向けのモジュールURLを得る (なければnull)</summary>
        string ApplicationXMLParse(string appXMLFilePath);

        /// <summary>
        /// Returns a bool, whereas ILatestProcessService.ExecuteObtainFile returns a DownloadResult
        /// that can carry more outcomes.
        /// </summary>
        bool ExecuteObtainFile(string url, string path, IProxyInfo proxyInfo);

        void InitializeFileSizeCount();

        /// <summary>zipを展開し、中の唯一のフォルダを返す (失敗時はnull)</summary>
        string ExecuteApplicationUnZip(string appZipFilePath);
    }

    /// <summary>ケーブルレスセットアップ</summary>
    public interface ICablelessSetupService
    {
        IClsPrinter TargetClsPrinter { get; set; }

        Action<IPrinter> SearchClsCallBackAction { get; set; }

        Action<INic> GetNicInfoCallBackAction { get; set; }

        Action<IAccessPoint> SearchApCallBackAction { get; set; }

        Action<IAccessPoint> SearchApByPrinterCallBackAction { get; set; }

        SupportFrequencyBand FrequencyOfPrinter { get; }

        IAccessPoint ApConnectedBeforeCls { get; set; }

        /// <summary>
        /// Found printers and APs reach the caller through the callback properties above, so set
        /// those callbacks before starting a search.
        /// </summary>
        bool SearchClsAndAps();

        IEnumerable<INic> GetAllNics();

        bool IsMismatchFrequency(List<IAccessPoint> apList);

        bool ConnectClsPrinter();

        /// <summary>
        /// Takes the NIC to run CLS on, the AP the PC was connected to beforehand and the target
        /// printer. ApConnectedBeforeCls and TargetClsPrinter hold the same kinds of values, so
        /// call this before the connect, search and send steps.
        /// </summary>
        bool InitializeCls(INic executeClsNic, IAccessPoint apConnectedBeforeCls, IClsPrinter clsPrinter);

        /// <summary>
        /// DesignatedAPSearch, SendInfraInfoToPrinter and DisconnectClsAndReconnectAp return their
        /// own result enums rather than bool, so callers branch on more than plain success or
        /// failure.
        /// </summary>
        CLSApSearchResult DesignatedAPSearch(IAccessPoint targetAp);

        bool FullApSearch();

        CLSProcessResult SendInfraInfoToPrinter(IAccessPoint targetAp, IAccessPoint detectApByPrinter);

        CLSDisconnectResult DisconnectClsAndReconnectAp();

        bool SearchTargetAp(IAccessPoint accessPoint);

        bool ClsConnectionCheck();

        bool ClsExistenceCheck();

        bool ConnectApForPasswordCheck(IAccessPoint accessPoint, string apPassword);

        /// <summary>CLSを実行したNICをAPに接続し、DHCPでアドレスを得る</summary>
        bool ConnectPCToAp(IAccessPoint accessPoint, string apPassword, bool isTemporaryProfile);

        /// <summary>
        /// Takes no access point and no NIC, so it can only judge the password text against the
        /// authentication type.
        /// </summary>
        bool CheckPasswordFormat(ApPassAuthentication authentication, string apPassword);

        bool CheckClsModeMacAddressMatch(IInfraPrinter printer);
    }

    /// <summary>既定のプリンタ</summary>
    public interface IDefaultPrinterService
    {
        bool IsLegacyDefaultPrinterMode();

        void SetAsDefaultPrinter(string printerName);

        string GetDefaultPrinter();
    }

    /// <summary>ドライバーのインストール</summary>
    public interface IDriverSetupService
    {
        string PrinterFriendlyName { get; }

        bool InstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter);

        /// <summary>
        /// Takes the same installer and printer as InstallDriver and, as its name says, runs after
        /// it.
        /// </summary>
        bool AfterInstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter);

        void TerminateInstallDriver();

        IDrvInstaller CreateDrvInstallerInfo();

        void OpenAddPrintersAndScanners();
    }

    /// <summary>他プロセスからのAPI実行</summary>
    public interface IExecuteApiService
    {
        IReadOnlyDictionary<string, object> ExecuteAPI(string typeName, string apiName, string paramStr, string genericTypeStr);

        /// <summary>
        /// The request and the result use the same dictionary type that
        /// IProcessCommService.ReceiveData returns and SendData takes, so a received request can be
        /// passed straight in and the result sent back.
        /// </summary>
        IReadOnlyDictionary<string, object> ExecuteAPI(IReadOnlyDictionary<string, object> request);
    }

    /// <summary>Latest情報のダウンロードと解析</summary>
    public interface ILatestProcessService : INotifyPropertyChanged
    {
        bool IsCanceling { get; }

        ulong AlreadyDownloadSize { get; }

        int DLSizeDecisionCount { get; }

        ulong DlTotalFilesSize { get; }

        void Initialize(IXMLCheckHandler xMLCheckHandler, IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler, ref PropertyChangedEventHandler usecaseChangedEventHandler);

        bool CreateLatestDLFolder();

        bool GetSrcDstForLatestXML(LatestType latestType, out string src, out string dst);

        /// <summary>
        /// The parsed LatestXMLInfo comes back through out and is the input that
        /// CreateAppDownloadInfo turns into download entries.
        /// </summary>
        bool LatestXMLParse(string latestFilePath, out LatestXMLInfo latestXMLInfo);

        List<IAppDownloadInfo> CreateAppDownloadInfo(LatestXMLInfo latestXMLInfo);

        void GetProxyInfoFromOS(ref IProxyInfo proxyInfo);

        /// <summary>
        /// Both proxyInfo and isSave are ref. isSave carries the user's choice out of the dialog,
        /// and SetProxyInfoToOS is the member that stores the credentials.
        /// </summary>
        bool GetProxyInfoFromUI(ref IProxyInfo proxyInfo, ref bool isSave);

        void SetProxyInfoToOS(IProxyInfo proxyInfo);

        /// <summary>
        /// Returns a DownloadResult rather than a bool, so outcomes beyond plain success and
        /// failure reach the caller.
        /// </summary>
        DownloadResult ExecuteObtainFile(string url, string path, IProxyInfo proxyInfo);

        void InitializeFileSizeCount();
    }

    /// <summary>プリンタとのIVEC通信</summary>
    public interface IPrinterCommunicationService
    {
        IPrinter TargetPrinter { get; set; }

        bool IsNotifyDeviceError(bool isSkipNotifyError, string previousSupportCode, out Dictionary<string, string> tagResultPairs);

        /// <summary>
        /// The out dictionary has the same type that ISmartGSService.IsDoSmartGS takes, so this
        /// read can feed straight into that decision.
        /// </summary>
        bool GetDeviceServiceBeforeSmartGS(out Dictionary<string, List<string>> readDataListWithIvecTag);

        string GetPDR();

        /// <summary>
        /// A nullable result means the caller must handle null as a third outcome besides true and
        /// false. IsNeedSubScriptionActivate follows the same pattern.
        /// </summary>
        bool? IsNeedSettingAutoRomUpdate();

        bool SetConfigurationAutoRomUpdate(bool isEnable);

        bool GetDeviceServiceCapability(out Dictionary<string, bool> tagResultPairs);

        bool? IsNeedSubScriptionActivate();
    }

    /// <summary>プロセス間通信</summary>
    public interface IProcessCommService
    {
        /// <summary>
        /// On the server side, CreateServer comes first, then WaitConnectionAsync, then ReceiveData
        /// and SendData. Test each received request with IsCommEndRequest. CloseAndCreateServer
        /// replaces the server for the next connection.
        /// </summary>
        bool CreateServer();

        bool CloseAndCreateServer();

        /// <summary>
        /// Client side: it connects to the pipe named by pipeName and sends one dictionary.
        /// </summary>
        bool ConnectAndSendData(string pipeName, IReadOnlyDictionary<string, object> sendDataDictionary);

        Task<bool> WaitConnectionAsync(int timeoutForConnection);

        IReadOnlyDictionary<string, object> ReceiveData();

        bool SendData(IReadOnlyDictionary<string, object> sendDataDictionary);

        bool IsCommEndRequest(IReadOnlyDictionary<string, object> request);
    }

    /// <summary>SmartGSコンテンツのダウンロードと解析</summary>
    public interface ISmartGSDLProcessService
    {
        void Initialize(IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler);

        bool CreatSmartGSDLFolder();

        bool ExecuteObtainFile(string url, string path, IProxyInfo proxyInfo);

        /// <summary>
        /// src and dst depend on deviceID and pdr. A pdr string can come from
        /// IPrinterCommunicationService.GetPDR.
        /// </summary>
        bool GetSrcDstForSmartGS(out string src, out string dst, string deviceID, string pdr);

        /// <summary>
        /// Takes the folder returned by ExecuteSmartGSUnZip plus a language. The result has the
        /// type that ISmartGSService.ContentsXMLInfo holds.
        /// </summary>
        ISmartGSContentsXMLInfo SmartGSXMLParse(string unZipSmartGSFolderPath, string langID);

        string ExecuteSmartGSUnZip(string smartGSZipFilePath);
    }

    /// <summary>SmartGS (プリンタの初期設定ガイド)</summary>
    public interface ISmartGSService : INotifyPropertyChanged
    {
        /// <summary>
        /// An ObservableCollection, so its changes raise CollectionChanged for any bound view.
        /// </summary>
        ObservableCollection<IParamSmartGsStatus> ParamReciveFromPrinterInfoList { get; }

        IPrinter SmartGSTargetPrinter { get; set; }

        ISmartGSContentsXMLInfo ContentsXMLInfo { get; set; }

        IScenesData ScenesDataInfo { get; }

        bool IsDoSmartGS(Dictionary<string, List<string>> readDataListWithIvecTag);

        /// <summary>StopSmartGS まで(または初期設定状態でなくなるまで)戻らない</summary>
        bool StartSmartGS();

        void SendProperty(string printerStatusName, string currentSupportCode, string sendPropertyString);

        void ButtonClick(string pritnerStatusName, string currentSupportCode, string sendData);

        /// <summary>
        /// StartSmartGS blocks its caller until stopped, so StopSmartGS has to be called from
        /// another thread or callback to make it return.
        /// </summary>
        void StopSmartGS();
    }

    /// <summary>SNMPによるネットワークプリンタ検索</summary>
    public interface ISnmpLanSearchService
    {
        Action<IPrinter> SearchCallBackAction { get; set; }

        /// <summary>
        /// Found printers are passed to SearchCallBackAction, so set it before awaiting any of
        /// these searches.
        /// </summary>
        Task<bool> SearchInfraPrintersAsync();

        Task<bool> SearchWifiInfraPrintersAsync();

        Task<bool> SearchWiredInfraPrintersAsync();

        /// <summary>
        /// printer is passed by ref, so the printer that is found can replace the caller's
        /// variable. filter chooses among the IInfraPrinter candidates.
        /// </summary>
        bool SearchTargetWifiLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter);

        bool SearchTargetWiredLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter);

        IPrinter SearchInfraPrinterByIp(IPAddress ipAddress);

        IPrinter SearchInfraPrinterByHost(string hostName);
    }

    /// <summary>テスト印刷</summary>
    public interface ITestPrintService
    {
        bool SendTestPrintData(string printerName);
    }

    /// <summary>USBプリンタ検索</summary>
    public interface IUsbSearchService
    {
        Action<IPrinter> SearchCallBackAction { get; set; }

        bool SearchUsbPrinters();

        /// <summary>
        /// Unlike the LAN target searches, printer is not passed by ref here, so the caller's
        /// variable itself is never replaced.
        /// </summary>
        bool SearchTargetUsbPrinter(IPrinter printer);
    }

    /// <summary>Webマニュアルの表示</summary>
    public interface IWebManualService
    {
        void OpenWebManualViaBrowser(string url);
    }
}
