/*
 * Builds printer objects from what the search libraries report. A network printer's Dot11Mode
 * decides its kind: 0 is wired LAN, a value listed in CoreConstants.InfraDeviceType is wireless
 * infrastructure, anything else is a direct connection. An access point is a printer in cableless
 * setup when its SSID starts with one of CoreConstants.ClsSsid or ends with one of
 * CoreConstants.CidEnd; the rest of the SSID after the prefix is taken as the model name.
 */
namespace Selnevel.IJ.Setup.Core.Factories
{
    using System;
    using System.Linq;
    using Selnevel.IJ.Setup.Core.CoreObjects.Printers;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// プリンタファクトリー
    /// </summary>
    public static class PrinterFactory
    {
        /// <summary>有線LAN接続を示す無線モード</summary>
        private const int Dot11ModeOff = 0;

        /// <summary>
        /// USBプリンタを作成する
        /// </summary>
        public static IPrinter CreateUsbPrinter(string modelName, string printerPath, string portName)
        {
            return new UsbPrinter(modelName, printerPath, portName);
        }

        /// <summary>
        /// ネットワークプリンタを作成する
        /// </summary>
        public static IPrinter CreateInfraPrinter(ICnwidsdPrinterInfo printerInfo)
        {
            if (printerInfo == null)
            {
                throw new ArgumentNullException(nameof(printerInfo));
            }

            if (printerInfo.Dot11Mode == Dot11ModeOff)
            {
                return new WiredInfraPrinter(printerInfo.DeviceID, printerInfo.SerialNumber, printerInfo.IPAddressStr, printerInfo.MacAddress);
            }

            if (CoreConstants.InfraDeviceType.Contains(printerInfo.Dot11Mode))
            {
                return new WifiInfraPrinter(printerInfo.DeviceID, printerInfo.SerialNumber, printerInfo.IPAddressStr, printerInfo.MacAddress);
            }

            return new DirectPrinter(printerInfo.DeviceID, printerInfo.SerialNumber, printerInfo.IPAddressStr, printerInfo.MacAddress);
        }

        /// <summary>
        /// CLSプリンタを作成する (プリンタのSSIDでなければnull)
        /// </summary>
        public static IClsPrinter CreateClsPrinter(IAccessPoint accessPoint)
        {
            var ssid = accessPoint?.Ssid;
            if (string.IsNullOrEmpty(ssid))
            {
                return null;
            }

            var prefix = CoreConstants.ClsSsid.FirstOrDefault(p => !string.IsNullOrEmpty(p) && ssid.StartsWith(p, StringComparison.Ordinal));
            var isCidEnd = CoreConstants.CidEnd.Any(c => !string.IsNullOrEmpty(c) && ssid.EndsWith(c, StringComparison.Ordinal));
            if (prefix == null && !isCidEnd)
            {
                return null;
            }

            var modelName = prefix == null ? ssid : ssid.Substring(prefix.Length);
            return new ClsPrinter(modelName, ssid, accessPoint.MacAddress);
        }
    }
}
