/*
 * Runs the online download use case against an in-process HTTP listener that answers each request
 * from the files dictionary, keyed by request path. The constructor picks a free loopback port,
 * starts the listener and a background serve loop, and then initializes the use case with handlers
 * that point every download URL at that listener and every local path into the per-test folder
 * from World. Each test fills the dictionary before it calls ExecuteLatestDLProcess, so any path
 * not added answers 404. Results are read back from the shared StorageFactory storage and from the
 * use case's counters. Dispose closes the listener, which ends the serve loop, before World
 * deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Selnevel.IJ.Setup.Core;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.UseCase.OnlineProcess;
using Xunit;

namespace UseCase.Tests
{
    public class OnlineProcessTests : World
    {
        /// <summary>
        /// Keys are request paths without the leading slash, for example "app/EXSP.zip". A test
        /// writes them before starting the use case, and the serve loop only reads them.
        /// </summary>
        private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        private readonly HttpListener server = new HttpListener();
        private readonly string baseUrl;
        /// <summary>
        /// Field initializers run before the World base constructor, so these services are created
        /// before storage is cleaned and CoreConstants is set. Initialize is left to the
        /// constructor body, which runs after the base constructor.
        /// </summary>
        private readonly OnlineProcessUseCase useCase = new OnlineProcessUseCase(new object[] { new LatestProcessService(Wrappers()), new ApplicationDLProcessService(Wrappers()) });

        public OnlineProcessTests()
        {
            // Port 0 makes the OS choose a free port. The TcpListener is stopped again so that the
            // HttpListener can bind that same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            this.baseUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();
            // HttpListener requires a prefix to end with a slash. Because baseUrl ends with one,
            // every URL below is the base URL followed directly by a dictionary key.
            this.server.Prefixes.Add(this.baseUrl);
            this.server.Start();
            // The loop is not awaited. It keeps running on a pool thread until Dispose closes the
            // listener.
            Task.Run(this.Serve);
            this.useCase.Initialize(new XMLCheckHandler(), new DLSrcDstMakeHandler(this.Folder, this.baseUrl), new AppUniqueInfoHandler());
        }

        [Fact]
        public void CommonDownloadUnpacksTheApplicationsAndReadsTheSendDetails()
        {
            // The latest list offers one app, EXSP, in language EN, with its app XML on this
            // server. XMLCheckHandler accepts EN and requires EXSP, so the app is selected.
            this.files["common/Latest.xml"] = Encoding.UTF8.GetBytes("<LatestInfo><AppInfoList><AppInfo><AppID>EXSP</AppID><AppCoverLang><AppInfoByLang><LangID>EN</LangID><AppUrl>" + this.baseUrl + "app/EXSP.xml</AppUrl>"
                + "<AppCoverOS><SupportedOSInfo><Architecture>1</Architecture><OsVer>10.0</OsVer><SpVer>0</SpVer></SupportedOSInfo></AppCoverOS></AppInfoByLang></AppCoverLang></AppInfo></AppInfoList></LatestInfo>");
            // The app XML names the zip on this server and version 2.5.0. That version is what
            // AppVer is expected to carry below.
            this.files["app/EXSP.xml"] = Encoding.UTF8.GetBytes("<ApplicationInfo><RecordInfo><TargetInfo><TargetModel>all</TargetModel></TargetInfo><CoverOSInfo><SupportedOSInfo /></CoverOSInfo>"
                + "<DownloadInfo><ID>full</ID><URL>" + this.baseUrl + "app/EXSP.zip</URL><Version>2.5.0</Version></DownloadInfo></RecordInfo></ApplicationInfo>");
            // The zip holds a single empty entry inside an EXSP folder.
            this.files["app/EXSP.zip"] = Zip("EXSP/setup.exe");
            this.files["SendDetails.xml"] = Encoding.UTF8.GetBytes("<SendDetails><Version>3</Version><PrivacyPolisy_WW>https://privacy.example/</PrivacyPolisy_WW><AskAgeCountryList><Country>DE</Country></AskAgeCountryList></SendDetails>");

            // Common makes the use case read the list from GetLatestXMLUrl() without a device ID,
            // which is "common/Latest.xml".
            Assert.Equal(DownloadSetupResult.Successful, this.useCase.ExecuteLatestDLProcess(LatestType.Common));

            // Single fails unless exactly one download path record was stored.
            var esp = StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().ListAllAsReadOnly().Single();
            Assert.Equal("2.5.0", esp.AppVer);
            // The entry was zipped as EXSP/setup.exe, so this passes only if AppFileFullPath is
            // the EXSP folder that unzipping produced.
            Assert.True(File.Exists(Path.Combine(esp.AppFileFullPath, "setup.exe")));
            Assert.Equal(1, this.useCase.CurrentProcessCount);
            // The expected total is the zip's byte length alone, so the XML downloads are not
            // counted in DlTotalFilesSize.
            Assert.Equal((ulong)this.files["app/EXSP.zip"].Length, this.useCase.DlTotalFilesSize);
            Assert.Equal("3", StorageFactory.GetSharedInstanceAsReadOnly<ISendDetailsXMLInfo>().ListAllAsReadOnly().Single().Version);
            Assert.False(this.useCase.IsProcessing);
        }

        [Fact]
        public void MissingLatestListFailsAndNamesTheUrl()
        {
            // No files were added, so the very first request, for the latest list, gets a 404.
            Assert.Equal(DownloadSetupResult.Failed, this.useCase.ExecuteLatestDLProcess(LatestType.Common));

            // The failure is keyed by the full URL that GetLatestXMLUrl() built.
            Assert.Equal(this.baseUrl + "common/Latest.xml", this.useCase.LatestDlFailDictionary.Keys.Single());
        }

        public override void Dispose()
        {
            // Closing first stops the serve loop before the base class clears storage and deletes
            // the folder.
            this.server.Close();
            base.Dispose();
        }

        private static byte[] Zip(string entryName)
        {
            // The archive must be disposed before ToArray, because the zip's central directory is
            // written only on dispose.
            using (var stream = new MemoryStream())
            {
                using (var archive = new ZipArchive(stream, ZipArchiveMode.Create))
                {
                    archive.CreateEntry(entryName);
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Handles one request at a time. A known path gets 200 with its bytes; anything else gets
        /// 404 with an empty body.
        /// </summary>
        private async Task Serve()
        {
            while (this.server.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Once Close has run, GetContextAsync throws; returning here ends the loop.
                    context = await this.server.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                // AbsolutePath drops any query string, so "/app/EXSP.zip?x=1" still finds
                // "app/EXSP.zip".
                var found = this.files.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out var body);
                context.Response.StatusCode = found ? 200 : 404;
                // The length is also set for HEAD requests, which receive the size but no body.
                context.Response.ContentLength64 = found ? body.Length : 0;
                if (found && context.Request.HttpMethod == "GET")
                {
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }

                // Close sends the response and frees the context for the next request.
                context.Response.Close();
            }
        }

        /// <summary>The application's download places: files under the test folder, URLs on the test server.</summary>
        private class DLSrcDstMakeHandler : IDLSrcDstMakeHandler
        {
            private readonly string folder;
            private readonly string baseUrl;

            public DLSrcDstMakeHandler(string folder, string baseUrl)
            {
                this.folder = folder;
                this.baseUrl = baseUrl;
            }

            /// <summary>
            /// CreateDirectory succeeds when the folder already exists, so this returns true on
            /// repeated calls.
            /// </summary>
            public bool CreateLatestFolder() => this.Create("latest");

            public bool CreateSendDetailsFolder() => this.Create("senddetails");

            public bool CreateAppXMLDLFolder() => this.Create("appxml");

            public bool CreateAppModuleDLFolder() => this.Create("appmodule");

            public bool CreateSmartGSDLFolder() => this.Create("smartgs");

            /// <summary>
            /// ChangeExtension with null drops the extension, so appmodule/EXSP.exe unpacks into
            /// the folder appmodule/EXSP.
            /// </summary>
            public string CreateUnZipFolder(string targetFilePath) => Directory.CreateDirectory(Path.ChangeExtension(targetFilePath, null)).FullName;

            public string GetLatestXMLUrl() => this.baseUrl + "common/Latest.xml";

            /// <summary>
            /// Device-specific lists are served from a folder named after the device ID.
            /// </summary>
            public string GetLatestXMLUrl(string deviceID) => this.baseUrl + deviceID + "/Latest.xml";

            public string GetSendDetailsXMLUrl() => this.baseUrl + "SendDetails.xml";

            /// <summary>
            /// The pdr argument is not used in the URL.
            /// </summary>
            public string GetSmartGSContentsUrl(string deviceID, string pdr) => this.baseUrl + deviceID + "/SmartGS.zip";

            public string GetLatestFilePath() => Path.Combine(this.folder, "latest", "Latest.xml");

            public string GetLatestFilePath(string deviceID) => Path.Combine(this.folder, "latest", deviceID + ".xml");

            public string GetSendDetailsFilePath() => Path.Combine(this.folder, "senddetails", "SendDetails.xml");

            public string GetAppXMLFilePath(string appID) => Path.Combine(this.folder, "appxml", appID + ".xml");

            /// <summary>
            /// The device ID and app ID are joined with no separator.
            /// </summary>
            public string GetAppXMLFilePath(string deviceID, string appID) => Path.Combine(this.folder, "appxml", deviceID + appID + ".xml");

            public string GetAppModuleFilePath(string appID) => Path.Combine(this.folder, "appmodule", appID + ".exe");

            /// <summary>
            /// The device ID and app ID are joined with no separator.
            /// </summary>
            public string GetAppModuleFilePath(string deviceID, string appID) => Path.Combine(this.folder, "appmodule", deviceID + appID + ".exe");

            public string GetSmartGSFilePath() => Path.Combine(this.folder, "smartgs", "SmartGS.zip");

            private bool Create(string name) => Directory.CreateDirectory(Path.Combine(this.folder, name)).Exists;
        }

        /// <summary>The application's rules: English, ESP required, every OS supported.</summary>
        private class XMLCheckHandler : IXMLCheckHandler
        {
            public bool IsTargetLangApp(string langID) => langID == "EN";

            /// <summary>
            /// Only EXSP is required; every other app ID is optional.
            /// </summary>
            public bool IsRequiredApp(string appID) => appID == "EXSP";

            public bool IsIgnoreApp(string appID) => false;

            /// <summary>
            /// The OS list is never inspected, so the Architecture and OsVer values in the XML have
            /// no effect.
            /// </summary>
            public bool IsSupportOS(List<ISupportedOSInfo> supportedOSInfos) => true;
        }

        private class AppUniqueInfoHandler : IGetApplicationUniqueInfoHandler
        {
            /// <summary>
            /// The proxy name and the user agent are the same fixed text.
            /// </summary>
            public string GetApplicationProxyName() => "UseCaseTests";

            public string GetApplicationUserAgent() => "UseCaseTests";

            public void GetProxyDialogMessages(out string title, out string description)
            {
                title = "Proxy";
                description = "Proxy";
            }

            /// <summary>
            /// IntPtr.Zero gives no owner window for any proxy dialog.
            /// </summary>
            public IntPtr GetWindowHandle() => IntPtr.Zero;
        }
    }
}
