/*
 * Exercises the services that record the installed printer in the registry and in files, manage
 * firewall rules and shortcuts, and start external programs. Each test gets a fresh world and
 * state folder from CoreWorld. Programs are started as world/record.sh, and a test reads back what
 * the program was called with from record.log in the state folder. Registry values are read from
 * the 64-bit view of the machine hive.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Microsoft.Win32;
using Selnevel.IJ.Setup.Core;
using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.Net.Cnwidss;
using Selnevel.IJ.Setup.Stubs;
using Xunit;

namespace Core.Tests
{
    public class AppInfoTests
    {
        /// <summary>
        /// The program that every launching test hands to the services; the expected record.log
        /// text shows one argument per line.
        /// </summary>
        static readonly string Program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "world", "record.sh");

        public AppInfoTests() => CoreWorld.Use();

        /// <summary>
        /// Polls for up to five seconds because the program runs in another process; null means
        /// record.log never appeared.
        /// </summary>
        static string RecordedArguments => CoreWorld.WaitFor(() => File.Exists(Path.Combine(CoreWorld.State, "record.log")))
            ? File.ReadAllText(Path.Combine(CoreWorld.State, "record.log"))
            : null;

        /// <summary>
        /// Opens the 64-bit view explicitly, so on a 64-bit system the Wow6432Node segment must be
        /// spelled out to reach the keys the tests expect; a missing key gives null, and the
        /// caller's GetValue then throws.
        /// </summary>
        static RegistryKey AppKey(string subKey) => RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64)
            .OpenSubKey((Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node" : "SOFTWARE") + @"\Selnevel\IJ\MasterSetup\" + subKey);

        [Fact]
        public void RegistryAndConnectInfoAreWrittenForTheInstalledPrinter()
        {
            var service = new AppInfoRegisterService(new object[] { new CnwwapiWrapper(), new CnwidssWrapper() });
            var printer = new SnmpLanSearchService(new object[] { new CnwidsdWrapper() }).SearchInfraPrinterByIp(IPAddress.Parse("127.0.0.22"));

            service.SetRegistryInstalledSerealDevice("MFP", printer.DeviceID, null, "MS_INTERFACE", RegistryEntryType.REGENTRY_SZ, "WIRELESS");
            // The start time comes back as a file-time string and is stored as a QWORD; the check
            // below converts it with FromFileTimeUtc and requires it to be under a minute old.
            Assert.True(service.GetSetupStartTimeForApps(out string fileTime));
            service.SetRegistryLatestDevice("MS_INSTDATE", RegistryEntryType.REGENTRY_QWORD, fileTime);
            service.CreateConnectInfo(printer);

            Assert.Equal("WIRELESS", AppKey(@"InstalledDevice\MFP\XK200 series\UNKNOWN_SERIALNUMBER").GetValue("MS_INTERFACE"));
            var installDate = DateTime.FromFileTimeUtc((long)AppKey("LatestDevice").GetValue("MS_INSTDATE"));
            Assert.InRange(DateTime.UtcNow - installDate, TimeSpan.Zero, TimeSpan.FromMinutes(1));
            // connectinfo.txt holds one tab-separated line for the printer, starting with its IP
            // and MAC and ending with its model name and a newline.
            Assert.Equal("127.0.0.22\t02:00:00:00:02:02\tAA0000002\tXK200 series\n", File.ReadAllText(Path.Combine(CoreWorld.State, "connectinfo.txt")));
        }

        [Fact]
        public void FirewallRuleIsAddedAndRemovedOnce()
        {
            var service = new AppInfoRegisterService(new object[] { new CnwwapiWrapper() });

            Assert.True(service.RegistFirewallUnblock(@"C:\Program Files\EvleBex\EvleBex.exe", "EvleBex"));
            Assert.True(service.UnregistFirewallUnblock(@"C:\Program Files\EvleBex\EvleBex.exe", "EvleBex"));
            // A second removal fails because the rule added above is already gone.
            Assert.False(service.UnregistFirewallUnblock(@"C:\Program Files\EvleBex\EvleBex.exe", "EvleBex"));
        }

        [Fact]
        public void ShortcutsAreWrittenWhereAskedOrInTheShortcutFolder()
        {
            var service = new AppInfoRegisterService(new object[] { new CnwwapiWrapper() });
            string desktop = Path.Combine(CoreWorld.State, "Desktop", "Manual.url");

            service.CreateInternetShortcut(desktop, "http://127.0.0.1/manual");
            // Given only a file name, the shortcut goes into world/shortcuts under the test
            // binaries rather than into the per-test state folder, so the test deletes it
            // afterwards.
            service.CreateShortcut("EvleBex.lnk", "/opt/evlebex/EvleBex.exe", false);

            Assert.Contains("URL=http://127.0.0.1/manual", File.ReadAllText(desktop));
            string shortcuts = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "world", "shortcuts", "EvleBex.lnk");
            Assert.Contains("/opt/evlebex/EvleBex.exe", File.ReadAllText(shortcuts));
            File.Delete(shortcuts);
        }

        [Fact]
        public void InstallEirRunsTheInstallerSilentlyWithItsRegistryKey()
        {
            var service = new AppInstallService(new object[] { new CnwwapiWrapper() });
            var installer = service.CreateAppInstallerInfo();
            installer.AppID = "EIR_";
            installer.ExePath = Program;
            installer.DeviceID = "XK100 series";

            Assert.True(service.InstallEIR(installer));

            // The installer receives the AppInstall registry key path, without the Wow6432Node
            // segment, followed by -SILENT_C.
            Assert.Equal(@"SOFTWARE\Selnevel\IJ\MasterSetup\AppInstall\EIR_" + "\n-SILENT_C\n", RecordedArguments);
            Assert.Equal("XK100 series", AppKey(@"AppInstall\EIR_").GetValue("DeviceID"));
            var result = StorageFactory.GetSharedInstance<IInstaller>().ListAllAsReadOnly().Single(i => i.AppID == "EIR_");
            Assert.False(result.IsSuccess); // the installer did not report success in its key
        }

        [Fact]
        public void ExecuteEirWaitsForTheProgramAndRecordsTheRun()
        {
            var service = new AppExecuteService(new object[] { new CnwwapiWrapper(), new SetupHelperWrapper() });
            var info = service.CreateEIRAppExecuteInfo();
            info.AppID = "EIR_";
            info.ExePath = Program;
            info.DeviceID = "XK100 series";
            info.PrinterName = "XK100 series";
            info.LangID_ISO = "en";
            info.RegKeyName = "Key";
            info.ExecuteTimeout = 10000;

            Assert.True(service.ExecuteEIR_SilentMode(info));

            // The first argument is EisFirstExeParam from CoreWorld's constants; -REG2, device ID,
            // printer name, language and registry key name follow in that order.
            Assert.Equal("-EvleBex\n-REG2\nXK100 series\nXK100 series\nen\nKey\n", RecordedArguments);
            Assert.True(StorageFactory.GetSharedInstance<IAppExecuteInfo>().ListAllAsReadOnly().Single(i => i.AppID == "EIR_").IsSuccess);
            Assert.True(service.LaunchSetupHelper());
            service.CloseSetupHelper();
        }

        [Fact]
        public void WebManualOpensTheUrlInTheDefaultBrowser()
        {
            new WebManualService(new object[] { new CnwwapiWrapper() }).OpenWebManualViaBrowser("http://127.0.0.1/manual?q=\"x\"");

            // The double quotes reach the browser percent-encoded as %22.
            Assert.Equal("http://127.0.0.1/manual?q=%22x%22\n", RecordedArguments);
        }
    }
}
