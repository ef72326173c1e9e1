/*
 * Selects which applications the installer should download from a parsed list of latest
 * applications. It also downloads files and sums progress figures, which it publishes through
 * PropertyChanged. Initialize must run first: it supplies the XML check, download path and
 * application info handlers that almost every other method uses, and it subscribes to the use
 * case's change event so a cancel request is mirrored into IsCanceling. A typical pass gets a URL
 * and destination from GetSrcDstForLatestXML, downloads with ExecuteObtainFile, parses with
 * LatestXMLParse, then filters with CreateAppDownloadInfo. Proxy credentials are read, asked for
 * and stored through the cnwwapi wrapper under a name supplied by the application info handler.
 */
namespace Selnevel.IJ.Setup.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Selnevel.IJ.Setup.Core.CoreHandlers;
    using Selnevel.IJ.Setup.Core.CoreObjects;
    using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
    using Selnevel.IJ.Setup.Core.ICoreHandlers;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.IUseCases;
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.IJ.Common.Utility;

    /// <summary>
    /// LatestProcessService class
    /// </summary>
    public class LatestProcessService : ServiceBase, ILatestProcessService, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets a value indicating whether IsCanceling
        /// </summary>
        private bool isCanceling;

        /// <summary>
        /// Gets or sets a value indicating whether AlreadyDownloadSize
        /// </summary>
        private ulong alreadyDownloadedSize;

        /// <summary>
        /// Gets or sets a value indicating whether count of Total Files
        /// </summary>
        private int dLSizeDecisionCount;

        /// <summary>
        /// cnwhdlWrapper
        /// </summary>
        private readonly ICnwhdlWrapper cnwhdlWrapper;

        /// <summary>
        /// cnwwapiWrapper
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="LatestProcessService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">dllWrapperList</param>
        public LatestProcessService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Takes the first entry in the wrapper list that implements ICnwhdlWrapper and wraps
            // it with LoggerFactory.CreateAutoLogger. This wrapper is later handed to every
            // DownloadHandler made by ObtainFile.
            this.cnwhdlWrapper = LoggerFactory.CreateAutoLogger<ICnwhdlWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwhdlWrapper) as ICnwhdlWrapper);
            // Likewise takes the first ICnwwapiWrapper; the proxy read, delete, dialog and write
            // calls all go through it.
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger<ICnwwapiWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }

        /// <summary>
        /// PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets a value indicating whether IsCanceling
        /// </summary>
        public bool IsCanceling
        {
            get
            {
                return this.isCanceling;
            }

            set
            {
                // BindingHelper.SetProperty receives the current PropertyChanged delegate and this
                // instance as sender. The value comes from Usecase_PropertyChanged when the use
                // case reports a cancel.
                BindingHelper.SetProperty(ref this.isCanceling, value, this.PropertyChanged, this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether AlreadyDownloadSize
        /// </summary>
        public ulong AlreadyDownloadSize
        {
            get
            {
                return this.alreadyDownloadedSize;
            }

            set
            {
                // Assigned through this setter by DownloadHandler_PropertyChanged, so each
                // increment goes through BindingHelper.SetProperty with this service as sender.
                BindingHelper.SetProperty(ref this.alreadyDownloadedSize, value, this.PropertyChanged, this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether count of Total Files
        /// </summary>
        public int DLSizeDecisionCount
        {
            get
            {
                return this.dLSizeDecisionCount;
            }

            set
            {
                // Incremented in DownloadHandler_PropertyChanged once per reported total file
                // size, so it counts how many downloads have reported their size.
                BindingHelper.SetProperty(ref this.dLSizeDecisionCount, value, this.PropertyChanged, this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Total size of files to be downloaded
        /// </summary>
        public ulong DlTotalFilesSize { get; set; }

        /// <summary>
        /// Gets or sets XMLCheckHandler
        /// </summary>
        protected IXMLCheckHandler XMLCheckHandler { get; set; }

        /// <summary>
        /// Gets or sets DLSrcDstMakeHandler
        /// </summary>
        protected IDLSrcDstMakeHandler DLSrcDstMakeHandler { get; set; }

        /// <summary>
        /// Gets or sets APPUniqueInfoHandler
        /// </summary>
        protected IGetApplicationUniqueInfoHandler GetApplicationUniqueInfoHandler { get; set; }

        /// <summary>
        /// For Initialize
        /// </summary>
        /// <param name="xMLCheckHandler">xMLCheckHandler</param>
        /// <param name="dLSrcDstMakeHandler">dLSrcDstMakeHandler</param>
        /// <param name="getApplicationUniqueInfoHandler">getApplicationUniqueInfoHandler</param>
        /// <param name="usecaseChangedEventHandler">usecaseChangedEventHandler</param>
        public void Initialize(IXMLCheckHandler xMLCheckHandler, IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler, ref PropertyChangedEventHandler usecaseChangedEventHandler)
        {
            // These three handlers must be set before CreateAppDownloadInfo, the proxy methods or
            // ObtainFile are used, because those methods call them.
            this.XMLCheckHandler = xMLCheckHandler;
            this.DLSrcDstMakeHandler = dLSrcDstMakeHandler;
            this.GetApplicationUniqueInfoHandler = getApplicationUniqueInfoHandler;

            // usecaseChangedEventHandler is passed by ref, so += adds Usecase_PropertyChanged to
            // the caller's own delegate variable rather than to a local copy. Without ref, the
            // subscription would be lost when this method returns.
            usecaseChangedEventHandler += this.Usecase_PropertyChanged;
        }

        /// <summary>
        /// CreateLatestDLFolder
        /// </summary>
        /// <returns>Create or Not</returns>
        public bool CreateLatestDLFolder()
        {
            // Returns false when Initialize has not supplied a DLSrcDstMakeHandler: the
            // null-conditional yields null and ?? turns it into false.
            return this.DLSrcDstMakeHandler?.CreateLatestFolder() ?? false;
        }

        /// <summary>
        /// GetSrcDstForLatestXML
        /// </summary>
        /// <param name="latestType">latestType</param>
        /// <param name="src">src</param>
        /// <param name="dst">dst</param>
        /// <returns>ok or not</returns>
        public virtual bool GetSrcDstForLatestXML(LatestType latestType, out string src, out string dst)
        {
            // Core uses the URL and path that take no device ID. Every other LatestType is keyed
            // by the DeviceID of the last printer in the shared read-only IPrinter storage.
            if (latestType == LatestType.Core)
            {
                src = this.DLSrcDstMakeHandler?.GetLatestXMLUrl();
                dst = this.DLSrcDstMakeHandler?.GetLatestFilePath();
            }
            else
            {
                IPrinter printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
                if (printer == null)
                {
                    src = null;
                    dst = null;
                    return false;
                }

                src = this.DLSrcDstMakeHandler?.GetLatestXMLUrl(printer.DeviceID);
                dst = this.DLSrcDstMakeHandler?.GetLatestFilePath(printer.DeviceID);
            }

            // Both outputs must be non-empty. A null DLSrcDstMakeHandler makes both null through
            // ?. and so also gives false.
            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// For LatestXMLParse
        /// </summary>
        /// <param name="latestFilePath">latestFilePath</param>
        /// <param name="latestXMLInfo">latestXMLInfo out</param>
        /// <returns>ok or not</returns>
        public virtual bool LatestXMLParse(string latestFilePath, out LatestXMLInfo latestXMLInfo)
        {
            // LatestXMLInfo is built directly from the file path, and success is judged only by
            // whether its AppInfoList came out non-null. The info object is returned through the
            // out parameter either way.
            latestXMLInfo = new LatestXMLInfo(latestFilePath);

            if (latestXMLInfo?.AppInfoList == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// For CreateAppDownloadInfo
        /// </summary>
        /// <param name="latestXMLInfo">latestXMLInfo</param>
        /// <returns>appDownloadInfos</returns>
        public List<IAppDownloadInfo> CreateAppDownloadInfo(LatestXMLInfo latestXMLInfo)
        {
            // A null result means the whole list is rejected. An empty list means every entry was
            // skipped without a required app failing.
            if (latestXMLInfo == null)
            {
                return null;
            }

            List<IAppDownloadInfo> appDownloadInfos = new List<IAppDownloadInfo>();

            // Each app is checked in this order: ignore list, language, presence of supported OS
            // info, OS support. A failing check drops an optional app but makes the whole result
            // null for a required app. For example, with optional app A on the ignore list and
            // required app B lacking a usable language, A is skipped and then B returns null, so
            // nothing is downloaded.
            foreach (IAppInfo app in latestXMLInfo.AppInfoList)
            {
                // Unexpected XML error
                if (app?.AppID == null)
                {
                    // An app with no AppID rejects the whole list even where it might otherwise be
                    // skipped, because its required status cannot be looked up without an ID.
                    return null;
                }

                // Required status is taken before the other checks because every later failure
                // branches on it.
                bool isRequiredApp = this.XMLCheckHandler.IsRequiredApp(app.AppID);

                if (this.XMLCheckHandler.IsIgnoreApp(app.AppID))
                {
                    if (isRequiredApp)
                    {
                        return null;
                    }
                    else
                    {
                        continue;
                    }
                }

                // GetTargetLangAppInfo picks the target language entry or falls back to EN; false
                // means neither exists.
                if (!this.GetTargetLangAppInfo(app, out IAppInfoByLang appInfoByLang))
                {
                    if (isRequiredApp)
                    {
                        return null;
                    }
                    else
                    {
                        continue;
                    }
                }

                // Unexpected XML error
                if (appInfoByLang?.AppCoverOS?.SupportedOSInfo == null)
                {
                    if (isRequiredApp)
                    {
                        return null;
                    }
                    else
                    {
                        continue;
                    }
                }

                if (!this.XMLCheckHandler.IsSupportOS(appInfoByLang?.AppCoverOS?.SupportedOSInfo))
                {
                    // The required application is ignored as an OS unsupported app.
                    if (isRequiredApp)
                    {
                        return null;
                    }
                    else
                    {
                        continue;
                    }
                }

                // Only the ID, the URL from the chosen language entry and the required flag are
                // carried forward. The download list keeps the order of AppInfoList.
                AppDownloadInfo appDownloadInfo = new AppDownloadInfo
                {
                    AppID = app.AppID,
                    AppXMLURL = appInfoByLang.AppUrl,
                    IsRequiredApp = isRequiredApp,
                };

                appDownloadInfos.Add(appDownloadInfo);
            }

            return appDownloadInfos;
        }

        /// <summary>
        /// For GetProxyInfoFromOS
        /// </summary>
        /// <param name="proxyInfo">proxyInfo</param>
        public void GetProxyInfoFromOS(ref IProxyInfo proxyInfo)
        {
            // A null proxyInfo throws instead of returning, because the results are written into
            // the object's properties.
            if (proxyInfo == null)
            {
                throw new ArgumentNullException("proxyInfo");
            }

            string applicationName = this.GetApplicationUniqueInfoHandler.GetApplicationProxyName();
            // When the read fails, proxyInfo keeps whatever Identification and Password it already
            // had.
            if (this.cnwwapiWrapper.CnwwapiReadProxy(applicationName, out string id, out string pw))
            {
                proxyInfo.Identification = id;
                proxyInfo.Password = pw;
            }
        }

        /// <summary>
        /// For GetProxyInfoFromUI
        /// </summary>
        /// <param name="proxyInfo">proxyInfo out</param>
        /// <param name="isSave">isSave</param>
        /// <returns>ok or ng</returns>
        public bool GetProxyInfoFromUI(ref IProxyInfo proxyInfo, ref bool isSave)
        {
            if (proxyInfo == null)
            {
                throw new ArgumentNullException("proxyInfo");
            }

            // The same proxy name keys the stored entry deleted here, the one read by
            // GetProxyInfoFromOS and the one written by SetProxyInfoToOS.
            string applicationName = this.GetApplicationUniqueInfoHandler.GetApplicationProxyName();

            // delete once
            _ = this.cnwwapiWrapper.CnwwapiDeleteProxy(applicationName);

            IntPtr hWnd = this.GetApplicationUniqueInfoHandler.GetWindowHandle();

            this.GetApplicationUniqueInfoHandler.GetProxyDialogMessages(out string messageTitle, out string message);

            // isSave goes into the dialog call and comes back by ref. The stored entry was already
            // deleted above, so a dialog that returns false leaves no stored credentials and
            // proxyInfo unchanged.
            if (this.cnwwapiWrapper.CnwwapiShowUIInputProxy(hWnd, messageTitle, message, out string inputID, out string inputPW, ref isSave))
            {
                proxyInfo.Identification = inputID;
                proxyInfo.Password = inputPW;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// For SetProxyInfoToOS
        /// </summary>
        /// <param name="proxyInfo">proxyInfo</param>
        public void SetProxyInfoToOS(IProxyInfo proxyInfo)
        {
            if (proxyInfo == null)
            {
                throw new ArgumentNullException("proxyInfo");
            }

            string applicationName = this.GetApplicationUniqueInfoHandler.GetApplicationProxyName();
            // Writes under the same proxy name that GetProxyInfoFromOS reads from.
            this.cnwwapiWrapper.CnwwapiWriteProxy(applicationName, proxyInfo.Identification, proxyInfo.Password);
        }

        /// <summary>
        /// For ExecuteObtainFile
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="path">path</param>
        /// <param name="proxyInfo">proxyInfo</param>
        /// <returns>ok or not</returns>
        public DownloadResult ExecuteObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            // Delegates to the virtual ObtainFile, so a subclass that overrides ObtainFile changes
            // this path too.
            return this.ObtainFile(url, path, proxyInfo);
        }

        /// <summary>
        /// For InitializeFileSizeCount
        /// </summary>
        public void InitializeFileSizeCount()
        {
            // Writes the backing fields directly, bypassing the setters and so
            // BindingHelper.SetProperty. This resets the totals before a new set of downloads
            // starts accumulating in DownloadHandler_PropertyChanged.
            this.alreadyDownloadedSize = 0;
            this.dLSizeDecisionCount = 0;

            this.DlTotalFilesSize = 0;
        }

        /// <summary>
        /// For Obtain File
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="path">path</param>
        /// <param name="proxyInfo">proxyInfo</param>
        /// <returns>ok or not</returns>
        public virtual DownloadResult ObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            // A new DownloadHandler is made for each call, and its own change events feed the size
            // totals through DownloadHandler_PropertyChanged.
            IDownloadHandler handler = new DownloadHandler(this.cnwhdlWrapper, this.GetApplicationUniqueInfoHandler);
            ((INotifyPropertyChanged)handler).PropertyChanged += this.DownloadHandler_PropertyChanged;
            // The service's PropertyChanged delegate is passed to the handler by ref before the
            // download and passed again to RemovePropertyChanged afterwards, bracketing
            // ExecuteDownload.
            handler.SetPropertyChanged(ref this.PropertyChanged);

            DownloadResult downloadResult = handler.ExecuteDownload(url, path, proxyInfo);
            handler.RemovePropertyChanged(ref this.PropertyChanged);

            return downloadResult;
        }

        /// <summary>
        /// GetTargetLangAppInfo
        /// </summary>
        /// <param name="appInfo">appinfo</param>
        /// <param name="appInfoByLang">appInfoByLang</param>
        /// <returns>ok or not</returns>
        private bool GetTargetLangAppInfo(IAppInfo appInfo, out IAppInfoByLang appInfoByLang)
        {
            // Returns the first entry whose language is the target. Otherwise the EN entry is kept
            // as a fallback, the last one if several appear. For example, with entries FR, EN, DE
            // and target DE, the DE entry is returned at once; with target JA, the loop ends and
            // EN is returned with true; with only FR and DE, the result is false and null.
            bool res = false;
            appInfoByLang = null;
            if (appInfo?.AppCoverLang?.AppInfoListByLang == null)
            {
                return false;
            }

            foreach (var item in appInfo.AppCoverLang.AppInfoListByLang)
            {
                if (this.XMLCheckHandler.IsTargetLangApp(item.LangID))
                {
                    appInfoByLang = item;
                    return true;
                }
                else
                {
                    if (item.LangID == "EN")
                    {
                        appInfoByLang = item;
                        res = true;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Usecase_PropertyChanged
        /// </summary>
        /// <param name="sender">send</param>
        /// <param name="e">e</param>
        private void Usecase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only an IsCanceling change from an IOnlineProcessUseCase sender is copied; other
            // senders and property names are ignored.
            IOnlineProcessUseCase usecase = sender as IOnlineProcessUseCase;
            if (usecase != null && e.PropertyName == nameof(usecase.IsCanceling))
            {
                this.IsCanceling = usecase.IsCanceling;
            }
        }

        /// <summary>
        /// DownloadHandler_PropertyChanged
        /// </summary>
        /// <param name="sender">send</param>
        /// <param name="e">e</param>
        private void DownloadHandler_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DownloadHandler handler = sender as DownloadHandler;
            if (handler != null)
            {
                if (e.PropertyName == nameof(handler.NewlyDownloadedSize))
                {
                    // Each notification adds the handler's newest chunk, so increments of 4096 and
                    // then 2048 bytes give 6144 in total.
                    this.AlreadyDownloadSize += handler.NewlyDownloadedSize;
                }

                if (e.PropertyName == nameof(handler.DlTotalFileSize))
                {
                    // A null size adds 0 but still counts as a decision. For example, handlers
                    // reporting 100 and null leave DlTotalFilesSize at 100 and DLSizeDecisionCount
                    // at 2. The total has no notifying setter, while the count goes through its
                    // setter.
                    this.DlTotalFilesSize = this.DlTotalFilesSize + (handler.DlTotalFileSize ?? 0);
                    this.DLSizeDecisionCount++;
                }
            }
        }
    }
}
