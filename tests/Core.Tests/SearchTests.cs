/*
 * Covers printer discovery over USB and SNMP, and the cableless setup flow. Found printers and
 * networks reach the tests only through the callback delegates, which fill local lists that the
 * asserts read. The cableless tests keep one call order. SearchClsAndAps gathers adapters,
 * networks and the printer, and InitializeCls binds an adapter, a home network and that printer.
 * ConnectClsPrinter opens the direct link, DesignatedAPSearch asks the printer to look for one
 * network, SendInfraInfoToPrinter hands it over, and DisconnectClsAndReconnectAp drops the link.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.Net.Cnwidss;
using Selnevel.IJ.Setup.Stubs;
using Xunit;

namespace Core.Tests
{
    public class SearchTests
    {
        public SearchTests() => CoreWorld.Use();

        [Fact]
        public void UsbSearchReportsOnlyPrintersWhoseDeviceIdOffersTheSetupCommandSet()
        {
            var found = new List<IPrinter>();
            var service = new UsbSearchService(new object[] { new CnwiiusWrapper(), new Cnmpu3Wrapper(), new CnwwapiWrapper() }) { SearchCallBackAction = found.Add };

            Assert.True(service.SearchUsbPrinters());

            // Assert.Single means exactly one USB printer passed the command-set filter; its
            // DeviceID holds the model name, XK100 series.
            var printer = Assert.IsAssignableFrom<IUsbPrinter>(Assert.Single(found));
            Assert.Equal(new[] { "XK100 series", "AA0000001", "USB001" }, new[] { printer.DeviceID, printer.SerialNumber, printer.PortName });
        }

        [Fact]
        public void SnmpLanSearchKeepsWifiPrintersAndFindsAPrinterByItsAddress()
        {
            var found = new List<IPrinter>();
            // The list is locked so that callbacks from the asynchronous search cannot corrupt it
            // if they arrive at the same time.
            var service = new SnmpLanSearchService(new object[] { new CnwidsdWrapper() }) { SearchCallBackAction = p => { lock (found) found.Add(p); } };

            // Result blocks until the asynchronous search finishes, so found is complete before it
            // is checked.
            Assert.True(service.SearchWifiInfraPrintersAsync().Result);

            Assert.Equal("XK200 series", Assert.IsAssignableFrom<IWifiInfraPrinter>(Assert.Single(found)).DeviceID);
            var wired = Assert.IsAssignableFrom<IWiredInfraPrinter>(service.SearchInfraPrinterByIp(IPAddress.Parse("127.0.0.23")));
            Assert.Equal("02:00:00:00:02:03", wired.MacAddress);
        }

        [Fact]
        public void ATargetPrinterThatAnswersAtOnceBeforeAnotherIsFoundByTheWaitingSearch()
        {
            // Answers come with no wait, the target first and then a second wired printer.
            var world = XElement.Load(Environment.GetEnvironmentVariable("SELNEVEL_STUB_WORLD"));
            world.Element("pc").SetAttributeValue("snmpWaitMs", 0);
            world.Add(new XElement("printer", new XAttribute("model", "XK500 series"), new XAttribute("serial", "AA0000005"), new XAttribute("mac", "02:00:00:00:02:05"), new XAttribute("link", "wired"), new XAttribute("ip", "127.0.0.25")));
            // The changed world is saved as a copy under CoreWorld.State, and the environment
            // variable is pointed at that copy, so the shared world file is left untouched.
            var path = Path.Combine(CoreWorld.State, "world.xml");
            world.Save(path);
            Environment.SetEnvironmentVariable("SELNEVEL_STUB_WORLD", path);
            var service = new SnmpLanSearchService(new object[] { new CnwidsdWrapper() });
            // The target is found by address before the search and passed by ref, so the search is
            // checked against this exact printer.
            var target = service.SearchInfraPrinterByIp(IPAddress.Parse("127.0.0.23"));

            Assert.True(service.SearchTargetWiredLanPrinter(ref target, null));
            // The target's model is still XK300 series, so the XK500 answer that came after it did
            // not replace it.
            Assert.Equal("XK300 series", target.DeviceID);
        }

        [Fact]
        public void CablelessSetupHandsTheHomeNetworkToThePrinterWhichThenJoinsTheLan()
        {
            var nics = new List<INic>();
            var aps = new List<IAccessPoint>();
            var clsPrinters = new List<IPrinter>();
            var apsSeenByPrinter = new List<IAccessPoint>();
            // SearchApByPrinterCallBackAction collects networks as the printer reports them, kept
            // apart from the PC's own list in aps.
            var service = new CablelessSetupService(new object[] { new CnwidifWrapper(), new CnwidssWrapper(), new CnwwapiWrapper() })
            {
                GetNicInfoCallBackAction = nics.Add,
                SearchApCallBackAction = aps.Add,
                SearchClsCallBackAction = clsPrinters.Add,
                SearchApByPrinterCallBackAction = apsSeenByPrinter.Add,
            };

            Assert.True(service.SearchClsAndAps());
            var cls = Assert.IsAssignableFrom<IClsPrinter>(Assert.Single(clsPrinters));
            // HomeNet is the network the PC is joined to and holds a saved profile; both facts are
            // asserted next.
            var home = aps.Single(a => a.Ssid == "HomeNet");
            Assert.True(home.IsConnected);
            Assert.NotNull(home.Profile);

            Assert.True(service.InitializeCls(nics.Single(n => n.NicType == NicType.Wifi), home, cls));
            Assert.True(service.ConnectClsPrinter());
            Assert.Equal("127.0.0.41", cls.IPv4AddressStr);
            Assert.True(service.ClsConnectionCheck());
            Assert.Equal(SupportFrequencyBand._24GHz, service.FrequencyOfPrinter);
            Assert.Equal(CLSApSearchResult.NotSupportFrequency, service.DesignatedAPSearch(aps.Single(a => a.Ssid == "HomeNet-5G")));
            Assert.Equal(CLSApSearchResult.Success, service.DesignatedAPSearch(home));
            // Single after both searches shows that the rejected HomeNet-5G search added nothing
            // to apsSeenByPrinter, because the printer supports only 2.4 GHz.
            var seen = Assert.Single(apsSeenByPrinter);
            Assert.Equal(ApPassAuthentication.WpaWpa2mixPsk, seen.Authentication);

            // The PC's view of HomeNet and the printer's view are passed together; the printer's
            // view carries the authentication type, mixed WPA/WPA2 PSK here.
            Assert.Equal(CLSProcessResult.SendApInfoSuccess, service.SendInfraInfoToPrinter(home, seen));
            Assert.Equal(CLSDisconnectResult.ReconnectApSuccess, service.DisconnectClsAndReconnectAp());
            Assert.False(service.ClsConnectionCheck());

            var joined = new SnmpLanSearchService(new object[] { new CnwidsdWrapper() }).SearchInfraPrinterByIp(IPAddress.Parse("127.0.0.24"));
            // The MAC the printer had in cableless mode must match that of the Wi-Fi printer now
            // found on the LAN.
            Assert.True(service.CheckClsModeMacAddressMatch(Assert.IsAssignableFrom<IWifiInfraPrinter>(joined)));
        }

        [Fact]
        public void ConnectingToTheHomeNetworkWithAWrongPasswordFailsButReturnsToThePrinter()
        {
            var nics = new List<INic>();
            var clsPrinters = new List<IPrinter>();
            var aps = new List<IAccessPoint>();
            var service = new CablelessSetupService(new object[] { new CnwidifWrapper(), new CnwidssWrapper(), new CnwwapiWrapper() })
            {
                GetNicInfoCallBackAction = nics.Add,
                SearchApCallBackAction = aps.Add,
                SearchClsCallBackAction = clsPrinters.Add,
            };
            service.SearchClsAndAps();
            service.InitializeCls(nics.Single(n => n.NicType == NicType.Wifi), aps.Single(a => a.Ssid == "HomeNet"), (IClsPrinter)clsPrinters.Single());
            service.ConnectClsPrinter();

            Assert.False(service.ConnectApForPasswordCheck(aps.Single(a => a.Ssid == "HomeNet"), "wrongpass1"));
            // The failed password attempt leaves the printer link in place, so the correct
            // password can be tried next without reconnecting.
            Assert.True(service.ClsConnectionCheck());
            Assert.True(service.ConnectApForPasswordCheck(aps.Single(a => a.Ssid == "HomeNet"), "homepass123"));
        }

        [Fact]
        public void ASecuredNetworkWithoutAPasswordIsNotSentToThePrinterButAnOpenNetworkIs()
        {
            var nics = new List<INic>();
            var aps = new List<IAccessPoint>();
            var clsPrinters = new List<IPrinter>();
            var apsSeenByPrinter = new List<IAccessPoint>();
            var service = new CablelessSetupService(new object[] { new CnwidifWrapper(), new CnwidssWrapper(), new CnwwapiWrapper() })
            {
                GetNicInfoCallBackAction = nics.Add,
                SearchApCallBackAction = aps.Add,
                SearchClsCallBackAction = clsPrinters.Add,
                SearchApByPrinterCallBackAction = apsSeenByPrinter.Add,
            };
            service.SearchClsAndAps();
            service.InitializeCls(nics.Single(n => n.NicType == NicType.Wifi), aps.Single(a => a.Ssid == "HomeNet"), (IClsPrinter)clsPrinters.Single());
            Assert.True(service.ConnectClsPrinter() && service.ClsConnectionCheck());
            // Local helper: asks the printer to search one network, asserting success, then sends
            // that network with the latest entry the printer reported for it.
            CLSProcessResult Send(string ssid)
            {
                var ap = aps.Single(a => a.Ssid == ssid);
                Assert.Equal(CLSApSearchResult.Success, service.DesignatedAPSearch(ap));
                // Last() is the entry that the DesignatedAPSearch just above added, so each send
                // pairs the PC's and the printer's view of the same network.
                return service.SendInfraInfoToPrinter(ap, apsSeenByPrinter.Last());
            }

            Assert.Equal(CLSProcessResult.SendApInfoSuccess, Send("HomeNet"));
            // Neighbor (WPA2) has no saved profile and no password was entered: the key the
            // printer still holds for HomeNet must not go out with it.
            Assert.Equal(CLSProcessResult.CommunicationFailed, Send("Neighbor"));
            // Cafe needs no password, so it is sent even though no key was entered for it.
            Assert.Equal(CLSProcessResult.SendApInfoSuccess, Send("Cafe"));
        }

        [Fact]
        public void WithNoNetworkBeforeSetupADisconnectReportsWhetherThePrinterLinkWasDropped()
        {
            var nics = new List<INic>();
            var clsPrinters = new List<IPrinter>();
            var service = new CablelessSetupService(new object[] { new CnwidifWrapper(), new CnwidssWrapper(), new CnwwapiWrapper() })
            {
                GetNicInfoCallBackAction = nics.Add,
                SearchApCallBackAction = _ => { },
                SearchClsCallBackAction = clsPrinters.Add,
            };
            service.SearchClsAndAps();
            // The home network is null because the PC had no network before setup, so the
            // disconnect has nothing to rejoin.
            service.InitializeCls(nics.Single(n => n.NicType == NicType.Wifi), null, (IClsPrinter)clsPrinters.Single());
            Assert.True(service.ConnectClsPrinter());

            Assert.Equal(CLSDisconnectResult.DisconnectionSuccess, service.DisconnectClsAndReconnectAp());
            // A second disconnect finds no printer link left to drop and reports failure.
            Assert.Equal(CLSDisconnectResult.DiconnectionFailed, service.DisconnectClsAndReconnectAp());
        }

        [Fact]
        public void NicStateComesFromTheWirelessAndWiredAdapters()
        {
            // Only GetNicInfoCallBackAction is set, because GetAllNics is the only call made.
            var service = new CablelessSetupService(new object[] { new CnwidifWrapper(), new CnwidssWrapper(), new CnwwapiWrapper() }) { GetNicInfoCallBackAction = _ => { } };

            var nics = service.GetAllNics().ToList();

            var wifi = nics.Single(n => n.NicType == NicType.Wifi);
            Assert.True(wifi.IsConnectedWlan);
            Assert.Equal("HomeNet", wifi.ConnectSsid);
            var wired = nics.Single(n => n.NicType == NicType.Wired);
            // The wired adapter is connected while IsConnectedWlan stays false, so the two flags
            // tell any link apart from a Wi-Fi link.
            Assert.True(wired.IsConnected && !wired.IsConnectedWlan);
        }
    }
}
