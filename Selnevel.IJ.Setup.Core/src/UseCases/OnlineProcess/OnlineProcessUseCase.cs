/*
 * Online process: downloads and parses the latest list (common list, or the one of the printer in
 * shared storage), then downloads each listed application's XML, takes the module URL and version
 * from it, downloads the modules in parallel and unpacks them. The common pass also fetches the
 * send-details (privacy) XML. Results go to shared storage: ILatestXMLInfo, IAppDLFilePathInfo per
 * application, ISendDetailsXMLInfo and the proxy credentials used (IProxyInfo). A failed optional
 * application is skipped; a failed required one fails the whole pass. Progress is published as
 * counts (applications done of all) and sizes (bytes of the modules, total once every module has
 * reported its size). Setting IsCanceling reaches the running downloads through the services,
 * which subscribe to this object's PropertyChanged in Initialize. Applications already unpacked
 * for a model are reused when the same model is processed again (ModelReuseDLInfo).
 */
namespace Selnevel.IJ.Setup.UseCase.OnlineProcess
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core;
    using Selnevel.IJ.Setup.Core.CoreObjects;
    using Selnevel.IJ.Setup.Core.CoreObjects.DLFileFullPathInfos;
    using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
    using Selnevel.IJ.Setup.Core.ICoreHandlers;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.IUseCases;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// オンライン処理ユースケース
    /// </summary>
    public class OnlineProcessUseCase : UseCaseBase, IOnlineProcessUseCase
    {
        /// <summary>
        /// Fetches and parses the latest list, reads the proxy settings from the OS or the UI, and
        /// builds the list of applications to download.
        /// </summary>
        private readonly ILatestProcessService latestProcessService;

        /// <summary>
        /// Downloads and unpacks the application XMLs and modules. Its size notifications feed
        /// DlTotalFilesSize and AlreadyDownloadSize through
        /// ApplicationDLProcessService_PropertyChanged.
        /// </summary>
        private readonly IApplicationDLProcessService applicationDLProcessService;

        /// <summary>
        /// Guards AppDlFailDictionary and CurrentProcessCount, which the module tasks started in
        /// ExecuteAppProcess update at the same time.
        /// </summary>
        private readonly object processCountSyncObject = new object();

        /// <summary>
        /// Kept from Initialize because ExecuteSendDetailsProcess builds its folder, path and URL
        /// with it. When Initialize has not run, it is null and the send-details step is skipped.
        /// </summary>
        private IDLSrcDstMakeHandler dLSrcDstMakeHandler;

        /// <summary>
        /// The proxy that let the latest list download succeed. The send-details, application XML
        /// and module downloads of the same pass all reuse it.
        /// </summary>
        private IProxyInfo proxyInfo;

        /// <summary>
        /// 合計サイズの対象になるモジュールのダウンロード数
        /// </summary>
        private int moduleDownloadCount;

        private bool isProcessing;

        private bool isCanceling;

        private int totalProcessCount;

        private int currentProcessCount;

        private ulong dlTotalFilesSize;

        private ulong alreadyDownloadSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineProcessUseCase"/> class.
        /// </summary>
        /// <param name="serviceList">サービス一覧</param>
        public OnlineProcessUseCase(IEnumerable<object> serviceList)
            : base(serviceList)
        {
            this.latestProcessService = this.ExtractService(typeof(ILatestProcessService)) as ILatestProcessService;
            this.applicationDLProcessService = this.ExtractService(typeof(IApplicationDLProcessService)) as IApplicationDLProcessService;
            // Subscribed once in the constructor. Only the already-downloaded size and the
            // size-decision count are handled.
            this.applicationDLProcessService.PropertyChanged += this.ApplicationDLProcessService_PropertyChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 機種(デバイスID)ごとのアプリケーションのダウンロード状況
        /// </summary>
        public static Dictionary<string, ModelReuseInfo> ModelReuseDLInfo { get; } = new Dictionary<string, ModelReuseInfo>();

        public bool IsProcessing
        {
            get { return this.isProcessing; }
            private set { BindingHelper.SetProperty(ref this.isProcessing, value, this.PropertyChanged, this); }
        }

        public bool IsCanceling
        {
            get { return this.isCanceling; }
            // Listeners are told of the change. The services, which got this object's event in
            // Initialize, see it through PropertyChanged and can stop their downloads.
            private set { BindingHelper.SetProperty(ref this.isCanceling, value, this.PropertyChanged, this); }
        }

        /// <summary>
        /// ダウンロードするアプリケーションの数
        /// </summary>
        public int TotalProcessCount
        {
            get { return this.totalProcessCount; }
            private set { BindingHelper.SetProperty(ref this.totalProcessCount, value, this.PropertyChanged, this); }
        }

        /// <summary>
        /// 処理を終えたアプリケーションの数
        /// </summary>
        public int CurrentProcessCount
        {
            get { return this.currentProcessCount; }
            private set { BindingHelper.SetProperty(ref this.currentProcessCount, value, this.PropertyChanged, this); }
        }

        public ulong DlTotalFilesSize
        {
            get { return this.dlTotalFilesSize; }
            private set { BindingHelper.SetProperty(ref this.dlTotalFilesSize, value, this.PropertyChanged, this); }
        }

        public ulong AlreadyDownloadSize
        {
            get { return this.alreadyDownloadSize; }
            private set { BindingHelper.SetProperty(ref this.alreadyDownloadSize, value, this.PropertyChanged, this); }
        }

        /// <summary>
        /// Latest情報の取得に失敗したURL (値はHTTPステータス、不明は0)
        /// </summary>
        public Dictionary<string, uint> LatestDlFailDictionary { get; } = new Dictionary<string, uint>();

        /// <summary>
        /// アプリケーションの取得に失敗したURL (値はHTTPステータス、不明は0)
        /// </summary>
        public Dictionary<string, uint> AppDlFailDictionary { get; } = new Dictionary<string, uint>();

        public void Initialize(IXMLCheckHandler xMLCheckHandler, IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler)
        {
            this.dLSrcDstMakeHandler = dLSrcDstMakeHandler;
            // The event field is passed by ref so the services can add their handlers to this
            // instance's PropertyChanged delegate itself.
            this.latestProcessService.Initialize(xMLCheckHandler, dLSrcDstMakeHandler, getApplicationUniqueInfoHandler, ref this.PropertyChanged);
            this.applicationDLProcessService.Initialize(xMLCheckHandler, dLSrcDstMakeHandler, getApplicationUniqueInfoHandler, ref this.PropertyChanged);
        }

        public DownloadSetupResult ExecuteLatestDLProcess(LatestType latestType)
        {
            return this.ExecuteProcess(latestType, true);
        }

        /// <summary>
        /// Runs only the latest list step: no send-details XML and no applications are fetched.
        /// </summary>
        public DownloadSetupResult ExecuteOnlyLatestDLAndParse(LatestType latestType)
        {
            return this.ExecuteProcess(latestType, false);
        }

        /// <summary>
        /// 実行中のダウンロードを中止する
        /// </summary>
        public void CancelProcess()
        {
            // A cancel outside a run is ignored. ExecuteProcess also resets the flag at its start,
            // so a late cancel does not stop the next run.
            if (this.IsProcessing)
            {
                this.IsCanceling = true;
            }
        }

        private DownloadSetupResult ExecuteProcess(LatestType latestType, bool isAppDownload)
        {
            // Every counter and fail list is reset before IsProcessing becomes true, so listeners
            // never see values from an earlier run during a new one.
            this.IsCanceling = false;
            this.LatestDlFailDictionary.Clear();
            this.AppDlFailDictionary.Clear();
            this.TotalProcessCount = 0;
            this.CurrentProcessCount = 0;
            this.DlTotalFilesSize = 0;
            this.AlreadyDownloadSize = 0;
            this.IsProcessing = true;
            try
            {
                var result = this.ExecuteLatestXMLProcess(latestType, out LatestXMLInfo latestXMLInfo);
                // A failed or canceled latest step ends the run here, and so does the list-only
                // mode, which returns its result without downloading applications.
                if (result != DownloadSetupResult.Successful || !isAppDownload)
                {
                    return result;
                }

                if (latestType == LatestType.Common)
                {
                    // Only the common pass fetches the send-details XML. Its failure does not
                    // change the result.
                    this.ExecuteSendDetailsProcess();
                }

                return this.ExecuteAppProcess(latestType, latestXMLInfo);
            }
            finally
            {
                // Runs on every exit, including an exception, so CancelProcess does not stay
                // enabled after a run.
                this.IsProcessing = false;
            }
        }

        /// <summary>
        /// Latest XML を取得・解析して共有ストレージに置く。プロキシ認証を求められたら入力を求めて一度だけ再試行する
        /// </summary>
        private DownloadSetupResult ExecuteLatestXMLProcess(LatestType latestType, out LatestXMLInfo latestXMLInfo)
        {
            latestXMLInfo = null;

            // The common list is the one that takes no device ID.
            var latestXMLType = latestType == LatestType.Common ? LatestType.Core : latestType;
            if (!this.latestProcessService.CreateLatestDLFolder()
                || !this.latestProcessService.GetSrcDstForLatestXML(latestXMLType, out string src, out string dst))
            {
                return DownloadSetupResult.Failed;
            }

            var proxy = (IProxyInfo)new ProxyInfo();
            // The OS proxy settings are tried first. The UI is asked only when the server demands
            // proxy authentication, and the download is retried at most once.
            this.latestProcessService.GetProxyInfoFromOS(ref proxy);
            this.latestProcessService.InitializeFileSizeCount();
            var downloadResult = this.latestProcessService.ExecuteObtainFile(src, dst, proxy);
            if (downloadResult == DownloadResult.ProxyAuthenticationRequired)
            {
                bool isSave = false;
                if (this.latestProcessService.GetProxyInfoFromUI(ref proxy, ref isSave))
                {
                    downloadResult = this.latestProcessService.ExecuteObtainFile(src, dst, proxy);
                    // The entered credentials are saved back to the OS only when the retry
                    // succeeded and the user asked to save them.
                    if (downloadResult == DownloadResult.Success && isSave)
                    {
                        this.latestProcessService.SetProxyInfoToOS(proxy);
                    }
                }
            }

            // Checked before the failure case, so a canceled download is reported as Canceled and
            // never lands in LatestDlFailDictionary.
            if (this.IsCanceling || downloadResult == DownloadResult.Canceled)
            {
                return DownloadSetupResult.Canceled;
            }

            if (downloadResult != DownloadResult.Success)
            {
                this.LatestDlFailDictionary[src] = 0;
                return DownloadSetupResult.Failed;
            }

            // Stored before parsing, so a parse failure still leaves the working proxy in the
            // field and in shared storage for later passes.
            this.proxyInfo = proxy;
            StorageFactory.GetSharedInstance<IProxyInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<IProxyInfo>().Add(proxy);

            if (!this.latestProcessService.LatestXMLParse(dst, out latestXMLInfo))
            {
                return DownloadSetupResult.Failed;
            }

            StorageFactory.GetSharedInstance<ILatestXMLInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<ILatestXMLInfo>().Add(latestXMLInfo);
            return DownloadSetupResult.Successful;
        }

        /// <summary>
        /// 情報送信の詳細XMLを取得・解析して共有ストレージに置く (取得できなくても処理は続ける)
        /// </summary>
        private void ExecuteSendDetailsProcess()
        {
            // Any failure here simply returns. The ISendDetailsXMLInfo already in shared storage
            // is replaced only after a successful download and parse.
            if (this.dLSrcDstMakeHandler?.CreateSendDetailsFolder() != true)
            {
                return;
            }

            var dst = this.dLSrcDstMakeHandler.GetSendDetailsFilePath();
            if (this.latestProcessService.ExecuteObtainFile(this.dLSrcDstMakeHandler.GetSendDetailsXMLUrl(), dst, this.proxyInfo) != DownloadResult.Success)
            {
                return;
            }

            var sendDetailsXMLInfo = new SendDetailsXMLInfo(dst);
            if (sendDetailsXMLInfo.IsParsed)
            {
                StorageFactory.GetSharedInstance<ISendDetailsXMLInfo>().RemoveAll();
                StorageFactory.GetSharedInstance<ISendDetailsXMLInfo>().Add(sendDetailsXMLInfo);
            }
        }

        /// <summary>
        /// Latest XML のアプリケーションを取得・展開する
        /// </summary>
        private DownloadSetupResult ExecuteAppProcess(LatestType latestType, LatestXMLInfo latestXMLInfo)
        {
            // A null list, or a failure to create either download folder, fails the pass before
            // anything is counted.
            var appDownloadInfos = this.latestProcessService.CreateAppDownloadInfo(latestXMLInfo);
            if (appDownloadInfos == null
                || !this.applicationDLProcessService.CreateAppXMLDLFolder()
                || !this.applicationDLProcessService.CreateAppModuleDLFolder())
            {
                return DownloadSetupResult.Failed;
            }

            // Common applications use the paths that take no device ID.
            var appLatestType = latestType == LatestType.Common ? LatestType.Generic : latestType;
            // Applications reused from an earlier pass of the same model are counted as done from
            // the start. For example, 5 applications with 2 reused give 2 of 5 before any
            // download.
            var processList = this.CreateProcessList(latestType, appDownloadInfos);
            this.TotalProcessCount = processList.Count;
            this.CurrentProcessCount = processList.Count(p => p.AppDLProcessStep == AppDLProcessStep.UnZipProcessCompleted);

            // Only applications not yet started get their XML fetched, one after another, with a
            // cancel check after each.
            this.applicationDLProcessService.InitializeFileSizeCount();
            foreach (var processInfo in processList.Where(p => p.AppDLProcessStep == AppDLProcessStep.NotStarted))
            {
                this.DownloadAppXML(processInfo, appLatestType);
                if (this.IsCanceling)
                {
                    return DownloadSetupResult.Canceled;
                }
            }

            // The modules are downloaded together, so their sizes are all known early and add up to
            // the total shown.
            var moduleDownloads = processList.Where(p => p.AppDLProcessStep == AppDLProcessStep.XMLDownloadCompleted).ToList();
            // The size count is reset again after the XML phase, so the sizes and counts published
            // come from the module downloads only.
            this.applicationDLProcessService.InitializeFileSizeCount();
            this.moduleDownloadCount = moduleDownloads.Count;
            // Every module runs in its own task. The call blocks until all of them finish, failed
            // ones included, before the cancel check.
            Task.WaitAll(moduleDownloads.Select(p => Task.Run(() => this.DownloadAppModule(p, appLatestType))).ToArray());
            if (this.IsCanceling)
            {
                return DownloadSetupResult.Canceled;
            }

            var result = DownloadSetupResult.Successful;
            // Each unpacked application, reused ones included, is written to shared storage,
            // replacing an entry with the same AppID or adding a new one.
            foreach (var processInfo in processList)
            {
                if (processInfo.AppDLProcessStep == AppDLProcessStep.UnZipProcessCompleted)
                {
                    var filePathInfo = new AppDLFilePathInfo { AppID = processInfo.AppID, AppFileFullPath = processInfo.AppModuleUnZipFullPath, AppVer = processInfo.AppVer };
                    if (!StorageFactory.GetSharedInstance<IAppDLFilePathInfo>().Update(i => i.AppID == processInfo.AppID, filePathInfo))
                    {
                        StorageFactory.GetSharedInstance<IAppDLFilePathInfo>().Add(filePathInfo);
                    }
                }
                else if (processInfo.IsRequiredApp)
                {
                    // One missing required application fails the pass, but the loop still goes on
                    // and records every completed application. An optional one that did not
                    // complete leaves the result as it is.
                    result = DownloadSetupResult.Failed;
                }
            }

            return result;
        }

        /// <summary>
        /// ダウンロード対象の一覧を作る。機種のダウンロードでは、同じ機種で展開済みのアプリケーションを引き継ぐ
        /// </summary>
        private List<AppDownloadProcessInfo> CreateProcessList(LatestType latestType, List<IAppDownloadInfo> appDownloadInfos)
        {
            var deviceID = latestType == LatestType.Model
                ? StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault()?.DeviceID
                : null;
            List<AppDownloadProcessInfo> previousList = null;
            // Earlier progress is looked up only on a model pass with a stored printer. Common and
            // other passes always start every application afresh.
            if (deviceID != null && ModelReuseDLInfo.TryGetValue(deviceID, out ModelReuseInfo reuseInfo))
            {
                previousList = reuseInfo.AppDownloadList;
            }

            var processList = appDownloadInfos.Select(a =>
            {
                var previous = previousList?.FirstOrDefault(p => p.AppID == a.AppID);
                // A previous entry is reused only when it reached the unpacked step and its folder
                // still exists. A deleted folder forces a new download.
                if (previous?.AppDLProcessStep == AppDLProcessStep.UnZipProcessCompleted && Directory.Exists(previous.AppModuleUnZipFullPath))
                {
                    return previous;
                }

                return new AppDownloadProcessInfo { AppID = a.AppID, AppXMLURL = a.AppXMLURL, IsRequiredApp = a.IsRequiredApp, AppDLProcessStep = AppDLProcessStep.NotStarted };
            }).ToList();

            if (deviceID != null)
            {
                // The new list replaces the stored one. Since these are the same objects that the
                // download steps update, the next pass of this model sees their final steps.
                ModelReuseDLInfo[deviceID] = new ModelReuseInfo { AppDownloadList = processList };
            }

            return processList;
        }

        /// <summary>
        /// アプリケーションXMLを取得し、モジュールのURLとバージョンを得る
        /// </summary>
        private void DownloadAppXML(AppDownloadProcessInfo processInfo, LatestType appLatestType)
        {
            // A failure leaves the step at NotStarted, so the module phase skips this application.
            // It is recorded by its source URL, or by its AppID when no URL was built.
            if (!this.applicationDLProcessService.GetSrcDstForAppXML(processInfo, appLatestType, out string src, out string dst)
                || !this.applicationDLProcessService.ExecuteObtainFile(src, dst, this.proxyInfo))
            {
                this.FinishApp(src ?? processInfo.AppID);
                return;
            }

            processInfo.AppModuleURL = this.applicationDLProcessService.ApplicationXMLParse(dst);
            if (processInfo.AppModuleURL == null)
            {
                // An application XML without a module URL counts as a failure of that XML's
                // download URL.
                this.FinishApp(src);
                return;
            }

            // The version comes from the first download entry whose URL matches the module URL. If
            // no entry matches, AppVer stays null.
            processInfo.AppVer = new ApplicationXMLInfo(dst).RecordInfoList
                .SelectMany(r => r.DownloadInfoList)
                .FirstOrDefault(d => d.URL == processInfo.AppModuleURL)?.Version;
            processInfo.AppDLProcessStep = AppDLProcessStep.XMLDownloadCompleted;
        }

        /// <summary>
        /// モジュールを取得して展開する
        /// </summary>
        private void DownloadAppModule(AppDownloadProcessInfo processInfo, LatestType appLatestType)
        {
            if (!this.applicationDLProcessService.GetSrcDstForAppModule(processInfo, appLatestType, out string src, out string dst)
                || !this.applicationDLProcessService.ExecuteObtainFile(src, dst, this.proxyInfo))
            {
                this.FinishApp(src ?? processInfo.AppID);
                return;
            }

            // Set before unzipping, so a failed unzip leaves the application at
            // ModuleDownloadCompleted, which the final loop does not count as done.
            processInfo.AppDLProcessStep = AppDLProcessStep.ModuleDownloadCompleted;
            processInfo.AppModuleUnZipFullPath = this.applicationDLProcessService.ExecuteApplicationUnZip(dst);
            if (processInfo.AppModuleUnZipFullPath == null)
            {
                // A failed unzip is recorded under the local archive path, not a URL.
                this.FinishApp(dst);
                return;
            }

            processInfo.AppDLProcessStep = AppDLProcessStep.UnZipProcessCompleted;
            // A successful application calls this with null, so it advances the count without
            // adding a fail entry.
            this.FinishApp(null);
        }

        /// <summary>
        /// アプリケーション1件の処理を終える (失敗時は失敗したURL・パスを記録する)
        /// </summary>
        private void FinishApp(string failedTarget)
        {
            // Both the counter and the dictionary are changed under the lock because several
            // module tasks can finish at once and ++ is not atomic.
            lock (this.processCountSyncObject)
            {
                // Failures seen while canceling are not recorded, since they come from the cancel
                // itself, yet the application is still counted as finished.
                if (failedTarget != null && !this.IsCanceling)
                {
                    this.AppDlFailDictionary[failedTarget] = 0;
                }

                this.CurrentProcessCount++;
            }
        }

        private void ApplicationDLProcessService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The downloaded size is copied on every notification, so progress moves as bytes
            // arrive.
            if (e.PropertyName == nameof(IApplicationDLProcessService.AlreadyDownloadSize))
            {
                this.AlreadyDownloadSize = this.applicationDLProcessService.AlreadyDownloadSize;
            }
            else if (e.PropertyName == nameof(IApplicationDLProcessService.DLSizeDecisionCount)
                && this.applicationDLProcessService.DLSizeDecisionCount == this.moduleDownloadCount)
            {
                this.DlTotalFilesSize = this.applicationDLProcessService.DlTotalFilesSize;
            }
        }
    }

    /// <summary>
    /// 機種ごとのアプリケーションのダウンロード状況
    /// </summary>
    public class ModelReuseInfo
    {
        /// <summary>
        /// The step-tracked download list of one model's last pass, whose unpacked entries
        /// CreateProcessList reuses.
        /// </summary>
        public List<AppDownloadProcessInfo> AppDownloadList { get; set; }
    }

    /// <summary>
    /// アプリケーションのダウンロード情報と処理の段階
    /// </summary>
    public class AppDownloadProcessInfo : AppDownloadInfo
    {
        /// <summary>
        /// Progresses from NotStarted through XMLDownloadCompleted and ModuleDownloadCompleted to
        /// UnZipProcessCompleted. Only the last one counts as a finished application.
        /// </summary>
        public AppDLProcessStep AppDLProcessStep { get; set; }

        /// <summary>展開したフォルダ</summary>
        public string AppModuleUnZipFullPath { get; set; }

        /// <summary>
        /// The version taken from the application XML. It is null when no download entry matches
        /// the module URL, and is written to shared storage as the application's AppVer.
        /// </summary>
        public string AppVer { get; set; }
    }
}
