/*
 * Contract of the cnwidss printer setup library: reading and writing a printer's wireless
 * settings, cableless (CLS) connection, printer-side access point search and saved OS profiles.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// cnwidss のエラーコード
    /// </summary>
    public enum CnwidssError
    {
        CNWIDSS_ERROR_CODE_SUCCESS = 0,
        CNWIDSS_ERROR_CODE_FAILURE = 1,
        /// <summary>
        /// NO_SUPPORT and NO_OID are separate from FAILURE, so a caller can tell a printer that
        /// lacks a feature or an OID apart from a failed exchange.
        /// </summary>
        CNWIDSS_ERROR_CODE_NO_SUPPORT = 2,
        CNWIDSS_ERROR_CODE_NO_OID = 3,
    }

    /// <summary>プリンタのプロトコル情報</summary>
    public interface ICnwidssSetupProtocolInfo
    {
        /// <summary>対応周波数帯 (<see cref="SupportFrequencyBand"/> の値)</summary>
        int Dot11InfraSupportFrequencyBand { get; }
    }

    /// <summary>プリンタのプロトコル情報2 (接続情報保存前の確認に使う)</summary>
    public interface ICnwidssSetupProtocol2Info
    {
    }

    /// <summary>プリンタのネットワーク共通設定</summary>
    public interface ICnwidssSetupInfraCommonInfo
    {
        int Dot11Mode { get; set; }

        int DhcpState { get; set; }

        string Ipv4ManualAddressStr { get; set; }

        string Ipv4ManualNetMaskAddressStr { get; set; }

        string Ipv4ManualRouterAddressStr { get; set; }

        int Ipv6State { get; set; }

        int Ipv6Dhcp6State { get; set; }

        int Ipv6StatelessState { get; set; }

        int Ipv6ManualState { get; set; }

        string Ipv6ManualAddress { get; set; }

        /// <summary>
        /// The prefix lengths are ints held beside the address strings, so an IPv6 address and its
        /// prefix length are set separately and must be kept consistent by the caller.
        /// </summary>
        int Ipv6ManualPrefixlen { get; set; }

        string Ipv6ManualRouterAddress { get; set; }

        int Ipv6ManualRouterPrefixlen { get; set; }
    }

    /// <summary>プリンタのインフラストラクチャー設定</summary>
    public interface ICnwidssSetupInfraInfo : ICnwidssSetupInfraCommonInfo
    {
        /// <summary>
        /// ICnwidssSetupInfraInfo is both the out type of one GetInfo overload and the input of
        /// SetInfo. That is why every member here and in the base interface has a setter: a value
        /// that has been read can be edited and written back.
        /// </summary>
        string Dot11InfraSsid { get; set; }

        /// <summary>
        /// Authentication and encryption are plain ints here, while the PC-side ICnwidifApInfo uses
        /// ApPassAuthentication for authentication. An AP found by the PC therefore has to be
        /// converted before its values go into these members.
        /// </summary>
        int Dot11InfraAuthentication { get; set; }

        int Dot11InfraEncryption { get; set; }

        int Dot11InfraChannel { get; set; }

        /// <summary>WPA/WPA2 パスフレーズ (65文字まで)</summary>
        string Dot11InfraWpaPasskey { get; set; }

        /// <summary>WPA3 パスフレーズ (256文字まで)</summary>
        string Dot11InfraWpaPasskey255 { get; set; }
    }

    /// <summary>予約SSID付きのインフラストラクチャー設定</summary>
    public interface ICnwidssSetupInfraModeWithReservedInfo : ICnwidssSetupInfraCommonInfo
    {
        /// <summary>
        /// Unlike ICnwidssSetupInfraInfo, this interface has no SSID, authentication, encryption or
        /// channel members. The reserved SSID and its authentication live in
        /// ICnwidssSetupInfraReservedSsidInfo.
        /// </summary>
        string Dot11InfraWpaPasskey { get; set; }

        string Dot11InfraWpaPasskey255 { get; set; }
    }

    /// <summary>予約SSID情報</summary>
    public interface ICnwidssSetupInfraReservedSsidInfo
    {
        string Dot11InfraReservedSsid { get; set; }

        int Dot11InfraReservedAuthentication { get; set; }
    }

    /// <summary>無線対応情報</summary>
    public interface ICnwidssSetupDot11SupportInfo
    {
        byte[] Dot11SupportInfoValidOctet { get; set; }

        byte[] Dot11SupportInfoData { get; set; }
    }

    /// <summary>プリンタによるAP検索の状態</summary>
    public interface ICnwidssSetupApSearchInfo
    {
        /// <summary>検索結果の件数 (未完了・取得失敗はnull)</summary>
        int? Dot11APSearchcanResultCount { get; }
    }

    /// <summary>プリンタが検出したAP</summary>
    public interface ICnwidssSetupApSearchResultInfo
    {
        string Dot11Ssid { get; }

        string Dot11BssidStr { get; }

        /// <summary>認証方式 (CNWDLG の値: 3=なし, 11=WPA2MIX-PSK, 15=WPA3-SAE, 17=WPA2/WPA3-MIX)</summary>
        int Dot11Authentication { get; }

        int Dot11Encryption { get; }

        uint Dot11Channel { get; }

        int Dot11SignalLevel { get; }
    }

    /// <summary>プリンタが接続しているAPのBSSID</summary>
    public interface ICnwidssSetupUserDot11SetupBssid
    {
        string Dot11SetupBssidStr { get; }
    }

    /// <summary>OSに保存された無線プロファイル</summary>
    public interface ICnwidssSetupProfileInfo
    {
        /// <summary>
        /// HostNicIndex is an int, while most cnwidss calls take the NIC index as a uint and
        /// ConnectCLS takes an int. A profile's index may therefore need a cast before it is passed
        /// on.
        /// </summary>
        int HostNicIndex { get; set; }

        string ProfileName { get; set; }

        string Dot11Ssid { get; set; }

        int Dot11Authentication { get; set; }

        int Dot11Encryption { get; set; }

        string Dot11Key { get; set; }

        string Dot11EncryptKey { get; set; }

        bool IsPassPhrase { get; set; }

        int Dot11KeySize { get; set; }

        int Dot11WepKeyPid { get; set; }
    }

    /// <summary>
    /// cnwidss ラッパー
    /// </summary>
    public interface ICnwidssWrapper
    {
        /// <summary>
        /// The GetInfo overloads differ only in the out type, so the declared type of the out
        /// variable picks which block is read. The first three also take a NIC index; the last two
        /// do not.
        /// </summary>
        CnwidssError GetInfo(string ipAddress, string macAddress, uint nicIndex, out ICnwidssSetupProtocolInfo info);

        CnwidssError GetInfo(string ipAddress, string macAddress, uint nicIndex, out ICnwidssSetupInfraInfo info);

        CnwidssError GetInfo(string ipAddress, string macAddress, uint nicIndex, out ICnwidssSetupApSearchInfo info);

        CnwidssError GetInfo(string ipAddress, string macAddress, out ICnwidssSetupUserDot11SetupBssid info);

        CnwidssError GetInfo(string ipAddress, string macAddress, out ICnwidssSetupProtocol2Info info);

        /// <summary>
        /// Separate IPv6 forms exist only for the BSSID read, the protocol-2 read and
        /// SaveConnectInfo. Every other call takes ipAddress without a matching IPv6 variant.
        /// </summary>
        CnwidssError GetInfoByIpv6(string ipAddress, string macAddress, out ICnwidssSetupUserDot11SetupBssid info);

        CnwidssError GetInfoByIpv6(string ipAddress, string macAddress, out ICnwidssSetupProtocol2Info info);

        /// <summary>インフラストラクチャー設定をプリンタに書き込む</summary>
        CnwidssError SetInfo(string ipAddress, string macAddress, uint setFlag, ICnwidssSetupInfraInfo info, uint nicIndex);

        /// <summary>CLSプリンタに接続し、割り当てられたIPv4アドレスを返す</summary>
        CnwidssError ConnectCLS(int nicIndex, string ssid, string macAddress, out string ipv4Address);

        /// <summary>
        /// DisConnectCLS takes no arguments, so the connection made by ConnectCLS must be held
        /// inside the wrapper or the library. Call it once after the CLS exchange is over.
        /// </summary>
        CnwidssError DisConnectCLS();

        CnwidssError EnumProfileInfo(out List<ICnwidssSetupProfileInfo> profiles);

        /// <summary>プリンタにAP検索を実行させる (ssid/channel が null の場合は全検索)</summary>
        CnwidssError ApSearchExecuteWithParams(string ipAddress, string macAddress, string ssid, string bssid, int? channel, SupportFrequencyBand frequencyBand, uint nicIndex);

        /// <summary>
        /// Read results in this order: run ApSearchExecuteWithParams, then read GetInfo with
        /// ICnwidssSetupApSearchInfo. Once Dot11APSearchcanResultCount is non-null, pass that
        /// number here as count.
        /// </summary>
        CnwidssError GetApSearchInfoList(string ipAddress, string macAddress, uint count, uint nicIndex, out List<ICnwidssSetupApSearchResultInfo> results);

        /// <summary>接続情報を保存する</summary>
        CnwidssError SaveConnectInfo(string ipAddress, string macAddress, string serialNumber, string deviceID);

        /// <summary>
        /// Same job as SaveConnectInfo, but for a printer reached by an IPv6 address. Pick the
        /// variant by the address family of ipAddress.
        /// </summary>
        CnwidssError SaveConnectInfoByIpv6(string ipAddress, string macAddress, string serialNumber, string deviceID);
    }
}
