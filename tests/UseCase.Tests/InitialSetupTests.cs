/*
 * Checks that InitialSetupUseCase works on the printer placed in shared IPrinter storage rather
 * than one passed in. The capability and PDR it reads over the wrappers land on that same object,
 * as IsSupportAppSmartGS, IsSupportSubscription and Pdr show. Enabling auto ROM update then clears
 * the need to set it.
 */
using Selnevel.IJ.Setup.Core;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.UseCase.InitialSetup;
using Xunit;

namespace UseCase.Tests
{
    public class InitialSetupTests : World
    {
        private readonly InitialSetupUseCase useCase = new InitialSetupUseCase(new object[]
        {
            new SmartGSDLProcessService(Wrappers()), new SmartGSService(Wrappers()), new PrinterCommunicationService(Wrappers()),
            new GetDeviceStatusService(Wrappers()), new WebManualService(Wrappers()),
        });

        [Fact]
        public void DeviceStatusOfTheStoredPrinterIsReadOverIvec()
        {
            var printer = PrinterFactory.CreateUsbPrinter("XK100 series", "AA0000001", "USB001");
            // The printer is only added to shared storage, never passed to the use case, so the
            // use case must find it there.
            StorageFactory.GetSharedInstance<IPrinter>().Add(printer);

            Assert.True(this.useCase.GetDeviceServiceCapability());
            Assert.True(printer.IsSupportAppSmartGS);
            Assert.True(printer.IsSupportSubscription);
            Assert.Equal("PDR100", this.useCase.GetPDR());
            Assert.Equal("PDR100", printer.Pdr);
            Assert.True(this.useCase.IsNeedSubScriptionActivate());
            Assert.True(this.useCase.IsNeedSettingAutoRomUpdate());
            this.useCase.SetAutoRomUpdate(true);
            Assert.False(this.useCase.IsNeedSettingAutoRomUpdate());
            Assert.True(this.useCase.IsDoSmartGS());
        }
    }
}
