/*
 * Exercises the printer communication and SmartGS services against a USB printer from
 * PrinterFactory, with each service given its own set of the three wrappers that Ivec returns. The
 * first test reads the PDR and the capability tags, then shows that turning auto ROM update on
 * clears the need to set it. The second test writes a two-status Contents.xml into CoreWorld.State
 * and parses it into the SmartGS service. It then runs StartSmartGS on a worker task, answers the
 * first scene with ButtonClick, and records each scene name the service raises through
 * PropertyChanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.Stubs;
using Xunit;

namespace Core.Tests
{
    public class PrinterCommunicationTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so CoreWorld.Use runs before each one.
        /// </summary>
        public PrinterCommunicationTests() => CoreWorld.Use();

        /// <summary>
        /// Builds new wrapper objects on every call, so two services in one test never hold the
        /// same wrapper instance.
        /// </summary>
        static object[] Ivec() => new object[] { new Cnmpu2Wrapper(), new Cnmpu3Wrapper(), new CnclxmlWrapper() };

        [Fact]
        public void DeviceStatusIsReadAndTheAutoRomUpdateSetOverIvec()
        {
            var service = new PrinterCommunicationService(Ivec()) { TargetPrinter = PrinterFactory.CreateUsbPrinter("XK100 series", "AA0000001", "USB001") };

            Assert.Equal("PDR100", service.GetPDR());
            Assert.True(service.IsNeedSubScriptionActivate());
            Assert.True(service.GetDeviceServiceCapability(out var capability));
            Assert.True(capability[CoreConstants.IvecTagAutoPrinterRomUpdate] && !capability[CoreConstants.IvecTagSubscriptionState]);
            Assert.True(service.IsNeedSettingAutoRomUpdate());
            Assert.True(service.SetConfigurationAutoRomUpdate(true));
            // The same service object answers both calls, so the false result reflects the setting
            // that SetConfigurationAutoRomUpdate(true) has just changed.
            Assert.False(service.IsNeedSettingAutoRomUpdate());
        }

        [Fact]
        public void SmartGsSessionFollowsThePrinterThroughItsSetupSteps()
        {
            string contents = Path.Combine(CoreWorld.State, "Contents.xml");
            File.WriteAllText(contents, "<SmartGSContents><StatusDetail>"
                + "<Status name=\"language\"><Scene title=\"Language\" listView=\"true\"><List><Item title=\"English\" param=\"english\"/></List></Scene></Status>"
                + "<Status name=\"inkfill\"><Scene title=\"Filling\" progressView=\"true\"/></Status></StatusDetail></SmartGSContents>");
            var printer = PrinterFactory.CreateUsbPrinter("XK100 series", "AA0000001", "USB001");
            var communication = new PrinterCommunicationService(Ivec()) { TargetPrinter = printer };
            var service = new SmartGSService(Ivec())
            {
                SmartGSTargetPrinter = printer,
                ContentsXMLInfo = new SmartGSXMLHandler.SmartGSXmlParse().ParseSmartGSXml(CoreWorld.State, "Contents.xml"),
            };
            var scenes = new List<string>();
            // The handler runs on whichever thread raises PropertyChanged, here the StartSmartGS
            // task, so the list is locked both here and where the test reads it.
            service.PropertyChanged += (s, e) => { lock (scenes) scenes.Add(service.ScenesDataInfo?.StatusName); };

            // Because && short-circuits, IsDoSmartGS is only called, with the status out value,
            // when GetDeviceServiceBeforeSmartGS returned true.
            Assert.True(communication.GetDeviceServiceBeforeSmartGS(out var status) && service.IsDoSmartGS(status));
            var session = Task.Run(() => service.StartSmartGS());
            // Waits until the language scene has been raised, so the click below answers a scene
            // the session has already reached.
            Assert.True(CoreWorld.WaitFor(() => { lock (scenes) return scenes.Contains("language"); }));
            service.ButtonClick("language", string.Empty, "english");

            // Wait returns false after 10000 ms, which fails the test instead of leaving it
            // hanging if the session never reaches its end after inkfill.
            Assert.True(session.Wait(10000));
            // Distinct keeps the first-seen order and drops repeat notifications of the same
            // scene, so this checks the order language, then inkfill.
            Assert.Equal(new[] { "language", "inkfill" }, scenes.Distinct());
            Assert.False(service.ParamReciveFromPrinterInfoList.Single().IsInitialStatus);
        }
    }
}
