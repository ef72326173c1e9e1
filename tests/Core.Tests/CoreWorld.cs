/*
 * Holds the shared setup that the test classes call from their constructors. CoreWorld points the
 * environment at world/world.xml, makes a new temporary state folder and installs the core
 * constants. LocalHttpServer serves fixed bytes over loopback HTTP. DownloadPlaces answers the
 * download services' questions about URLs, local paths, app filtering and application identity.
 * State and CoreConstants.Constants are static, so Use must run before each test, and each call
 * replaces the folder the previous test used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.Properties;

namespace Core.Tests
{
    /// <summary>
    /// Points the stand-ins at the test world (world/world.xml) with a fresh state folder, and sets
    /// the core constants the application would inject.
    /// </summary>
    static class CoreWorld
    {
        /// <summary>
        /// Null until the first Use; afterwards it holds the full path of the current test's state
        /// folder, which is also exported as SELNEVEL_STUB_STATE.
        /// </summary>
        public static string State { get; private set; }

        public static void Use()
        {
            Environment.SetEnvironmentVariable("SELNEVEL_STUB_WORLD", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "world", "world.xml"));
            try
            {
                // Removes the previous test's folder recursively before making a new one, so files
                // such as record.log never carry over.
                if (State != null)
                {
                    Directory.Delete(State, true);
                }
            }
            catch (IOException)
            {
                // A program a test started may still be writing there; the folder is left behind.
            }

            // A GUID in the name gives each call a new, empty folder even when the old one could
            // not be deleted.
            State = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "core-tests-" + Guid.NewGuid().ToString("N"))).FullName;
            Environment.SetEnvironmentVariable("SELNEVEL_STUB_STATE", State);
            // Replaced on every call, so each test starts from the same constant values.
            CoreConstants.Constants = new Constants();
        }

        /// <summary>Waits up to five seconds for a condition set by another thread or process.</summary>
        public static bool WaitFor(Func<bool> condition)
        {
            // 100 polls 50 ms apart give the five seconds; the condition is checked once more
            // after the loop, so a result that turns true during the last sleep still counts.
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(50);
            }

            return condition();
        }

        /// <summary>The values the application model injects (007 AppModelConstants).</summary>
        class Constants : ICoreConstants
        {
            public string CommunityNameStoreLocationIndicateFilePath => string.Empty;
            public string EisFirstExeParam => "-EvleBex";
            /// <summary>
            /// Includes the process ID so that test runs in different processes use different pipe
            /// names.
            /// </summary>
            public string PipeServerName => "core-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id;
            public string LogOutPath => Path.GetTempPath();
            public int TimeoutForQueryDeviceList => 3000;
            public bool IsAdminAuth => true;
            public List<string> ClsSsid => new List<string> { "Selnevel_ij_" };
            public List<string> CidEnd => new List<string> { "IJP" };
            public List<int> InfraDeviceType => new List<int> { 4 };
            public string EPMasterSetupAppIDForOtherLayer => string.Empty;
            public string EPMFirstExeParam => string.Empty;
            public string EPMUserNameParam => string.Empty;
            public string EPMIntegrationFolderParam => string.Empty;
        }
    }

    /// <summary>A download server on 127.0.0.1 serving fixed files by path.</summary>
    sealed class LocalHttpServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly IReadOnlyDictionary<string, byte[]> files;

        public LocalHttpServer(IReadOnlyDictionary<string, byte[]> files)
        {
            this.files = files;
            // Binding a listener to port 0 lets the system choose a free port; the port is read
            // and released so HttpListener can take it for the prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            // Requests are served on a thread-pool task, so the constructor returns once listening
            // starts.
            Task.Run(() => Serve());
        }

        public string Url { get; }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // GetContext blocks until a request comes and throws once Dispose closes the
                    // listener, which ends this loop.
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                // Only the path is matched, so a query string is ignored; files are looked up at
                // request time, so entries added to the dictionary after construction are served.
                if (files.TryGetValue(context.Request.Url.AbsolutePath, out var body))
                {
                    context.Response.ContentLength64 = body.Length;
                    // HEAD gets the length header but no body.
                    if (context.Request.HttpMethod != "HEAD")
                    {
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                }
                else
                {
                    // Unknown paths get 404, which lets a test check that a failed download is
                    // reported.
                    context.Response.StatusCode = 404;
                }

                context.Response.Close();
            }
        }

        public void Dispose() => listener.Close();
    }

    /// <summary>
    /// The download places, XML checks and application info the application model hands to the
    /// download services (007 EvleBexDLSrcDstMakeHandler, EvleBexXMLCheckHandler,
    /// EvleBexGetApplicationUniqueInfoHandler), for a server and a folder.
    /// </summary>
    sealed class DownloadPlaces : IDLSrcDstMakeHandler, IXMLCheckHandler, IGetApplicationUniqueInfoHandler
    {
        readonly string server;
        readonly string folder;

        public DownloadPlaces(string server, string folder)
        {
            this.server = server;
            this.folder = folder;
        }

        /// <summary>
        /// All five folder-creating methods make the same folder, so every download lands side by
        /// side in it.
        /// </summary>
        public bool CreateLatestFolder() => Directory.CreateDirectory(folder).Exists;
        public bool CreateSendDetailsFolder() => Directory.CreateDirectory(folder).Exists;
        public bool CreateAppXMLDLFolder() => Directory.CreateDirectory(folder).Exists;
        public bool CreateAppModuleDLFolder() => Directory.CreateDirectory(folder).Exists;
        public bool CreateSmartGSDLFolder() => Directory.CreateDirectory(folder).Exists;
        /// <summary>
        /// For example, .../dl/DRV_.zip gives the folder .../dl/DRV_.
        /// </summary>
        public string CreateUnZipFolder(string targetFilePath) => Directory.CreateDirectory(Path.Combine(folder, Path.GetFileNameWithoutExtension(targetFilePath))).FullName;
        public string GetLatestXMLUrl() => server + "latest.xml";
        public string GetLatestXMLUrl(string deviceID) => server + deviceID + "/latest.xml";
        public string GetSendDetailsXMLUrl() => server + "senddetails.xml";
        /// <summary>
        /// The device ID is not used; PDR100 gives server + sgs/PDR100.zip.
        /// </summary>
        public string GetSmartGSContentsUrl(string deviceID, string pdr) => server + "sgs/" + pdr + ".zip";
        public string GetLatestFilePath() => Path.Combine(folder, "latest.xml");
        public string GetLatestFilePath(string deviceID) => Path.Combine(folder, "latest-" + deviceID + ".xml");
        public string GetSendDetailsFilePath() => Path.Combine(folder, "senddetails.xml");
        public string GetAppXMLFilePath(string appID) => Path.Combine(folder, appID + ".xml");
        public string GetAppXMLFilePath(string deviceID, string appID) => Path.Combine(folder, deviceID + "-" + appID + ".xml");
        public string GetAppModuleFilePath(string appID) => Path.Combine(folder, appID + ".zip");
        public string GetAppModuleFilePath(string deviceID, string appID) => Path.Combine(folder, deviceID + "-" + appID + ".zip");
        public string GetSmartGSFilePath() => Path.Combine(folder, "sgs.zip");

        /// <summary>
        /// These filters decide which apps a latest list yields: only JA entries count, DRV_ is
        /// required, OLD_ is dropped, and an OS entry must have Architecture 1 and OsVer 10.0.
        /// </summary>
        public bool IsTargetLangApp(string langID) => langID == "JA";
        public bool IsRequiredApp(string appID) => appID == "DRV_";
        public bool IsIgnoreApp(string appID) => appID == "OLD_";
        public bool IsSupportOS(List<ISupportedOSInfo> supportedOSInfos) => supportedOSInfos.Any(os => os.Architecture == "1" && os.OsVer == "10.0");

        public string GetApplicationProxyName() => "CoreTests";
        public string GetApplicationUserAgent() => "CoreTests/1.0";
        public void GetProxyDialogMessages(out string title, out string description) => title = description = "proxy";
        public IntPtr GetWindowHandle() => IntPtr.Zero;
    }
}
