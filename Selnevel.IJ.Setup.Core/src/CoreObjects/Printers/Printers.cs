/*
 * Printer objects built by PrinterFactory from what the search libraries report. Two printers are
 * the same when both carry a serial number and the model and serial match, or otherwise when both
 * carry a MAC address and it matches, or otherwise when the model matches. Model names are compared
 * without spaces and case, MAC addresses without separators and case.
 */
namespace Selnevel.IJ.Setup.Core.CoreObjects.Printers
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

    /// <summary>
    /// プリンタの共通部分
    /// </summary>
    public abstract class PrinterBase : IPrinter
    {
        /// <summary>
        /// Null IDs and serials become empty strings, and both properties are get-only, so
        /// IsSamePrinter and Last5ofSerial never see null from this object.
        /// </summary>
        protected PrinterBase(string deviceID, string serialNumber)
        {
            this.DeviceID = deviceID ?? string.Empty;
            this.SerialNumber = serialNumber ?? string.Empty;
        }

        public string DeviceID { get; }

        public string SerialNumber { get; }

        /// <summary>
        /// Gives the last five characters when the serial is longer than five, else the whole
        /// serial: "ABC1234567" gives "34567", "1234" stays "1234" and an empty serial stays empty.
        /// </summary>
        public string Last5ofSerial => this.SerialNumber.Length > 5 ? this.SerialNumber.Substring(this.SerialNumber.Length - 5) : this.SerialNumber;

        public string Pdr { get; set; }

        public string GotoWebType { get; set; }

        public bool? IsSupportAppSmartGS { get; set; }

        public bool? IsSupportSubscription { get; set; }

        public bool? IsSupportAutoRomUpdate { get; set; }

        /// <summary>MACアドレス (持たない種類は空)</summary>
        protected virtual string MacAddressForCompare => string.Empty;

        public virtual bool IsSamePrinter(IPrinter printer)
        {
            if (printer == null)
            {
                return false;
            }

            var other = printer as PrinterBase;
            // A PrinterBase supplies its MAC through the overridable property, and only other
            // implementations fall back to the interface MacAddress. A UsbPrinter returns empty,
            // not null, so the chain stops there.
            var otherMac = other?.MacAddressForCompare ?? (printer as IInfraPrinter)?.MacAddress ?? (printer as IClsPrinter)?.MacAddress ?? string.Empty;

            if (!string.IsNullOrEmpty(this.SerialNumber) && !string.IsNullOrEmpty(printer.SerialNumber))
            {
                // Model names are normalized, but serials must match exactly, including case: "AB
                // 100" and "ab100" with serials XY12 and XY12 match; with XY12 and xy12 they do
                // not.
                return NormalizeModel(this.DeviceID) == NormalizeModel(printer.DeviceID) && this.SerialNumber == printer.SerialNumber;
            }

            // Reached only when at least one serial is empty. "aa:bb:cc:dd:ee:ff" and
            // "AA-BB-CC-DD-EE-FF" both normalize to AABBCCDDEEFF and match.
            if (!string.IsNullOrEmpty(this.MacAddressForCompare) && !string.IsNullOrEmpty(otherMac))
            {
                return NormalizeMac(this.MacAddressForCompare) == NormalizeMac(otherMac);
            }

            // Last resort: two printers of the same model, with no serial or MAC usable on both
            // sides, compare as the same.
            return NormalizeModel(this.DeviceID) == NormalizeModel(printer.DeviceID);
        }

        /// <summary>
        /// Removes only ordinary spaces, not tabs; ToUpperInvariant keeps the result independent of
        /// the current culture.
        /// </summary>
        private static string NormalizeModel(string deviceID) => (deviceID ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();

        /// <summary>
        /// Only colons and hyphens are stripped, so a dotted form such as aabb.ccdd.eeff keeps its
        /// dots and will not match the colon form.
        /// </summary>
        private static string NormalizeMac(string mac) => (mac ?? string.Empty).Replace(":", string.Empty).Replace("-", string.Empty).ToUpperInvariant();
    }

    /// <summary>
    /// USB接続のプリンタ
    /// </summary>
    public class UsbPrinter : PrinterBase, IUsbPrinter
    {
        public UsbPrinter(string modelName, string serialNumber, string portName)
            : base(modelName, serialNumber)
        {
            this.PortName = portName ?? string.Empty;
        }

        public string PortName { get; }
    }

    /// <summary>
    /// ネットワーク接続のプリンタ
    /// </summary>
    public abstract class InfraPrinter : PrinterBase, IInfraPrinter
    {
        protected InfraPrinter(string deviceID, string serialNumber, string ipAddress, string macAddress)
            : base(deviceID, serialNumber)
        {
            this.IPAddressStr = ipAddress ?? string.Empty;
            this.MacAddress = macAddress ?? string.Empty;
            // TryParse leaves the out value null on failure, so an empty or malformed address
            // gives a null IPAddress while IPAddressStr keeps the raw text.
            IPAddress.TryParse(this.IPAddressStr, out var address);
            this.IPAddress = address;
        }

        public string IPAddressStr { get; }

        public IPAddress IPAddress { get; }

        public string MacAddress { get; }

        public bool IsIPv4Printer => this.IPAddress?.AddressFamily == AddressFamily.InterNetwork;

        public bool IsIPv6Printer => this.IPAddress?.AddressFamily == AddressFamily.InterNetworkV6;

        protected override string MacAddressForCompare => this.MacAddress;
    }

    /// <summary>無線LAN(インフラ)接続のプリンタ</summary>
    public class WifiInfraPrinter : InfraPrinter, IWifiInfraPrinter
    {
        /// <summary>
        /// Adds nothing to InfraPrinter; the connection kind is carried by the type and its
        /// interface alone, as for the wired and direct classes.
        /// </summary>
        public WifiInfraPrinter(string deviceID, string serialNumber, string ipAddress, string macAddress)
            : base(deviceID, serialNumber, ipAddress, macAddress)
        {
        }
    }

    /// <summary>有線LAN接続のプリンタ</summary>
    public class WiredInfraPrinter : InfraPrinter, IWiredInfraPrinter
    {
        public WiredInfraPrinter(string deviceID, string serialNumber, string ipAddress, string macAddress)
            : base(deviceID, serialNumber, ipAddress, macAddress)
        {
        }
    }

    /// <summary>ダイレクト接続のプリンタ</summary>
    public class DirectPrinter : InfraPrinter, IDirectPrinter
    {
        public DirectPrinter(string deviceID, string serialNumber, string ipAddress, string macAddress)
            : base(deviceID, serialNumber, ipAddress, macAddress)
        {
        }
    }

    /// <summary>
    /// ケーブルレスセットアップ中のプリンタ
    /// </summary>
    public class ClsPrinter : PrinterBase, IClsPrinter
    {
        /// <summary>
        /// Passes an empty serial to the base, so comparisons involving a ClsPrinter never use the
        /// serial rule and fall through to MAC, then model.
        /// </summary>
        public ClsPrinter(string deviceID, string ssid, string macAddress)
            : base(deviceID, string.Empty)
        {
            this.Ssid = ssid ?? string.Empty;
            this.MacAddress = macAddress ?? string.Empty;
        }

        public string Ssid { get; }

        public string MacAddress { get; }

        public string IPv4AddressStr { get; set; }

        protected override string MacAddressForCompare => this.MacAddress;
    }
}
