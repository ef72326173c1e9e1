/*
 * Stand-in support (no vendor counterpart): the IVEC side of a simulated printer, answering the
 * XML commands that the cnmpu2 / cnmpu3 stand-ins carry to it, from the printer's element in the
 * world and its runtime state (StubWorld.PrinterRuntime):
 *   GetStatus, print     vcn:isu (1 while setup steps remain), ivec:current_support_code, vcn:pdr
 *   GetStatus, device    vcn:printer_setup (for a printer with setup steps): main_status of the
 *                        current step (none once all are done), sub_status with its support code
 *                        and processing counters, support_param, marker_info inks; and
 *                        vcn:subscription_state
 *   GetConfiguration     vcn:auto_printer_rom_update
 *   SetConfiguration     vcn:auto_printer_rom_update on|off, answered by ivec:response OK or NG
 *   GetCapability        an empty element for each tag the printer supports
 *   VendorCmd SetConfigurationWithoutStartJob
 *                        the answer to the current setup step: accepted (ijresponse OK) when it
 *                        names the current step and, if the step offers values, one of them; the
 *                        printer then goes on to the next step
 * A step with processingTotal counts down by itself, one per status read, then goes on.
 */
namespace Selnevel.IJ.Setup.Stubs
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;

    /// <summary>
    /// 模擬プリンタのIVEC応答
    /// </summary>
    internal static class IvecPrinter
    {
        internal const string ControlUrl = "/selnevel/ij/command2/port1";

        private static readonly XNamespace Ivec = "http://www.selnevel.com/ns/cmd/2008/07/common/";

        private static readonly XNamespace Vcn = "http://www.selnevel.com/ns/cmd/2008/07/selnevel/";

        /// <summary>
        /// 要求に応答する (解釈できない要求はnull)
        /// </summary>
        internal static string Answer(XElement printer, string request)
        {
            XElement command;
            try
            {
                command = XElement.Parse(request);
            }
            catch (XmlException)
            {
                return null;
            }

            var paramSet = command.Element(Ivec + "contents")?.Element(Ivec + "param_set");
            var operation = command.Element(Ivec + "contents")?.Element(Ivec + "operation")?.Value;
            var serviceType = paramSet?.Attribute("servicetype")?.Value;
            if (paramSet == null || operation == null)
            {
                return null;
            }

            var runtime = StubWorld.Runtime(printer);
            var answer = new XElement(Ivec + "param_set", new XAttribute("servicetype", serviceType ?? string.Empty));
            lock (runtime)
            {
                switch (operation + "/" + serviceType)
                {
                    case "GetStatus/print":
                        answer.Add(
                            new XElement(Vcn + "isu", runtime.Step < printer.Elements("setup").Count() ? "1" : "0"),
                            new XElement(Ivec + "current_support_code", printer.Attr("supportCode") ?? string.Empty),
                            new XElement(Vcn + "pdr", printer.Attr("pdr") ?? string.Empty));
                        break;
                    case "GetStatus/device":
                        answer.Add(DeviceStatus(printer, runtime));
                        break;
                    case "GetConfiguration/device":
                        answer.Add(runtime.AutoRomUpdate == null ? null : new XElement(Vcn + "auto_printer_rom_update", runtime.AutoRomUpdate));
                        break;
                    case "SetConfiguration/device":
                        var value = paramSet.Element(Vcn + "auto_printer_rom_update")?.Value;
                        var isAccepted = runtime.AutoRomUpdate != null && (value == "on" || value == "off");
                        runtime.AutoRomUpdate = isAccepted ? value : runtime.AutoRomUpdate;
                        answer.Add(new XElement(Ivec + "response", isAccepted ? "OK" : "NG"));
                        break;
                    case "GetCapability/device":
                        answer.Add((printer.Attr("capability") ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(tag => new XElement((tag.StartsWith("ivec:", StringComparison.Ordinal) ? Ivec : Vcn) + tag.Substring(tag.IndexOf(':') + 1))));
                        break;
                    case "VendorCmd/device":
                        answer.Add(
                            new XElement(Vcn + "ijoperation", paramSet.Element(Vcn + "ijoperation")?.Value + "Response"),
                            new XElement(Vcn + "ijresponse", TakeSetupAnswer(printer, runtime, paramSet.Element(Vcn + "printer_setup")) ? "OK" : "NG"));
                        break;
                    default:
                        answer.Add(new XElement(Ivec + "response", "NG"));
                        break;
                }
            }

            var reply = new XElement(
                "cmd",
                new XAttribute(XNamespace.Xmlns + "ivec", Ivec.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "vcn", Vcn.NamespaceName),
                new XElement(Ivec + "contents", new XElement(Ivec + "operation", operation + "Response"), answer));
            return "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + reply.ToString(SaveOptions.DisableFormatting);
        }

        private static object[] DeviceStatus(XElement printer, StubWorld.PrinterRuntime runtime)
        {
            var steps = printer.Elements("setup").ToList();
            var subscription = printer.Attr("subscription") == null ? null : new XElement(Vcn + "subscription_state", printer.Attr("subscription"));
            if (steps.Count == 0)
            {
                return new object[] { subscription };
            }

            var setup = new XElement(Vcn + "printer_setup");
            var step = steps.ElementAtOrDefault(runtime.Step);
            if (step != null)
            {
                var subStatus = new XElement(Vcn + "sub_status", new XElement(Ivec + "current_support_code", step.Attr("supportCode") ?? string.Empty));
                if (step.Attr("processingTotal") != null)
                {
                    subStatus.Add(new XElement(
                        Vcn + "processing_status",
                        new XElement(Vcn + "processing_total", step.Attr("processingTotal")),
                        new XElement(Vcn + "processing_remain", runtime.RemainOfStep.ToString(CultureInfo.InvariantCulture)),
                        new XElement(Vcn + "processing_unit", step.Attr("processingUnit") ?? string.Empty)));
                    if (--runtime.RemainOfStep <= 0)
                    {
                        GoToNextStep(printer, runtime);
                    }
                }

                setup.Add(
                    new XElement(Vcn + "main_status", step.Attr("status")),
                    subStatus,
                    step.Attr("supportParam") == null ? null : new XElement(Vcn + "support_param", step.Attr("supportParam")));
            }

            setup.Add(new XElement(Ivec + "marker_info", printer.Elements("ink").Select(ink => new XElement(
                Ivec + "ink",
                new XElement(Ivec + "color", ink.Attr("color")),
                new XElement(Ivec + "status", ink.Attr("status")),
                new XElement(Ivec + "order", ink.Attr("order"))))));
            return new object[] { setup, subscription };
        }

        private static bool TakeSetupAnswer(XElement printer, StubWorld.PrinterRuntime runtime, XElement answer)
        {
            var step = printer.Elements("setup").ElementAtOrDefault(runtime.Step);
            var sent = answer?.Element(Vcn + "support_param")?.Value;
            if (step == null || answer.Element(Vcn + "main_status")?.Value != step.Attr("status")
                || (step.Attr("supportParam") != null && !step.Attr("supportParam").Split(',').Contains(sent)))
            {
                return false;
            }

            runtime.Received.Add(sent);
            GoToNextStep(printer, runtime);
            return true;
        }

        private static void GoToNextStep(XElement printer, StubWorld.PrinterRuntime runtime)
        {
            runtime.Step++;
            runtime.RemainOfStep = printer.Elements("setup").ElementAtOrDefault(runtime.Step).Number("processingTotal");
        }
    }
}
