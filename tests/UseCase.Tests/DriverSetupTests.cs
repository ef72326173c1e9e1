/*
 * Drives DriverSetupUseCase from driver install through default printer and test print, and checks
 * the connection test for network printers. The install test lays out a package under the World
 * folder holding only the library that matches the process bitness. It then follows the queue name
 * returned by GetInstalledPrinterIcon through every later step, ending with one spool file under
 * state/spool.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.UseCase.DriverSetup;
using Xunit;

namespace UseCase.Tests
{
    public class DriverSetupTests : World
    {
        private readonly DriverSetupUseCase useCase = new DriverSetupUseCase(new object[]
        {
            new DriverSetupService(Wrappers()), new DefaultPrinterService(Wrappers()), new TestPrintService(Wrappers()),
            new AppInfoRegisterService(Wrappers()), new SnmpLanSearchService(Wrappers()),
        });

        [Fact]
        public void UsbDriverInstallCreatesTheQueueThatBecomesDefaultAndPrints()
        {
            var package = Path.Combine(this.Folder, "DrvSetup");
            // For example, a 64-bit process gives DrvSetup/LIB64/cnwiimm6.dll, and a 32-bit one
            // gives DrvSetup/LIB/cnwiimm.dll.
            var library = Path.Combine(package, Environment.Is64BitProcess ? "LIB64" : "LIB", Environment.Is64BitProcess ? "cnwiimm6.dll" : "cnwiimm.dll");
            Directory.CreateDirectory(Path.GetDirectoryName(library));
            File.WriteAllText(library, string.Empty);
            var printer = PrinterFactory.CreateUsbPrinter("XK100 series", "AA0000001", "USB001");
            var installer = this.useCase.CreateDrvInstallerInfo();
            installer.AppID = "DRV_";
            installer.ExePath = package;
            installer.LangID = 1033;

            Assert.True(this.useCase.InstallDriver(installer, printer));
            Assert.True(this.useCase.AfterInstallDriver(installer, printer));
            // The queue name is read before TerminateInstaller and then used for the default
            // setting and the test print.
            var queue = this.useCase.GetInstalledPrinterIcon();
            this.useCase.TerminateInstaller();

            Assert.Equal("XK100 series", queue);
            Assert.True(this.useCase.IsAvailableDefaultPrinterSetting());
            this.useCase.SetPrinterIconAsDefault(queue);
            Assert.Equal(queue, this.useCase.GetPrinterIconAsDefault());
            this.useCase.SendTestPrint(queue);
            // A single file in the queue's spool folder shows that the test print reached that
            // queue.
            Assert.Single(Directory.GetFiles(Path.Combine(this.Folder, "state", "spool", queue)));
        }

        [Fact]
        public void NetworkPrinterConnectionIsCheckedAtItsAddress()
        {
            var printer = (Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters.IInfraPrinter)new SnmpLanSearchService(Wrappers()).SearchInfraPrinterByIp(IPAddress.Parse("127.0.0.22"));
            var otherPrinter = new Selnevel.IJ.Setup.Core.CoreObjects.Printers.WifiInfraPrinter("XK200 series", "AA0000009", "127.0.0.23", "02:00:00:00:02:09");

            Assert.True(this.useCase.CheckInfraPrinterConnection(printer));
            Assert.False(this.useCase.CheckInfraPrinterConnection(otherPrinter));
        }
    }
}
