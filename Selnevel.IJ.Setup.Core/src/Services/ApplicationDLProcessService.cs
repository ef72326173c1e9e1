/*
 * Prepares and carries out per-device program downloads: it resolves where each program
 * description (XML) and package come from and where they go, picks the package address from the
 * description, downloads through a fresh DownloadHandler per file, and unpacks the archive.
 * Initialize must run first, because it supplies the three handlers most methods use and
 * subscribes to the use case so IsCanceling follows it. While files download, handler
 * notifications add to the shared size counters under a lock. InitializeFileSizeCount resets those
 * counters between batches. Device-specific paths and target matching use the last printer in
 * shared storage.
 */
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Common.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.Services
{
    public class ApplicationDLProcessService : ServiceBase, IApplicationDLProcessService, INotifyPropertyChanged
    {
        /// <summary>
        /// Taken from the constructor's list and passed to every DownloadHandler this service
        /// creates.
        /// </summary>
        private readonly ICnwhdlWrapper cnwhdlWrapper;
        private bool isCanceling;

        /// <summary>
        /// These counters sum over every download since the last InitializeFileSizeCount, and are
        /// changed only under sizeCountSyncObject.
        /// </summary>
        private ulong alreadyDownloadedSize;
        private int dLSizeDecisionCount;
        private readonly object sizeCountSyncObject = new object();

        public ApplicationDLProcessService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            this.cnwhdlWrapper = (dllWrapperList.FirstOrDefault(d => d is ICnwhdlWrapper)
                as ICnwhdlWrapper).CreateAutoLogger();
        }

        #region プロパティ
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set from the use case through Usecase_PropertyChanged; the setter goes through
        /// BindingHelper.SetProperty with this service's PropertyChanged.
        /// </summary>
        public bool IsCanceling
        {
            get
            {
                return this.isCanceling;
            }
            set
            {
                BindingHelper.SetProperty(ref this.isCanceling, value, this.PropertyChanged, this, "IsCanceling");
            }
        }

        public ulong AlreadyDownloadSize
        {
            get
            {
                return this.alreadyDownloadedSize;
            }
            set
            {
                BindingHelper.SetProperty(ref this.alreadyDownloadedSize, value, this.PropertyChanged, this, "AlreadyDownloadSize");
            }
        }

        public int DLSizeDecisionCount
        {
            get
            {
                return this.dLSizeDecisionCount;
            }
            set
            {
                BindingHelper.SetProperty(ref this.dLSizeDecisionCount, value, this.PropertyChanged, this, "DLSizeDecisionCount");
            }
        }

        /// <summary>
        /// A plain auto-property, so unlike the other counters its changes pass through no
        /// BindingHelper call.
        /// </summary>
        public ulong DlTotalFilesSize
        {
            get;
            set;
        }

        protected IXMLCheckHandler XMLCheckHandler
        {
            get;
            set;
        }

        protected IDLSrcDstMakeHandler DLSrcDstMakeHandler
        {
            get;
            set;
        }

        protected IGetApplicationUniqueInfoHandler GetApplicationUniqueInfoHandler
        {
            get;
            set;
        }

        #endregion

        #region インターフェース実装

        public void Initialize(
            IXMLCheckHandler xMLCheckHandler,
            IDLSrcDstMakeHandler dLSrcDstMakeHandler,
            IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler,
            ref PropertyChangedEventHandler usecaseChangedEventHandler)
        {
            this.XMLCheckHandler = xMLCheckHandler;
            this.DLSrcDstMakeHandler = dLSrcDstMakeHandler;
            this.GetApplicationUniqueInfoHandler = getApplicationUniqueInfoHandler;
            // The use case's handler is passed by ref so adding Usecase_PropertyChanged changes
            // the caller's own field; nothing here removes it again.
            usecaseChangedEventHandler += this.Usecase_PropertyChanged;
        }

        /// <inheritdoc/>
        public bool CreateAppXMLDLFolder()
        {
            // Returns false instead of throwing when Initialize has not supplied the handler.
            return this.DLSrcDstMakeHandler?.CreateAppXMLDLFolder() ?? false;
        }

        /// <inheritdoc/>
        public bool CreateAppModuleDLFolder()
        {
            return this.DLSrcDstMakeHandler?.CreateAppModuleDLFolder() ?? false;
        }

        /// <inheritdoc/>
        public virtual bool GetSrcDstForAppXML(
            IAppDownloadInfo appDownloadInfo,
            LatestType latestType,
            out string src,
            out string dst)
        {
            // Generic programs get a path from AppID alone; others also use the DeviceID of the
            // last stored printer. Either way an empty source or destination, such as an empty
            // AppXMLURL, returns false.
            if (latestType == LatestType.Generic)
            {
                src = appDownloadInfo?.AppXMLURL;
                dst = this.DLSrcDstMakeHandler?.GetAppXMLFilePath(appDownloadInfo.AppID);
            }
            else
            {
                IPrinter printerInfo
                    = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();

                src = appDownloadInfo?.AppXMLURL;
                dst = printerInfo == null ? null : this.DLSrcDstMakeHandler?.GetAppXMLFilePath(printerInfo.DeviceID, appDownloadInfo.AppID);
            }

            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc/>
        public virtual bool GetSrcDstForAppModule(
            IAppDownloadInfo appDownloadInfo,
            LatestType latestType,
            out string src,
            out string dst)
        {
            // Same choice as for the XML, using AppModuleURL and the module file path.
            if (latestType == LatestType.Generic)
            {
                src = appDownloadInfo?.AppModuleURL;
                dst = this.DLSrcDstMakeHandler?.GetAppModuleFilePath(appDownloadInfo.AppID);
            }
            else
            {
                IPrinter printerInfo
                    = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();

                src = appDownloadInfo?.AppModuleURL;
                dst = printerInfo == null ? null : this.DLSrcDstMakeHandler?.GetAppModuleFilePath(printerInfo.DeviceID, appDownloadInfo.AppID);
            }

            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc/>
        public string ApplicationXMLParse(string appXMLFilePath)
        {
            // Records are tried in file order, and only the first target entry's model list of
            // each is checked. The first record matching the device and a supported OS that holds
            // a "full" entry with a URL decides the result. Example: record 1 targets another
            // model, record 2 targets "all" and passes the OS check, so record 2's full URL is
            // returned; null when nothing qualifies.
            ApplicationXMLInfo applicationXMLInfo = new CoreObjects.XMLInfos.ApplicationXMLInfo(appXMLFilePath);
            foreach (IRecordInfo recordInfo in applicationXMLInfo.RecordInfoList)
            {
                if (this.IsTargetDevice(recordInfo.TargetInfoList[0].TargetModel)
                    && this.XMLCheckHandler.IsSupportOS(recordInfo.CoverOSInfoList))
                {
                    foreach (IDownloadInfo downloadInfo in recordInfo.DownloadInfoList)
                    {
                        if (downloadInfo.ID == "full"
                            && string.IsNullOrEmpty(downloadInfo.URL) == false)
                        {
                            return downloadInfo.URL;
                        }
                    }
                }
            }

            return null;
        }

        /// <inheritdoc/>
        public bool ExecuteObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            var result = this.ObtainFile(url, path, proxyInfo);

            return result;
        }

        /// <inheritdoc/>
        public void InitializeFileSizeCount()
        {
            // Writes the backing fields directly, so no change notifications go out; call it
            // before a new batch, since the event handler only ever adds.
            this.alreadyDownloadedSize = 0;
            this.dLSizeDecisionCount = 0;
            this.DlTotalFilesSize = 0;
        }

        /// <inheritdoc/>
        public string ExecuteApplicationUnZip(string appZipFilePath)
        {
            if (File.Exists(appZipFilePath) == false)
            {
                return null;
            }

            // Uses DLSrcDstMakeHandler without a null check, so Initialize must have run.
            string unZipPath = this.DLSrcDstMakeHandler.CreateUnZipFolder(appZipFilePath);
            if (unZipPath == null)
            {
                return null;
            }

            try
            {
                // Any extraction exception, including an entry whose file already exists in
                // unZipPath, gives null.
                ZipFile.ExtractToDirectory(appZipFilePath, unZipPath);
            }
            catch (Exception)
            {
                return null;
            }

            // The archive must unpack to exactly one top-level folder, which is returned; files at
            // the root are not counted. Example: a zip holding App\setup.exe returns the App
            // folder, while one holding A\ and B\ returns null.
            string[] directories = Directory.GetDirectories(unZipPath);
            if (directories.Length != 1)
            {
                return null;
            }

            return directories[0];
        }

        #endregion

        #region 非デフォルトメソッド

        public virtual bool ObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            bool ret = false;

            // A new handler per file: its notifications feed DownloadHandler_PropertyChanged, and
            // this service's PropertyChanged is handed to it for the download and taken back
            // afterwards.
            var downloadHandler = new DownloadHandler(this.cnwhdlWrapper, this.GetApplicationUniqueInfoHandler);

            ((INotifyPropertyChanged)downloadHandler).PropertyChanged += this.DownloadHandler_PropertyChanged;
            ((IDownloadHandler)downloadHandler).SetPropertyChanged(ref this.PropertyChanged);

            // Only DownloadResult.Success gives true; every other result gives false.
            if (((IDownloadHandler)downloadHandler).ExecuteDownload(url, path, proxyInfo) == DownloadResult.Success)
            {
                ret = true;
            }

            ((IDownloadHandler)downloadHandler).RemovePropertyChanged(ref this.PropertyChanged);

            return ret;
        }

        private bool IsTargetDevice(List<string> targetDeviceList)
        {
            if (targetDeviceList == null)
            {
                throw new ArgumentNullException("targetDeviceList");
            }

            // With no printer stored, printerInfo is null and only an "all" entry can match.
            IPrinter printerInfo = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
            foreach (string target in targetDeviceList)
            {
                if (target == printerInfo?.DeviceID || target == "all")
                {
                    return true;
                }
            }

            return false;
        }

        private void Usecase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsCanceling changes from an IOnlineProcessUseCase sender are mirrored; every
            // other notification is ignored.
            if (sender is IOnlineProcessUseCase onlineProcessUseCase
                && e.PropertyName == "IsCanceling")
            {
                this.IsCanceling = onlineProcessUseCase.IsCanceling;
            }
        }

        /// <summary>
        /// ダウンロード状況ハンドラのプロパティ変更通知イベントハンドラ
        /// </summary>
        private void DownloadHandler_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The lock makes each read-add-write of the counters one step, so notifications
            // arriving together do not lose an increment.
            lock (this.sizeCountSyncObject)
            {
                if (sender is DownloadHandler downloadHandler)
                {
                    if (e.PropertyName == "NewlyDownloadedSize")
                    {
                        this.AlreadyDownloadSize += downloadHandler.NewlyDownloadedSize;
                    }

                    if (e.PropertyName == "DlTotalFileSize")
                    {
                        // A null total adds 0 but still counts as a decided size. Example: totals
                        // 100, null and 250 give DlTotalFilesSize 350 and DLSizeDecisionCount 3.
                        this.DlTotalFilesSize += downloadHandler.DlTotalFileSize ?? 0;
                        this.DLSizeDecisionCount += 1;
                    }
                }
            }
        }

        #endregion
    }
}
