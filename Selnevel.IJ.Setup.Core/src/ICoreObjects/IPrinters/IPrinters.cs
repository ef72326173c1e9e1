/*
 * Models a printer found during setup, split by how it is connected. The network kinds (wireless,
 * wired, direct) share address details. The USB kind adds a port name. The cableless-setup kind is
 * the printer showing itself as an access point. The support flags are nullable, so an unknown
 * answer stays distinct from false.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters
{
    using System.Net;

    /// <summary>
    /// プリンタ
    /// </summary>
    public interface IPrinter
    {
        /// <summary>デバイスID (機種名)</summary>
        string DeviceID { get; }

        /// <summary>
        /// Full serial number; Last5ofSerial holds only its last five digits.
        /// </summary>
        string SerialNumber { get; }

        /// <summary>シリアル番号の下5桁</summary>
        string Last5ofSerial { get; }

        /// <summary>DEVICE STATUS 情報</summary>
        string Pdr { get; set; }

        /// <summary>終了画面の種類 (Latest のステップ1008)</summary>
        string GotoWebType { get; set; }

        /// <summary>SmartGSに対応しているか (不明はnull)</summary>
        bool? IsSupportAppSmartGS { get; set; }

        /// <summary>サブスクリプションサービスの対象か (不明はnull)</summary>
        bool? IsSupportSubscription { get; set; }

        /// <summary>ROM自動更新に対応しているか (不明はnull)</summary>
        bool? IsSupportAutoRomUpdate { get; set; }

        /// <summary>同じプリンタか</summary>
        bool IsSamePrinter(IPrinter printer);
    }

    /// <summary>
    /// ネットワーク(インフラストラクチャー)接続のプリンタ
    /// </summary>
    public interface IInfraPrinter : IPrinter
    {
        string IPAddressStr { get; }

        /// <summary>
        /// Address as an IPAddress object, beside the string form in IPAddressStr.
        /// </summary>
        IPAddress IPAddress { get; }

        string MacAddress { get; }

        bool IsIPv4Printer { get; }

        bool IsIPv6Printer { get; }
    }

    /// <summary>無線LAN(インフラ)接続のプリンタ</summary>
    public interface IWifiInfraPrinter : IInfraPrinter
    {
    }

    /// <summary>有線LAN接続のプリンタ</summary>
    public interface IWiredInfraPrinter : IInfraPrinter
    {
    }

    /// <summary>ダイレクト接続のプリンタ</summary>
    public interface IDirectPrinter : IInfraPrinter
    {
    }

    /// <summary>USB接続のプリンタ</summary>
    public interface IUsbPrinter : IPrinter
    {
        /// <summary>
        /// Port the USB printer is reached through.
        /// </summary>
        string PortName { get; }
    }

    /// <summary>
    /// ケーブルレスセットアップ中のプリンタ (プリンタ自身がAPとして見える)
    /// </summary>
    public interface IClsPrinter : IPrinter
    {
        /// <summary>
        /// SSID the printer broadcasts while in cableless setup.
        /// </summary>
        string Ssid { get; }

        /// <summary>
        /// MAC address of the printer's own access point.
        /// </summary>
        string MacAddress { get; }

        /// <summary>CLS接続で割り当てられたIPv4アドレス</summary>
        string IPv4AddressStr { get; set; }
    }
}
