/*
 * Runs app use cases from AppWorld's factory against an edited world file, or the XML check
 * handler directly, and checks the values they derive: SmartGS status times, the end redirect type
 * and URL, OS support and the model list's download path and user agent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel.CoreHandlers;
using Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexUseCases;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Xunit;

namespace AppModel.Tests
{
    /// <summary>
    /// The app model's own rules: SmartGS data for the screens, the web page chosen at the end, the
    /// OS check of downloads and the application's own download names.
    /// </summary>
    public class RuleTests : AppWorld
    {
        [Fact]
        public async Task SmartGSStatusShowsTheRemainingTimeRoundedUpToMinutes()
        {
            this.ChangeWorld("mac=\"02:00:00:00:02:01\"", "mac=\"02:00:00:00:02:11\"");
            // The printer's setup status becomes cleaning with 150 seconds of processing in total.
            this.ChangeWorld("<setup status=\"language\" supportParam=\"english,french,german\" />", "<setup status=\"cleaning\" processingTotal=\"150\" processingUnit=\"sec\" />");
            this.ChooseUsbPrinter();
            var initialSetup = this.UseCase<EvleBexInitialSetupUseCase>();

            // StartSmartGS keeps polling until StopPoling, so it runs on its own task while the
            // test waits up to 10 s for a first status.
            var session = Task.Run(() => initialSetup.StartSmartGS());
            Assert.True(SpinWait.SpinUntil(() => initialSetup.SmartGsStatusInfo.Count > 0, 10000));
            initialSetup.StopPoling();
            await session;

            var status = initialSetup.SmartGsStatusInfo.Single();
            Assert.Equal("cleaning", status.PrinterStatus);
            Assert.Equal(150, status.ProcessingTotalTime);
            // 150 s is 2.5 min, shown as 3 min.
            Assert.Equal(3, status.ProcessingMinuteString);
        }

        [Fact]
        public void PrinterEndingOnTheRegistrationPageOpensTheDashboard()
        {
            this.ChooseUsbPrinter();
            var addonPreparation = this.UseCase<EvleBexAddonPreparationUseCase>();
            // GOTOWEB_TYPE3 on the stored USB printer yields the dashboard redirect; the URL
            // carries LNG=EN from the /LANGID:1033 start in AppWorld.
            addonPreparation.SetEndTypeToTargetPrinter("GOTOWEB_TYPE3");

            var redirectType = addonPreparation.CreateRedirectType();
            var url = addonPreparation.CreateEndWebSiteURL(redirectType);

            Assert.Equal(WebManualRedirectType.WEB_DashBoard, redirectType);
            Assert.StartsWith("https://redirect.example/rd.cgi?FNC=DBOARD&CHA=MS_EXIT&RES=america&LNG=EN&DEV=XK100+series&OSV=W&ARA=US&SFV=", url);
            Assert.EndsWith("&CNM_SEP=0&OSV=W&DEV=XK100+series&CTV=1.0&LNG=EN", url);
        }

        [Fact]
        public void OsWhoseSupportStoppedIsRefusedUnlessTheRunningOsIsListed()
        {
            var architecture = Environment.Is64BitOperatingSystem ? "1" : "0";
            // The handler refuses a list holding only this entry; adding one whose OsVer is the
            // running major.minor makes the list pass.
            var stopped = new OsInfo { Architecture = architecture, OsVer = "1.0", SpVer = "0S" };
            var running = new OsInfo { Architecture = architecture, OsVer = Environment.OSVersion.Version.Major + "." + Environment.OSVersion.Version.Minor, SpVer = "0" };
            var handler = new EvleBexXMLCheckHandler();

            Assert.False(handler.IsSupportOS(new List<ISupportedOSInfo> { stopped }));
            Assert.True(handler.IsSupportOS(new List<ISupportedOSInfo> { stopped, running }));
        }

        [Fact]
        public void ModelListIsAskedForUnderTheModelsDownloadNameWithTheApplicationsUserAgent()
        {
            // The model text is edited, yet the requested path names xk_100%20series, the model's
            // download name rather than the edited text.
            this.ChangeWorld("model=\"XK100 series\"", "model=\"XK-100series\"");
            this.ChooseUsbPrinter();
            using (var proxy = new ProxyServer())
            {
                proxy.Files["/rmds/ij/ijs/cd/xk_100%20series/msu/win/0/cd_comp.xml"] = Encoding.UTF8.GetBytes("<LatestInfo><AppInfoList /></LatestInfo>");

                Assert.Equal(ViewProcessResult.Success, this.UseCase<EvleBexOnlineProcessUseCase>().ExecuteOnlyModelLatestDLAndParse());
                // ProxyServer records method, absolute URL and user agent, so this also checks
                // that the agent is MasterSetup.
                Assert.Contains("GET http://downloads.example/rmds/ij/ijs/cd/xk_100%20series/msu/win/0/cd_comp.xml MasterSetup", proxy.Requests);
            }
        }

        /// <summary>
        /// Plain holder for the three ISupportedOSInfo values the handler compares.
        /// </summary>
        private class OsInfo : ISupportedOSInfo
        {
            public string Architecture { get; set; }

            public string OsVer { get; set; }

            public string SpVer { get; set; }
        }
    }
}
