/*
 * Drives driver install, test printing and default printer choice through their services, each
 * given only the wrapper it uses. The driver test lays out a package folder with LIB and LIB64
 * library files and installs for a USB printer. It then reads the one installer record from the
 * shared IDrvInstaller storage and prints to the queue the install named. The other two tests use
 * queue names that are shown to exist, Office Laser and Home Photo, and also Nowhere, which
 * matches none.
 */
using System;
using System.IO;
using System.Linq;
using Selnevel.IJ.Setup.Core;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.Stubs;
using Xunit;

namespace Core.Tests
{
    public class PrinterSetupTests
    {
        public PrinterSetupTests() => CoreWorld.Use();

        [Fact]
        public void DriverSetupCreatesTheQueueOnThePrintersUsbPortAndRecordsTheRebootNeed()
        {
            string package = Path.Combine(CoreWorld.State, "driver");
            foreach (var library in new[] { "LIB", "LIB64" })
            {
                Directory.CreateDirectory(Path.Combine(package, library));
            }

            // The files are left empty; only their names and locations are set up here.
            File.WriteAllText(Path.Combine(package, "LIB", "cnwiimm.dll"), string.Empty);
            File.WriteAllText(Path.Combine(package, "LIB64", "cnwiimm6.dll"), string.Empty);
            var service = new DriverSetupService(new object[] { new CnwiimmWrapper() });
            var installer = service.CreateDrvInstallerInfo();
            installer.ExePath = package;
            var printer = PrinterFactory.CreateUsbPrinter("XK100 series", "AA0000001", "USB001");

            Assert.True(service.InstallDriver(installer, printer));
            Assert.True(service.AfterInstallDriver(installer, printer));
            // TerminateInstallDriver runs before PrinterFriendlyName and the storage are read, so
            // the assertions check the state left once the installer has ended.
            service.TerminateInstallDriver();

            Assert.Equal("XK100 series", service.PrinterFriendlyName);
            var result = StorageFactory.GetSharedInstance<IDrvInstaller>().ListAllAsReadOnly().Single();
            Assert.True(result.IsSuccess && result.IsNeedReboot);
            Assert.Equal("XK100 series", result.PrinterName);
            // A separate TestPrintService prints to the name the installer reported, which shows
            // that the new queue is visible outside the install service.
            Assert.True(new TestPrintService(new object[] { new CnwwapiWrapper() }).SendTestPrintData("XK100 series"));
        }

        [Fact]
        public void TestPrintSpoolsAPageForAKnownQueueOnly()
        {
            var service = new TestPrintService(new object[] { new CnwwapiWrapper() });

            Assert.True(service.SendTestPrintData("Office Laser"));
            Assert.False(service.SendTestPrintData("Nowhere"));

            // Single requires exactly one job file in the Office Laser spool folder, the one from
            // the successful call.
            var job = Directory.GetFiles(Path.Combine(CoreWorld.State, "spool", "Office Laser")).Single();
            Assert.Contains("Port: LPT1:", File.ReadAllText(job));
        }

        [Fact]
        public void DefaultPrinterChangesOnlyToAnExistingQueue()
        {
            var service = new DefaultPrinterService(new object[] { new CnwwapiWrapper() });
            Assert.True(service.IsLegacyDefaultPrinterMode());
            Assert.Equal("Office Laser", service.GetDefaultPrinter());

            // A name matching no queue leaves the default as it was, and the call does not throw.
            service.SetAsDefaultPrinter("Nowhere");
            Assert.Equal("Office Laser", service.GetDefaultPrinter());

            service.SetAsDefaultPrinter("Home Photo");
            Assert.Equal("Home Photo", service.GetDefaultPrinter());
        }
    }
}
