/*
 * Stand-in for the cnwiius USB device library (ICnwiiusWrapper), on the simulated world
 * (StubWorld): the connected USB devices are the world's connected USB printers, filtered by
 * manufacturer.
 */
namespace Selnevel.IJ.Setup.Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// cnwiius の代替
    /// </summary>
    public class CnwiiusWrapper : DllWrapperBase, ICnwiiusWrapper
    {
        /// <inheritdoc/>
        public int QueryDeviceList(string deviceClass, string manufacturer, out List<ICnwiiusConnectDeviceInfo> devices)
        {
            devices = StubWorld.Printers
                .Where(p => p.Attr("link") == "usb" && p.Flag("connected", true)
                    && (string.IsNullOrEmpty(manufacturer) || string.Equals(p.Attr("manufacturer") ?? "Selnevel", manufacturer, StringComparison.OrdinalIgnoreCase)))
                .Select(p => (ICnwiiusConnectDeviceInfo)new DeviceInfo { Manufacturer = p.Attr("manufacturer") ?? "Selnevel", Model = p.Attr("model") })
                .ToList();
            return 0;
        }

        private class DeviceInfo : ICnwiiusConnectDeviceInfo
        {
            internal string Manufacturer { get; set; }

            internal string Model { get; set; }
        }
    }
}
