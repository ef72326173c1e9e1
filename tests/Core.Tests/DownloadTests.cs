/*
 * Runs the download services against a LocalHttpServer on loopback, using the DownloadPlaces
 * rules. The first test follows the whole online path in order: fetch latest.xml, pick apps, fetch
 * the app XML, read its module URL, then fetch and unzip the module. The second shows that
 * printer-specific sources are refused while no printer is stored. The third fetches, unzips and
 * parses SmartGS contents for one language.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Selnevel.IJ.Setup.Core;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.Stubs;
using Xunit;

namespace Core.Tests
{
    public class DownloadTests
    {
        /// <summary>
        /// An OS entry with Architecture 1 and OsVer 10.0, the one pair DownloadPlaces.IsSupportOS
        /// accepts.
        /// </summary>
        const string OS = "<AppCoverOS><SupportedOSInfo><Architecture>1</Architecture><OsVer>10.0</OsVer><SpVer>0</SpVer></SupportedOSInfo></AppCoverOS>";

        public DownloadTests() => CoreWorld.Use();

        /// <summary>
        /// Builds a zip in memory; each entry's writer is closed before the archive, and the
        /// archive before ToArray, so all data is flushed into the returned bytes.
        /// </summary>
        static byte[] Zip(params (string Name, string Text)[] entries)
        {
            using (var memory = new MemoryStream())
            {
                using (var zip = new ZipArchive(memory, ZipArchiveMode.Create))
                {
                    foreach (var entry in entries)
                    {
                        using (var writer = new StreamWriter(zip.CreateEntry(entry.Name).Open()))
                        {
                            writer.Write(entry.Text);
                        }
                    }
                }

                return memory.ToArray();
            }
        }

        [Fact]
        public void OnlineDownloadPicksTheAppsForThisSystemAndUnzipsTheModule()
        {
            // {0} is replaced with the server URL, so the app URLs point back at the local server.
            string latest = "<LatestInfo><AppInfoList>"
                + "<AppInfo><AppID>DRV_</AppID><AppCoverLang><AppInfoByLang><LangID>EN</LangID><AppUrl>{0}drv-en.xml</AppUrl>" + OS + "</AppInfoByLang>"
                + "<AppInfoByLang><LangID>JA</LangID><AppUrl>{0}drv-ja.xml</AppUrl>" + OS + "</AppInfoByLang></AppCoverLang></AppInfo>"
                + "<AppInfo><AppID>OLD_</AppID><AppCoverLang><AppInfoByLang><LangID>EN</LangID><AppUrl>{0}old.xml</AppUrl>" + OS + "</AppInfoByLang></AppCoverLang></AppInfo>"
                + "</AppInfoList></LatestInfo>";
            string application = "<ApplicationInfo><RecordInfo><TargetInfo><TargetModel>all</TargetModel></TargetInfo><CoverOSInfo><SupportedOSInfo><Architecture>1</Architecture><OsVer>10.0</OsVer></SupportedOSInfo></CoverOSInfo>"
                + "<DownloadInfo><ID>full</ID><URL>{0}drv.zip</URL></DownloadInfo></RecordInfo></ApplicationInfo>";
            var files = new Dictionary<string, byte[]>();
            using (var server = new LocalHttpServer(files))
            {
                // Files are added after the server starts because their contents need its URL,
                // which is chosen only at construction.
                files["/latest.xml"] = Encoding.UTF8.GetBytes(string.Format(latest, server.Url));
                files["/drv-ja.xml"] = Encoding.UTF8.GetBytes(string.Format(application, server.Url));
                files["/drv.zip"] = Zip(("Driver/setup.exe", "driver"));
                var places = new DownloadPlaces(server.Url, Path.Combine(CoreWorld.State, "dl"));
                PropertyChangedEventHandler useCaseEvents = null;
                var latestService = new LatestProcessService(new object[] { new CnwhdlWrapper(), new CnwwapiWrapper() });
                // The same DownloadPlaces object serves as all three handlers that Initialize
                // takes.
                latestService.Initialize(places, places, places, ref useCaseEvents);
                IProxyInfo proxy = new ProxyInfo();
                latestService.GetProxyInfoFromOS(ref proxy);

                Assert.True(latestService.CreateLatestDLFolder());
                Assert.True(latestService.GetSrcDstForLatestXML(LatestType.Core, out string src, out string dst));
                Assert.Equal(DownloadResult.Success, latestService.ExecuteObtainFile(src, dst, proxy));
                Assert.True(latestService.LatestXMLParse(dst, out var latestInfo));
                // DRV_ has EN and JA entries but IsTargetLangApp accepts only JA, and OLD_ is
                // ignored, so exactly one app remains, carrying the JA XML URL.
                var app = Assert.Single(latestService.CreateAppDownloadInfo(latestInfo));
                Assert.Equal(server.Url + "drv-ja.xml", app.AppXMLURL);

                var appService = new ApplicationDLProcessService(new object[] { new CnwhdlWrapper() });
                appService.Initialize(places, places, places, ref useCaseEvents);
                Assert.True(appService.CreateAppXMLDLFolder());
                // LatestType.Generic is used here, unlike the Model and Common types that the next
                // test shows are refused without a stored printer.
                Assert.True(appService.GetSrcDstForAppXML(app, LatestType.Generic, out src, out dst));
                Assert.True(appService.ExecuteObtainFile(src, dst, proxy));
                string module = appService.ApplicationXMLParse(dst);
                Assert.Equal(server.Url + "drv.zip", module);
                Assert.True(appService.ExecuteObtainFile(module, places.GetAppModuleFilePath(app.AppID), proxy));
                // Only the two files this service fetched count, drv-ja.xml and drv.zip;
                // latest.xml went through the other service.
                Assert.Equal((ulong)files["/drv.zip"].Length + (ulong)files["/drv-ja.xml"].Length, appService.AlreadyDownloadSize);
                string folder = appService.ExecuteApplicationUnZip(places.GetAppModuleFilePath(app.AppID));
                // The test expects the zip entry Driver/setup.exe to appear as setup.exe directly
                // in the returned folder.
                Assert.Equal("driver", File.ReadAllText(Path.Combine(folder, "setup.exe")));
            }
        }

        [Fact]
        public void PrinterSpecificDownloadPlacesAreRefusedWhileNoPrinterIsStored()
        {
            // Clearing the shared storage makes sure no printer from an earlier test is stored.
            StorageFactory.Cleanup();
            var places = new DownloadPlaces("http://127.0.0.1/", Path.Combine(CoreWorld.State, "dl"));
            PropertyChangedEventHandler useCaseEvents = null;
            var latestService = new LatestProcessService(new object[] { new CnwhdlWrapper(), new CnwwapiWrapper() });
            latestService.Initialize(places, places, places, ref useCaseEvents);
            var appService = new ApplicationDLProcessService(new object[] { new CnwhdlWrapper() });
            appService.Initialize(places, places, places, ref useCaseEvents);
            // These URLs point at nothing served; the assertions only need the source and
            // destination lookups to fail.
            var app = new AppDownloadInfo { AppID = "DRV_", AppXMLURL = "http://127.0.0.1/drv.xml", AppModuleURL = "http://127.0.0.1/drv.zip" };

            Assert.False(latestService.GetSrcDstForLatestXML(LatestType.Model, out _, out _));
            Assert.False(appService.GetSrcDstForAppXML(app, LatestType.Model, out _, out _));
            Assert.False(appService.GetSrcDstForAppModule(app, LatestType.Common, out _, out _));
        }

        [Fact]
        public void SmartGsContentsAreDownloadedUnzippedAndParsedForTheLanguage()
        {
            string contents = "<SmartGSContents><InkColorList><InkColor name=\"BK\" showName=\"Black\" image=\"img/bk.png\"/></InkColorList>"
                + "<StatusDetail><Status name=\"language\"><Scene title=\"Language\" listView=\"true\"><List><Item title=\"English\" param=\"english\"/></List>"
                + "<Button title=\"Next\" type=\"Next\" position=\"PositiveButton\"/></Scene></Status></StatusDetail></SmartGSContents>";
            // The zip keeps the contents under SGS/EN, matching the language passed to
            // SmartGSXMLParse below.
            var files = new Dictionary<string, byte[]> { ["/sgs/PDR100.zip"] = Zip(("SGS/EN/Contents.xml", contents)) };
            using (var server = new LocalHttpServer(files))
            {
                var places = new DownloadPlaces(server.Url, Path.Combine(CoreWorld.State, "sgs"));
                var service = new SmartGSDLProcessService(new object[] { new CnwhdlWrapper() });
                service.Initialize(places, places);

                Assert.True(service.CreatSmartGSDLFolder());
                // With the places above, the source is server + sgs/PDR100.zip, which matches the
                // single file served.
                Assert.True(service.GetSrcDstForSmartGS(out string src, out string dst, "XK100 series", "PDR100"));
                Assert.True(service.ExecuteObtainFile(src, dst, new ProxyInfo()));
                string folder = service.ExecuteSmartGSUnZip(dst);
                var info = service.SmartGSXMLParse(folder, "EN");

                // The language status has a single scene, taken as its default, with one English
                // list item.
                var scene = Assert.Single(info.StatusDetail).DefaultScene;
                Assert.Equal("english", Assert.Single(scene.ListDataList).Param);
                // Image paths in the contents are relative and come back joined to the unzip
                // folder.
                Assert.Equal(Path.Combine(folder, "img/bk.png"), info.InkColorList.Single().ImagePath);
                // PDR999 is not served, so the 404 makes the download report false.
                Assert.False(service.ExecuteObtainFile(server.Url + "sgs/PDR999.zip", dst, new ProxyInfo()));
            }
        }
    }
}
