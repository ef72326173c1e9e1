/*
 * Contract of the cnwidif wireless interface library: adapters, access point scans, connecting
 * to an access point and DHCP.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>cnwidif のエラーコード</summary>
    public enum CnwidifError
    {
        CNWIDIF_ERROR_CODE_SUCCESS = 0,
        CNWIDIF_ERROR_CODE_FAILURE = 1,
        CNWIDIF_ERROR_CODE_AUTH = 2,
        CNWIDIF_ERROR_CODE_TIMEOUT = 3,
    }

    /// <summary>cnwidif のタイムアウト種別</summary>
    public enum CnwidifTimeoutCode
    {
        CNWIDIF_TIMEOUT_CODE_SCANAP,
        CNWIDIF_TIMEOUT_CODE_CONNECT,
    }

    /// <summary>ネットワークインターフェース情報</summary>
    public interface ICnwidifIfInfo
    {
        uint IfIndex { get; }

        /// <summary>無線LANインターフェースか</summary>
        bool IsWlan { get; }

        /// <summary>有効か</summary>
        bool IsEnabled { get; }

        /// <summary>無線LANでAPに接続中か</summary>
        bool IsWlanConnected { get; }

        /// <summary>接続中のSSID</summary>
        string ConnectSsid { get; }
    }

    /// <summary>スキャンで見つかったAP</summary>
    public interface ICnwidifApInfo
    {
        string SsidStr { get; }

        string BssidStr { get; }

        ApPassAuthentication Authentication { get; }

        int Encryption { get; }

        uint Channel { get; }

        /// <summary>信号強度 (0-100)</summary>
        int SignalLevel { get; }
    }

    /// <summary>
    /// cnwidif ラッパー
    /// </summary>
    public interface ICnwidifWrapper
    {
        CnwidifError GetIfInfo(out List<ICnwidifIfInfo> ifInfoList);

        /// <summary>APをスキャンする (ssid が空なら全AP)。戻り値は件数、失敗時は0以下</summary>
        int GetApInfo(uint nicIndex, string ssid, out List<ICnwidifApInfo> apInfoList);

        /// <summary>APに接続する (bssid/password は null 可)</summary>
        CnwidifError ConnectAp(uint nicIndex, string ssid, string bssid, string password, bool isTemporaryProfile);

        CnwidifError DhcpV4LeaseObtain(uint nicIndex);

        CnwidifError SetTimeout(uint milliseconds, CnwidifTimeoutCode timeoutCode);
    }
}
