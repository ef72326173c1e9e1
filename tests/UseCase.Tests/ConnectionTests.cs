/*
 * Runs ConnectionUseCase over four services built on the World base class's wrappers. It checks
 * that one combined search finds a printer of each kind, and that the cableless flow ends with the
 * printer found on the home network. xUnit creates a new instance per test, so each test gets a
 * fresh use case. Each test except the cancelled one starts with SearchAllPrintersAndAps and takes
 * its printer from DetectedAllPrinters.
 */
using System.Linq;
using System.Threading;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.UseCase.Connection;
using Xunit;

namespace UseCase.Tests
{
    public class ConnectionTests : World
    {
        private readonly ConnectionUseCase useCase = new ConnectionUseCase(new object[]
        {
            new CablelessSetupService(Wrappers()), new SnmpLanSearchService(Wrappers()), new UsbSearchService(Wrappers()), new WebManualService(Wrappers()),
        });

        [Fact]
        public void SearchAllFindsUsbNetworkAndCableLessPrinters()
        {
            // The token source is never cancelled, so the combined search runs to its end.
            var result = this.useCase.SearchAllPrintersAndAps(new CancellationTokenSource());

            Assert.Equal(SearchResult.detected, result);
            Assert.Equal("XK100 series", this.useCase.DetectedAllPrinters.OfType<IUsbPrinter>().Single().DeviceID);
            Assert.Equal("127.0.0.22", this.useCase.DetectedAllPrinters.OfType<IWifiInfraPrinter>().Single().IPAddressStr);
            Assert.Single(this.useCase.DetectedAllPrinters.OfType<IWiredInfraPrinter>());
            Assert.Equal("XK400 series", this.useCase.DetectedAllPrinters.OfType<IClsPrinter>().Single().DeviceID);
            // An empty InCompleteSearchProcessName means no search stopped early; the cancelled
            // test shows it holding network.
            Assert.Empty(this.useCase.InCompleteSearchProcessName);
        }

        [Fact]
        public void CableLessSetupPutsThePrinterOnTheHomeNetwork()
        {
            this.useCase.SearchAllPrintersAndAps(new CancellationTokenSource());
            IPrinter clsPrinter = this.useCase.DetectedAllPrinters.OfType<IClsPrinter>().Single();
            // The Wi-Fi adapter and the PC's current network come back through out parameters and
            // feed ConnectAndApSearchByPrinter.
            Assert.Equal(CLSInductionResult.SUCCESS, this.useCase.CheckExecutableAutoCLS(out INic nic, out IAccessPoint homeAp));
            Assert.Equal("HomeNet", homeAp.Ssid);

            Assert.Equal(CLSProcessResult.Success, this.useCase.ConnectAndApSearchByPrinter(nic, homeAp, (IClsPrinter)clsPrinter));
            Assert.True(this.useCase.HasDetectedTargetApByPrinter);
            Assert.Equal(CLSProcessResult.Success, this.useCase.SendApInfoToPrinter(homeAp));
            Assert.Equal(CLSDisconnectResult.Success, this.useCase.DisconnectClsAndReconnectAp());

            // clsPrinter is replaced through ref: before the call it is the cableless printer,
            // afterwards an infrastructure printer at 127.0.0.24.
            Assert.True(this.useCase.SearchTargetWifiLanPrinterAfterCLS(ref clsPrinter));
            Assert.Equal("127.0.0.24", ((IInfraPrinter)clsPrinter).IPAddressStr);
        }

        [Fact]
        public void NetworkFromThePrintersListPassesTheAutomaticPasswordCheckWithTheSavedKey()
        {
            this.useCase.SearchAllPrintersAndAps(new CancellationTokenSource());
            var clsPrinter = this.useCase.DetectedAllPrinters.OfType<IClsPrinter>().Single();
            this.useCase.CheckExecutableAutoCLS(out INic nic, out IAccessPoint homeAp);
            Assert.Equal(CLSProcessResult.Success, this.useCase.ConnectAndApSearchByPrinter(nic, homeAp, clsPrinter));

            // The network is taken from ApsDetectedByPrinter, the printer's list, and the check
            // passes with no password typed; the key used comes back through the out parameter.
            Assert.True(this.useCase.ConnectApForAutoPasswordCheck(this.useCase.ApsDetectedByPrinter.Single(ap => ap.Ssid == "HomeNet"), out string password));
        }

        [Fact]
        public void SearchCancelledBeforeAnyAnswerIsCancelled()
        {
            var cancelToken = new CancellationTokenSource();
            // Cancelled before the call, so the search returns cancelled and names the network
            // search as incomplete.
            cancelToken.Cancel();

            Assert.Equal(SearchResult.cancelled, this.useCase.SearchWiredLanPrinters(cancelToken));
            Assert.Equal("network", this.useCase.InCompleteSearchProcessName);
        }
    }
}
