/*
 * Finds supported USB printers in the same way as the port-only service, but first asks the
 * cnwiius wrapper for connected devices matching CoreConstants.ManufactureStr. The ports are
 * walked only when that query succeeds and returns at least one device. The device list serves
 * only as a gate: its entries are never matched to ports. Each port then goes through a cnmpu3
 * session for its device ID, a support check on the SOJ value, and printer creation from the MDL
 * and PSE values. Results are delivered through SearchCallBackAction.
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
    /// UsbSearchService class.
    /// </summary>
    public class UsbSearchService : ServiceBase, IUsbSearchService
    {
        #region Declaration

        /// <summary>
        /// The cnwiius wrapper.
        /// </summary>
        private readonly ICnwiiusWrapper cnwiiusWrapper;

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
        /// Initializes a new instance of the <see cref="T:Selnevel.IJ.Setup.Core.Services.UsbSearchService" /> class.
        /// </summary>
        /// <param name="dllWrapperList">The DLL wrapper list.</param>
        public UsbSearchService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Each wrapper is the first list entry implementing its interface, wrapped by
            // CreateAutoLogger; any of them may end up null, and each method checks the ones it
            // needs.
            this.cnwiiusWrapper = (dllWrapperList.FirstOrDefault(d => d is ICnwiiusWrapper) as ICnwiiusWrapper).CreateAutoLogger();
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
            // Both of these wrappers are required up front; cnmpu3 is checked later, for each
            // port, in GetDeviceIDByPortName.
            if (this.cnwiiusWrapper == null || this.cnwwapiWrapper == null)
            {
                return false;
            }

            // A nonzero status from the device query returns false before any port is read.
            if ((int)this.cnwiiusWrapper.QueryDeviceList(null, CoreConstants.ManufactureStr, out List<ICnwiiusConnectDeviceInfo> connectedPrinters) != 0)
            {
                return false;
            }

            // Get usb port list.
            if (connectedPrinters.Count > 0 && this.cnwwapiWrapper.CnwwapiEnumPorts(out List<string> usbPorts) && usbPorts.Count > 0)
            {
                // Ports are enumerated only when the query listed at least one device; with zero
                // devices, or a failed or empty enumeration, the method still returns true.
                foreach (var port in usbPorts)
                {
                    // Get device id.
                    if (this.GetDeviceIDByPortName(port, out string deviceID) && this.IsSupporUSBDevice(deviceID))
                    {
                        var printer = this.WrapCreateUsbPrinter(deviceID, port);
                        // SearchCallBackAction is invoked directly, so it must be set before the
                        // search; each supported port produces one call.
                        this.SearchCallBackAction.Invoke(printer);
                    }
                }
            }

            // True means the device query succeeded, not that a printer was found.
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

            if (this.cnwiiusWrapper == null || this.cnwwapiWrapper == null)
            {
                return false;
            }

            // Get connect printer list.
            if ((int)this.cnwiiusWrapper.QueryDeviceList(null, CoreConstants.ManufactureStr, out List<ICnwiiusConnectDeviceInfo> connectedPrinters) != 0)
            {
                // As in SearchUsbPrinters, a failed device query returns false at once; here false
                // also means that no printer matched.
                return false;
            }

            // Get usb port list.
            if (connectedPrinters.Count > 0 && this.cnwwapiWrapper.CnwwapiEnumPorts(out List<string> usbPorts) && usbPorts.Count > 0)
            {
                // Each supported port yields a new printer that is compared with printer through
                // IsSamePrinter; the first match is reported through SearchCallBackAction and ends
                // the walk.
                foreach (string port in usbPorts)
                {
                    // Get device id.
                    if (this.GetDeviceIDByPortName(port, out string deviceID) && this.IsSupporUSBDevice(deviceID))
                    {
                        var tempPrinter = this.WrapCreateUsbPrinter(deviceID, port);
                        if (tempPrinter.IsSamePrinter(printer))
                        {
                            this.SearchCallBackAction.Invoke(tempPrinter);
                            return true;
                        }
                    }
                }
            }

            // Reached when no device was listed, no ports were enumerated, or no supported port
            // matched.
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
            // Model name and printer path come from the MDL and PSE values of one device ID
            // string; either is empty when its tag is absent.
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
            // Guards ParseDeviceID, which throws on a null or empty string.
            if (string.IsNullOrEmpty(deviceIDStr))
            {
                return false;
            }

            string commandSet = ParseDeviceID(deviceIDStr, DeviceIDTagType.SOJ);
            // Support is decided only by whether the SOJ value contains "CHMPu" as a
            // case-sensitive ordinal substring.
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
            // Preset to empty so an early return leaves a defined value for the caller.
            deviceID = string.Empty;
            if (this.cnmpu3Wrapper == null || string.IsNullOrEmpty(portName))
            {
                return false;
            }

            // A zero handle means no session was opened, so there is nothing to close.
            var pu3Object = this.cnmpu3Wrapper.Pu3Open();
            if (pu3Object == IntPtr.Zero)
            {
                return false;
            }

            string url = "/selnevel/ij/command1/port1";
            bool flag = false;
            // URL, port name and device ID are requested in that order on one session; any nonzero
            // status stops the chain and the result stays false.
            if (this.cnmpu3Wrapper.Pu3SetUrl(pu3Object, url) == 0
                && this.cnmpu3Wrapper.Pu3SetPortName(pu3Object, portName) == 0
                && this.cnmpu3Wrapper.Pu3GetDeviceID(pu3Object, out deviceID) == 0)
            {
                flag = true;
            }

            // The session is closed on both outcomes once it has been opened.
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
            // Finds the tag text for tagType by scanning CoreDictionaries.DeviceIDTagDictionary;
            // an absent or empty entry throws ArgumentNullException for tagType.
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
            // Only the first field containing the tag counts, and its value is everything after
            // the first occurrence of the tag. With a hypothetical tag "K:" and the ID "J:a;K:b
            // c;L:d", the start index is 0 + 2 = 2 in "K:b c", giving "b c"; with no matching
            // field the result is empty.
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
