using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.UseCase.OnlineProcess;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;


namespace Selnevel.IJ.EvleBex.WPF.AppModel.CoreHandlers
{
    /// <summary>
    /// The download source and destination make class
    /// </summary>
    public class EvleBexDLSrcDstMakeHandler : IDLSrcDstMakeHandler
    {
        #region Fields
        /// <summary>
        /// Store latest XML folder path.
        /// </summary>
        private static string latestXMLFolderPath;

        /// <summary>
        /// Store Send details XML folder path.
        /// </summary>
        private static string sendDetailsFolderPath;

        /// <summary>
        /// Store App XML folder path.
        /// </summary>
        private static string appXMLFolderPath;

        /// <summary>
        /// Store App module folder path.
        /// </summary>
        private static string appModuleFolderPath;

        /// <summary>
        /// Store SmartGS folder path.
        /// </summary>
        private static string smartGSFolderPath;

        #endregion

        #region Methods

        /// <summary>
        /// Create Latest Folder.
        /// </summary>
        /// <returns>Return whether the create of base folder is success. Success:True,Fail:False</returns>
        public bool CreateLatestFolder()
        {
            // Folder paths are static and shared by all instances. Each Create...Folder call must
            // run before the matching Get...FilePath, or the base path is null. CreateBaseFolder
            // returns null only for a type with no folder mapping; file-system errors throw
            // instead.
            latestXMLFolderPath = this.CreateBaseFolder(DLProcessType.LATEST);
            if (latestXMLFolderPath == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create Send Details Folder.
        /// </summary>
        /// <returns>Return whether the create of base folder is success. Success:True,Fail:False</returns>
        public bool CreateSendDetailsFolder()
        {
            sendDetailsFolderPath = this.CreateBaseFolder(DLProcessType.SENDDETAILS);
            if (sendDetailsFolderPath == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create App XML Folder.
        /// </summary>
        /// <returns>Return whether the create of base folder is success. Success:True,Fail:False</returns>
        public bool CreateAppXMLDLFolder()
        {
            appXMLFolderPath = this.CreateBaseFolder(DLProcessType.APPXML);
            if (appXMLFolderPath == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create App Module Folder.
        /// </summary>
        /// <returns>Return whether the create of base folder is success. Success:True,Fail:False</returns>
        public bool CreateAppModuleDLFolder()
        {
            appModuleFolderPath = this.CreateBaseFolder(DLProcessType.APPMODULE);
            if (appModuleFolderPath == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create SmartGS Folder.
        /// </summary>
        /// <returns>Return whether the create of base folder is success. Success:True,Fail:False</returns>
        public bool CreateSmartGSDLFolder()
        {
            smartGSFolderPath = this.CreateBaseFolder(DLProcessType.SMARTGS);
            if (smartGSFolderPath == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create UnZip Folder.
        /// </summary>
        /// <param name="targetFilePath">Zip file path</param>
        /// <returns>Created UnZip folder path.</returns>
        public string CreateUnZipFolder(string targetFilePath)
        {
            // A null or empty path yields null and creates nothing.
            if (string.IsNullOrEmpty(targetFilePath))
            {
                return null;
            }

            // The zip name without extension becomes the folder name, so C:\dl\abc.zip unzips to
            // C:\dl\abc.
            var unZipFolder = Path.GetFileNameWithoutExtension(targetFilePath);
            string unZipFullPath;
            // The AWI package unzips under the temp folder instead, as <temp>\<AWI
            // id>\<stamp>\<stamp>. DeleteAWIFolder later removes the folder two levels above the
            // recorded unzip path.
            if (unZipFolder == AppModelConstants.AWI_APPID)
            {
                var unzipRootFolder = Path.GetTempPath();
                // Invariant formatting keeps the 14-digit yyyyMMddHHmmss stamp independent of
                // culture. Two calls within the same second give the same path.
                var timeStampForUnzipFolder = FormattableString.Invariant($"{DateTime.Now:yyyyMMddHHmmss}");
                unZipFullPath = Path.Combine(unzipRootFolder, unZipFolder, timeStampForUnzipFolder, timeStampForUnzipFolder);
            }
            else
            {
                unZipFullPath = Path.Combine(Path.GetDirectoryName(targetFilePath), unZipFolder);
            }

            // A file with the folder's name blocks creation and yields null. An existing folder is
            // reused, because CreateDirectory accepts it.
            if (File.Exists(unZipFullPath))
            {
                return null;
            }

            return Directory.CreateDirectory(unZipFullPath).FullName;
        }

        /// <summary>
        /// Get latest XML Url if deviceID is null.
        /// </summary>
        /// <returns>The universal latest xml url string</returns>
        public string GetLatestXMLUrl()
        {
            return AppModelConstants.COMMON_LATEST_XML_URL;
        }

        /// <summary>
        /// Get latest XML Url if deviceID is not null.
        /// </summary>
        /// <param name="deviceID">deviceID</param>
        /// <returns>The specify-model latest xml url string</returns>
        public string GetLatestXMLUrl(string deviceID)
        {
            if (string.IsNullOrEmpty(deviceID))
            {
                return null;
            }

            // Normalizes the ID into its URL form, for example ABC-100series becomes
            // abc_100%20series.
            FormatDeviceIDToDownloadLink(ref deviceID);

            return string.Format(CultureInfo.InvariantCulture, AppModelConstants.MODEL_LATEST_XML_URL, deviceID);
        }

        /// <summary>
        /// Get Send Details XML Url.
        /// </summary>
        /// <returns>Send Details XML Url</returns>
        public string GetSendDetailsXMLUrl()
        {
            // Development builds fetch send details from the maintenance address.
            if (AppModelConstants.IsDevelopmentVersion)
            {
                return AppModelConstants.SEND_DETAILS_MAINTENANCE_XML_URL;
            }
            else
            {
                return AppModelConstants.SEND_DETAILS_XML_URL;
            }
        }
        
        /// <summary>
        /// Get SmartGs Contents Url
        /// </summary>
        /// <param name="deviceID">deviceID</param>
        /// <param name="pdr">pdr</param>
        /// <returns>The specified-model SmartGs contents download url string</returns>
        public string GetSmartGSContentsUrl(string deviceID, string pdr)
        {
            if (string.IsNullOrEmpty(deviceID))
            {
                return null;
            }

            // Major and minor only, for example 10.0; build and revision are dropped.
            var osVersion = Environment.OSVersion.Version.Major.ToString() + "." + Environment.OSVersion.Version.Minor.ToString();

            string iso;
            // The language code comes from the exe's language ID, and an unmapped ID falls back to
            // EN.
            if (CommonAppModelDictionaries.ISOAndLCIDCorrespondenceDictionary.TryGetValue(CommonAppModelSettings.ExeLangID, out var languageCode))
            {
                iso = languageCode;
            }
            else
            {
                iso = "EN";
            }

            // Only null becomes Unknown; an empty pdr stays empty in the URL.
            if (pdr == null)
            {
                pdr = "Unknown";
            }

            // Only spaces in the device ID are escaped here. Unlike the latest URL, it keeps its
            // case, hyphens and the word series as given. Arguments fill placeholders 0 to 3 in
            // this order.
            return string.Format(CultureInfo.InvariantCulture, AppModelConstants.SMARTGS_CONTENTS_URL_STR, deviceID.Replace(" ", "%20"), osVersion, iso, pdr);
        }
        /// <summary>
        /// Get Latest Data Save Path by common.
        /// </summary> 
        /// <returns>Latest Data Save Path</returns>
        public string GetLatestFilePath()
        {
            // Each call creates the child folder if needed, so getting a path has a side effect.
            // The layout is <latest folder>\<common ID>\<latest XML name>.
            return this.CreateChildFolder(latestXMLFolderPath, AppModelConstants.COMMON_LATEST_ID) + @"\" + AppModelConstants.LATEST_XML_NAME;
        }

        /// <summary>
        /// Get Latest Data Save Path by Model.
        /// </summary>
        /// <param name="deviceID">device ID</param>
        /// <returns>Specify-model Latest Data Save Path</returns>
        public string GetLatestFilePath(string deviceID)
        {
            if (string.IsNullOrEmpty(deviceID))
            {
                return null;
            }

            // The raw device ID is the folder name here; the URL normalization is not applied.
            return this.CreateChildFolder(latestXMLFolderPath, deviceID) + @"\" + AppModelConstants.LATEST_XML_NAME;
        }

        /// <summary>
        /// Get Send Details Save Path.
        /// </summary>
        /// <returns>Send Details Save Path.</returns>
        public string GetSendDetailsFilePath()
        {
            // No folder is created here, so CreateSendDetailsFolder must already have run.
            return sendDetailsFolderPath + @"\" + AppModelConstants.SEND_DETAILS_XML_NAME;
        }

        /// <summary>
        /// Get App XML Save Path by common.
        /// </summary> 
        /// <param name="appID">app ID</param>
        /// <returns>Specify-App Module Path by common</returns>
        public string GetAppXMLFilePath(string appID)
        {
            if (string.IsNullOrEmpty(appID))
            {
                return null;
            }

            // Common app files go under the common ID folder and model ones under the device ID
            // folder, named <appID> plus extension.
            return this.CreateChildFolder(appXMLFolderPath, AppModelConstants.COMMON_LATEST_ID) + @"\" + appID + AppModelConstants.XML_EXTENSION;
        }

        /// <summary>
        /// Get App XML Save Path by Model.
        /// </summary>
        /// <param name="deviceID">device ID</param>
        /// <param name="appID">app ID</param>
        /// <returns>Specify-App XML by Model</returns>
        public string GetAppXMLFilePath(string deviceID, string appID)
        {
            if (string.IsNullOrEmpty(appID) || string.IsNullOrEmpty(deviceID))
            {
                return null;
            }

            return this.CreateChildFolder(appXMLFolderPath, deviceID) + @"\" + appID + AppModelConstants.XML_EXTENSION;
        }

        /// <summary>
        /// Get App Module Save Path by common.
        /// </summary> 
        /// <param name="appID">app ID</param>
        /// <returns>Specify-App Module path by common</returns>
        public string GetAppModuleFilePath(string appID)
        {
            if (string.IsNullOrEmpty(appID))
            {
                return null;
            }

            return this.CreateChildFolder(appModuleFolderPath, AppModelConstants.COMMON_LATEST_ID) + @"\" + appID + AppModelConstants.EXE_EXTENSION;
        }

        /// <summary>
        /// Get App Module Save Path by Model.
        /// </summary>
        /// <param name="deviceID">device ID</param>
        /// <param name="appID">app ID</param>
        /// <returns>Specify-App Module path by Model</returns>
        public string GetAppModuleFilePath(string deviceID, string appID)
        {
            if (string.IsNullOrEmpty(appID) || string.IsNullOrEmpty(deviceID))
            {
                return null;
            }

            return this.CreateChildFolder(appModuleFolderPath, deviceID) + @"\" + appID + AppModelConstants.EXE_EXTENSION;
        }

        /// <summary>
        /// Get SmartGS Save Path.
        /// </summary> 
        /// <returns>SmartGS Save Path</returns>
        public string GetSmartGSFilePath()
        {
            // No folder is created here, so CreateSmartGSDLFolder must already have run.
            return smartGSFolderPath + @"\" + AppModelConstants.SMARTGS_ZIP_NAME;
        }

        /// <summary>
        /// Delete latest app download file
        /// </summary>
        public static void DeleteDLFile()
        {
            // Removes every mapped download folder, then the AWI unzip folders that were not
            // executed.
            DeleteRoamingFolder();
            DeleteAWIFolder();
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Create base folder in download destination.
        /// </summary>
        /// <param name="dLProcessType">DLProceddType</param>
        /// <returns>Return base folder path.Return null, if fail.</returns>
        internal string CreateBaseFolder(DLProcessType dLProcessType)
        {
            string baseFolderPath = null;
            // A type without a folder mapping yields null and creates nothing.
            if (AppModelDictionaries.DLProcessTypeFolderDictionary.TryGetValue(dLProcessType, out string dLProcessTypeFolder))
            {
                baseFolderPath = Path.Combine(AppModelConstants.DOWNLOAD_FOLDER, dLProcessTypeFolder);
                // Succeeds if the folder already exists. Permission or path errors throw to the
                // caller.
                Directory.CreateDirectory(baseFolderPath);
            }

            return baseFolderPath;
        }

        /// <summary>
        /// Create latest folder in download destination.
        /// </summary>
        /// <param name="baseFolderPath">Latest XML Folder Path</param>
        /// <param name="folderName">Device ID or common Id</param>
        /// <returns>Latest Child Folder Path</returns>
        internal string CreateChildFolder(string baseFolderPath, string folderName)
        {
            // Path.Combine throws on a null base path, so the matching base folder must have been
            // created first.
            string childFolderPath = Path.Combine(baseFolderPath, folderName);
            Directory.CreateDirectory(childFolderPath);

            return childFolderPath;
        }

        /// <summary>
        /// Format deviceID for create device folder
        /// </summary>
        /// <param name="deviceID">device id</param>
        private static void FormatDeviceIDToDownloadLink(ref string deviceID)
        {
            // Only IDs without a space get a space inserted before series, and only the lowercase
            // word matches. A null ID passes through as null.
            if (!deviceID?.Contains(" ") == true)
            {
                deviceID = deviceID?.Replace("series", " series");
            }

            // Hyphens become underscores and spaces are URL-escaped before lowercasing; other
            // characters are left as they are.
            deviceID = deviceID?.Replace("-", "_");
            deviceID = deviceID?.Replace(" ", "%20");
            deviceID = deviceID?.ToLowerInvariant();
        }

        /// <summary>
        /// Delete roaming folder
        /// </summary>
        private static void DeleteRoamingFolder()
        {
            // Every process type with a folder mapping is removed, whether or not this run created
            // it.
            foreach (var processType in (DLProcessType[])Enum.GetValues(typeof(DLProcessType)))
            {
                if (AppModelDictionaries.DLProcessTypeFolderDictionary.TryGetValue(processType, out string folderPath))
                {
                    var folderFullPath = Path.Combine(AppModelConstants.DOWNLOAD_FOLDER, folderPath);

                    if (Directory.Exists(folderFullPath))
                    {
                        DeleteDirctoryWithSubDirectory(folderFullPath);
                    }
                }
            }
        }

        /// <summary>
        /// Delete AWI folder
        /// </summary>
        private static void DeleteAWIFolder()
        {
            // Get executed AWI's full path
            string unzipPath = null;
            // If several AWI execute records exist, the last one's path is kept.
            ReadOnlyCollection<IAppExecuteInfo> temp = StorageFactory.GetSharedInstanceAsReadOnly<IAppExecuteInfo>().ListAllAsReadOnly();
            if (temp.Count > 0)
            {
                foreach (var exeInfoTemp in temp)
                {
                    if (exeInfoTemp.AppID == AppModelConstants.AWI_APPID)
                    {
                        unzipPath = exeInfoTemp.ExePath;
                    }
                }
            }

            // Delete AWI folder that do not execute
            foreach (var modelInfo in OnlineProcessUseCase.ModelReuseDLInfo)
            {
                if (modelInfo.Value.AppDownloadList != null)
                {
                    foreach (var appInfo in modelInfo.Value.AppDownloadList)
                    {
                        // The executed AWI's folder is kept, and others with a completed unzip are
                        // removed. If no AWI was executed, unzipPath is null,
                        // Path.GetDirectoryName returns null and every completed one matches.
                        if (appInfo.AppID == AppModelConstants.AWI_APPID && appInfo.AppDLProcessStep == AppDLProcessStep.UnZipProcessCompleted &&
                        appInfo.AppModuleUnZipFullPath != Path.GetDirectoryName(unzipPath))
                        {
                            // Deletes the folder two levels above the recorded unzip path.
                            DeleteDirctoryWithSubDirectory(Path.GetDirectoryName(Path.GetDirectoryName(appInfo.AppModuleUnZipFullPath)));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remove readonly attribute and delete directory with sub directory
        /// </summary>
        /// <param name="path">directory path</param>
        private static void DeleteDirctoryWithSubDirectory(string path)
        {
            var directoryInfo = new DirectoryInfo(path);
            // Read-only entries would make the recursive delete fail, so attributes are cleared
            // first. This runs outside the try, so its errors reach the caller.
            RemoveReadonlyAttribute(directoryInfo);

            try
            {
                // A failed delete is only logged, and cleanup carries on.
                directoryInfo.Delete(true);
            }
            catch (Exception)
            {
                // If something error occurs, progress will not affected
                CrossModelHandler.TraceLog("Download Directory Delete Failed", "DeleteDirctoryWithSubDirectory");
            }
        }

        /// <summary>
        /// Remove readonly attribute for directory and sub directory and file in it.
        /// </summary>
        /// <param name="directoryInfo">directory info</param>
        private static void RemoveReadonlyAttribute(DirectoryInfo directoryInfo)
        {
            // Remove readonly attribute for directory
            if ((directoryInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // Setting Normal also clears hidden and system flags, not only read-only.
                directoryInfo.Attributes = FileAttributes.Normal;
            }

            foreach (var file in directoryInfo.GetFiles())
            {
                // Remove readonly attribute for file in directory
                if ((file.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    file.Attributes = FileAttributes.Normal;
                }
            }

            // Recursion depth follows the folder depth.
            foreach (var subDir in directoryInfo.GetDirectories())
            {
                // Remove readonly attribute for sub directory
                RemoveReadonlyAttribute(subDir);
            }
        }

        #endregion
    }
}
