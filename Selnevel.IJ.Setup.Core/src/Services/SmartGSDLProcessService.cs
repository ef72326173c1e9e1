/*
 * Downloads guide content for a device, unpacks the downloaded archive and parses its contents
 * file for one language. Initialize must first supply the download path handler and the
 * application info handler. GetSrcDstForSmartGS then gives the URL and destination, ObtainFile or
 * ExecuteObtainFile downloads, ExecuteSmartGSUnZip extracts into a new folder and returns the
 * single top-level content directory, and SmartGSXMLParse reads from that directory. No progress
 * sizes are tracked here, and a download counts only as success or failure.
 */
namespace Selnevel.IJ.Setup.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using Selnevel.IJ.Setup.Core.CoreHandlers;
    using Selnevel.IJ.Setup.Core.ICoreHandlers;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.IJ.Common.Utility;

    /// <summary>
    /// SmartGSDLProcessService class
    /// </summary>
    public class SmartGSDLProcessService : ServiceBase, ISmartGSDLProcessService
    {
        /// <summary>
        /// cnwhdlWrapper
        /// </summary>
        private readonly ICnwhdlWrapper cnwhdlWrapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartGSDLProcessService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">dllWrapperList</param>
        public SmartGSDLProcessService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Takes the first ICnwhdlWrapper from the list, wrapped by
            // LoggerFactory.CreateAutoLogger, for use by every DownloadHandler made by ObtainFile.
            this.cnwhdlWrapper = LoggerFactory.CreateAutoLogger<ICnwhdlWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwhdlWrapper) as ICnwhdlWrapper);
        }

        /// <summary>
        /// Gets or sets DLSrcDstMakeHandler
        /// </summary>
        protected IDLSrcDstMakeHandler DLSrcDstMakeHandler { get; set; }

        /// <summary>
        /// Gets or sets APPUniqueInfoHandler
        /// </summary>
        protected IGetApplicationUniqueInfoHandler GetApplicationUniqueInfoHandler { get; set; }

        /// <summary>
        /// For Initializing
        /// </summary>
        /// <param name="dLSrcDstMakeHandler">dLSrcDstMakeHandler</param>
        /// <param name="getApplicationUniqueInfoHandler">getApplicationUniqueInfoHandler</param>
        public void Initialize(IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler)
        {
            this.DLSrcDstMakeHandler = dLSrcDstMakeHandler;
            this.GetApplicationUniqueInfoHandler = getApplicationUniqueInfoHandler;
        }

        /// <summary>
        /// CreatSmartGSDLFolder
        /// </summary>
        /// <returns>Create or Not</returns>
        public bool CreatSmartGSDLFolder()
        {
            // Returns false when Initialize has not supplied a DLSrcDstMakeHandler.
            return this.DLSrcDstMakeHandler?.CreateSmartGSDLFolder() ?? false;
        }

        /// <summary>
        /// ExecuteObtainFile
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="path">path</param>
        /// <param name="proxyInfo">proxyInfo</param>
        /// <returns>error or not</returns>
        public bool ExecuteObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            // Goes through the virtual ObtainFile, so an override applies here too.
            return this.ObtainFile(url, path, proxyInfo);
        }

        /// <summary>
        /// GetSrcDstForSmartGS
        /// </summary>
        /// <param name="src">src</param>
        /// <param name="dst">dst</param>
        /// <param name="deviceID">deviceID</param>
        /// <param name="pdr">pdr</param>
        /// <returns>ok or not</returns>
        public virtual bool GetSrcDstForSmartGS(out string src, out string dst, string deviceID, string pdr)
        {
            // The URL depends on the device ID and pdr, but the destination path depends on
            // neither. An empty or null result for either, including one caused by a missing
            // handler, gives false.
            src = this.DLSrcDstMakeHandler?.GetSmartGSContentsUrl(deviceID, pdr);
            dst = this.DLSrcDstMakeHandler?.GetSmartGSFilePath();

            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dst))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Parse SmartGS Contents XML
        /// </summary>
        /// <param name="unZipSmartGSFolderPath">unZip SmartGS folder path</param>
        /// <param name="langID">langID</param>
        /// <returns>SmartGS XML info</returns>
        public ISmartGSContentsXMLInfo SmartGSXMLParse(string unZipSmartGSFolderPath, string langID)
        {
            SmartGSXMLHandler.SmartGSXmlParse parse = new SmartGSXMLHandler.SmartGSXmlParse();

            // CoreConstants.StringXMLRelativePathBase is a format string filled with langID in
            // invariant culture, giving the contents file path relative to the unzipped folder.
            string contentsFileName = string.Format(CultureInfo.InvariantCulture, CoreConstants.StringXMLRelativePathBase, langID);
            return parse.ParseSmartGSXml(unZipSmartGSFolderPath, contentsFileName);
        }

        /// <summary>
        /// Execute SmartGS Contents file UnZip
        /// </summary>
        /// <param name="smartGSZipFilePath">SmartGS Zip FilePath</param>
        /// <returns>unZip SmartGS Folder</returns>
        public string ExecuteSmartGSUnZip(string smartGSZipFilePath)
        {
            // A missing archive gives null before any folder is created.
            if (!File.Exists(smartGSZipFilePath))
            {
                return null;
            }

            // create SmartGSDL\$YYYYMMDDhhmmss\SmartGS
            string unzipDestFolderPath = this.DLSrcDstMakeHandler.CreateUnZipFolder(smartGSZipFilePath);

            // SmartGSDL\$YYYYMMDDhhmmss\latest -> SmartGSDL\$YYYYMMDDhhmmss\SmartGS
            try
            {
                // Any exception from extraction returns null, and the folder created above is left
                // in place.
                ZipFile.ExtractToDirectory(smartGSZipFilePath, unzipDestFolderPath);
            }
            catch (Exception)
            {
                return null;
            }

            // SmartGSDL\$YYYYMMDDhhmmss\SmartGS\$(folderName)
            string[] directorys = Directory.GetDirectories(unzipDestFolderPath);

            // When there are multiple $(folderNmae) directories
            if (directorys.Length != 1)
            {
                // error
                return null;
            }

            // The archive must hold exactly one top-level folder, since zero or several give null
            // above. Only that folder's path is returned, and SmartGSXMLParse takes it as its
            // root.
            return directorys[0];
        }

        /// <summary>
        /// For Obtain File
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="path">path</param>
        /// <param name="proxyInfo">proxyInfo</param>
        /// <returns>ok or not</returns>
        public virtual bool ObtainFile(string url, string path, IProxyInfo proxyInfo)
        {
            // No progress listener is attached to this handler; any result other than
            // DownloadResult.Success gives false.
            IDownloadHandler handler = new DownloadHandler(this.cnwhdlWrapper, this.GetApplicationUniqueInfoHandler);

            return handler.ExecuteDownload(url, path, proxyInfo) == DownloadResult.Success;
        }
    }
}
