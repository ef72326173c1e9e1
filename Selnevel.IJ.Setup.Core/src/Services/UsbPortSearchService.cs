/*
 * Finds supported printers on USB ports without first querying a device list. Ports come from the
 * cnwwapi wrapper, and for each port a cnmpu3 session reads the device ID string.
 * IsSupporUSBDevice checks the SOJ value of that string for "CHMPu", and WrapCreateUsbPrinter
 * builds a printer from the MDL and PSE values. Found printers are delivered only through
 * SearchCallBackAction, which callers must set before searching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Common.Utility;

using static Selnevel.IJ.Common.Utility.LoggerFactory;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// UsbPortSearchService class.
    /// </summary>
    public class UsbPortSearchService : ServiceBase, IUsbSearchService
    {
        #region Declaration

        /// <summary>
        /// The cnmpu3 wrapper.
        /// </summary>
        private readonly ICnmpu3Wrapper cnmpu3Wrapper;

        /// <summary>
        /// The cnwwapi wrapper.
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        #endregion Declaration

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Selnevel.IJ.Setup.Core.Services.UsbPortSearchService" /> class.
        /// </summary>
        /// <param name="dllWrapperList">The DLL wrapper list.</param>
        public UsbPortSearchService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Each wrapper is the first list entry of its interface, wrapped by CreateAutoLogger;
            // a null cnmpu3 wrapper makes every device-ID lookup fail, and a null cnwwapi wrapper
            // makes both searches return false.
            this.cnmpu3Wrapper = (dllWrapperList.FirstOrDefault(d => d is ICnmpu3Wrapper) as ICnmpu3Wrapper).CreateAutoLogger();
            this.cnwwapiWrapper = (dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper).CreateAutoLogger();
        }

        #region Search IPrinter

        /// <summary>
        /// Gets or sets the search call back action.
        /// </summary>
        /// <value>
        /// The search call back action.
        /// </value>
        public Action<IPrinter> SearchCallBackAction { get; set; }

        /// <summary>
        /// Search all usb printers which are supported by Web solution.
        /// </summary>
        /// <returns>The bool value.</returns>
        public bool SearchUsbPrinters()
        {
            if (this.cnwwapiWrapper == null)
            {
                return false;
            }

            // Get usb port list.
            if (this.cnwwapiWrapper.CnwwapiEnumPorts(out List<string> usbPorts) && usbPorts.Count > 0)
            {
                // Ports are tried in the order returned; a port is skipped when its device ID
                // cannot be read or is not supported, and a failed or empty enumeration skips the
                // loop entirely.
                foreach (var port in usbPorts)
                {
                    // Get device id.
                    if (this.GetDeviceIDByPortName(port, out string deviceID) && this.IsSupporUSBDevice(deviceID))
                    {
                        var printer = this.WrapCreateUsbPrinter(deviceID, port);
                        // SearchCallBackAction must be set before calling, since it is invoked
                        // directly once for every supported port.
                        this.SearchCallBackAction.Invoke(printer);
                    }
                }
            }

            // True means only that the cnwwapi wrapper exists; it is returned even when no port or
            // printer was found.
            return true;
        }

        /// <summary>
        /// Search specific printer.
        /// </summary>
        /// <param name="printer">The IPrinter.</param>
        public bool SearchTargetUsbPrinter(IPrinter printer)
        {
            if (printer == null)
            {
                throw new ArgumentNullException("printer");
            }

            if (this.cnwwapiWrapper == null)
            {
                return false;
            }

            // Get usb port list.
            if (this.cnwwapiWrapper.CnwwapiEnumPorts(out List<string> usbPorts) && usbPorts.Count > 0)
            {
                // Same port walk as SearchUsbPrinters, but each candidate is compared with printer
                // through IsSamePrinter and the first match ends the search.
                foreach (var port in usbPorts)
                {
                    // Get device id.
                    if (this.GetDeviceIDByPortName(port, out string deviceID) && this.IsSupporUSBDevice(deviceID))
                    {
                        var tempPrinter = this.WrapCreateUsbPrinter(deviceID, port);
                        if (tempPrinter.IsSamePrinter(printer))
                        {
                            // The newly built instance, not the caller's, is passed to
                            // SearchCallBackAction.
                            this.SearchCallBackAction.Invoke(tempPrinter);
                            return true;
                        }
                    }
                }
            }

            // False covers a failed enumeration, an empty port list and the case where no
            // supported printer matched.
            return false;
        }

        #endregion Search IPrinter

        #region Tools

        /// <summary>
        /// Creates the USB printer.
        /// </summary>
        /// <param name="deviceIdStr">The device id string.</param>
        /// <param name="portName">Name of the port.</param>
        /// <returns>The IPrinter.</returns>
        internal IPrinter WrapCreateUsbPrinter(string deviceIdStr, string portName)
        {
            // The MDL and PSE values are cut from the same device ID string and passed as the
            // model name and printer path; a missing tag gives an empty string rather than an
            // error.
            var modelName = ParseDeviceID(deviceIdStr, DeviceIDTagType.MDL);
            var printerPath = ParseDeviceID(deviceIdStr, DeviceIDTagType.PSE);

            return PrinterFactory.CreateUsbPrinter(modelName, printerPath, portName);
        }

        /// <summary>
        /// Determines whether [is support usb device] [the specified model name].
        /// </summary>
        /// <param name="deviceIDStr">The device id string.</param>
        /// <returns>Return the bool value.</returns>
        internal bool IsSupporUSBDevice(string deviceIDStr)
        {
            // Null or empty IDs are rejected here, so ParseDeviceID, which throws on them, is
            // never reached.
            if (string.IsNullOrEmpty(deviceIDStr))
            {
                return false;
            }

            string commandSet = ParseDeviceID(deviceIDStr, DeviceIDTagType.SOJ);
            // An ordinal, case-sensitive substring test, so the marker may sit anywhere in the SOJ
            // value.
            if (commandSet.Contains("CHMPu"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the device id by port name.
        /// </summary>
        /// <param name="portName">Name of the port.</param>
        /// <param name="deviceID">The device id.</param>
        /// <returns>The bool value.</returns>
        internal bool GetDeviceIDByPortName(string portName, out string deviceID)
        {
            // deviceID starts empty, so callers see an empty string after an early failure.
            deviceID = string.Empty;
            if (this.cnmpu3Wrapper == null || string.IsNullOrEmpty(portName))
            {
                return false;
            }

            // Each lookup opens its own session and closes it at the end; a zero handle means the
            // open failed and there is nothing to close.
            var pu3Object = this.cnmpu3Wrapper.Pu3Open();
            if (pu3Object == IntPtr.Zero)
            {
                return false;
            }

            string url = "/selnevel/ij/command1/port1";
            bool flag = false;
            // The calls must run in this order: URL, then port name, then device ID; && stops at
            // the first nonzero status and leaves flag false.
            if (this.cnmpu3Wrapper.Pu3SetUrl(pu3Object, url) == 0
                && this.cnmpu3Wrapper.Pu3SetPortName(pu3Object, portName) == 0
                && this.cnmpu3Wrapper.Pu3GetDeviceID(pu3Object, out deviceID) == 0)
            {
                flag = true;
            }

            // Close runs whether or not the three steps succeeded, once open has returned a
            // handle.
            this.cnmpu3Wrapper.Pu3Close(pu3Object);
            return flag;
        }

        /// <summary>
        /// Parses the string of device id by set tag type.
        /// </summary>
        /// <param name="deviceIdStr">The device id string.</param>
        /// <param name="tagType">Type of the tag.</param>
        /// <returns>The parsed string.</returns>
        internal static string ParseDeviceID(string deviceIdStr, DeviceIDTagType tagType)
        {
            if (string.IsNullOrEmpty(deviceIdStr))
            {
                throw new ArgumentNullException("deviceIdStr");
            }

            string tag = string.Empty;
            // The tag text for tagType comes from a linear scan of
            // CoreDictionaries.DeviceIDTagDictionary; a missing entry or an empty value throws
            // ArgumentNullException naming tagType.
            foreach (var tagKVPair in CoreDictionaries.DeviceIDTagDictionary)
            {
                if (tagKVPair.Key == tagType)
                {
                    tag = tagKVPair.Value;
                    break;
                }
            }

            if (string.IsNullOrEmpty(tag))
            {
                throw new ArgumentNullException("tagType");
            }

            string value = string.Empty;
            // Splits the ID into fields at ';' and takes what follows the tag in the first field
            // that contains it anywhere. For a hypothetical tag "K:" and the ID "J:a;K:b c;L:d",
            // the second field matches, the start is 0 + 2 = 2, and the result is "b c"; if no
            // field contains the tag, the result is empty.
            string[] tagSplitArr = deviceIdStr.Split(';');
            foreach (var item in tagSplitArr)
            {
                if (item.Contains(tag))
                {
                    var tagValueStartIndex = item.IndexOf(tag, StringComparison.Ordinal) + tag.Length;
                    if (tagValueStartIndex <= 0)
                    {
                        break;
                    }

                    value = item.Substring(tagValueStartIndex);
                    break;
                }
            }

            return value;
        }

        #endregion Tools
    }
}
