/*
 * Contract of the cnwidsd network printer discovery library (SNMP search over IPv4/IPv6).
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    using System;
    using System.Collections.Specialized;

    /// <summary>cnwidsd のエラーコード</summary>
    public enum CnwidsdError
    {
        CNWNSCH_ERROR_CODE_SUCCESS = 0,
        CNWNSCH_ERROR_CODE_FAILURE = 1,
    }

    /// <summary>検出したネットワークプリンタ</summary>
    public interface ICnwidsdPrinterInfo
    {
        /// <summary>機種名 (デバイスID)</summary>
        string DeviceID { get; }

        string SerialNumber { get; }

        string IPAddressStr { get; }

        string MacAddress { get; }

        /// <summary>無線モード (0:有線LAN, <see cref="Properties.CoreConstants.InfraDeviceType"/>:無線インフラ, それ以外:ダイレクト)</summary>
        int Dot11Mode { get; }
    }

    /// <summary>
    /// cnwidsd ラッパー
    /// </summary>
    public interface ICnwidsdWrapper
    {
        IntPtr CreateInstance();

        void DestroyInstance(ref IntPtr instance);

        /// <summary>コミュニティ名を設定ファイルから読み込む</summary>
        CnwidsdError SetCommunityNameByFile(IntPtr instance);

        /// <summary>検索する (ipAddress が null ならブロードキャスト)。見つかったプリンタは callback に Add で通知される</summary>
        CnwidsdError SearchByIpV4(IntPtr instance, string ipAddress, NotifyCollectionChangedEventHandler callback, out uint networkCount);

        CnwidsdError SearchByIpV6(IntPtr instance, string ipAddress, NotifyCollectionChangedEventHandler callback, out uint networkCount);
    }
}
