/*
 * Mutable data holders passed between setup steps: a scanned wireless access point, a network
 * adapter's state, the user's consent choices for sending usage data, proxy credentials and where
 * to download an application. None of them holds logic. Every member is an auto-property without
 * an initializer, so values are whatever the caller assigns, and reference-typed members start as
 * null.
 */
namespace Selnevel.IJ.Setup.Core.CoreObjects
{
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// アクセスポイント
    /// </summary>
    public class AccessPoint : IAccessPoint
    {
        public string Ssid { get; set; }

        public string MacAddress { get; set; }

        public ApPassAuthentication Authentication { get; set; }

        /// <summary>
        /// Kept as a raw int rather than an enum, so any value assigned is stored without a range
        /// check.
        /// </summary>
        public int Encryption { get; set; }

        public uint Channel { get; set; }

        /// <summary>
        /// Nullable, so an access point whose band was never set reads as null instead of the
        /// enum's first member.
        /// </summary>
        public WifiFrequencyBand? Frequency { get; set; }

        public int SignalLevel { get; set; }

        public string EnteredPassword { get; set; }

        public ICnwidssSetupProfileInfo Profile { get; set; }

        public bool IsConnected { get; set; }
    }

    /// <summary>
    /// ネットワークインターフェース
    /// </summary>
    public class Nic : INic
    {
        public uint NicIndex { get; set; }

        public NicType NicType { get; set; }

        public bool IsConnected { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsConnectedWlan { get; set; }

        public string ConnectSsid { get; set; }
    }

    /// <summary>
    /// 情報送信の同意情報
    /// </summary>
    public class SendDataInfo : ISendDataInfo
    {
        public string AlmLibPath { get; set; }

        public string Version { get; set; }

        public bool IsAgreeSendALM { get; set; }

        public bool IsAgreeSendGAforInstalledApps { get; set; }

        public bool IsSupportAreaGA { get; set; }

        public bool IsAgreeService { get; set; }

        public bool IsAgreeAnalysis { get; set; }

        public bool IsAgreeServiceAndAnalysis { get; set; }
    }

    /// <summary>
    /// プロキシ認証情報
    /// </summary>
    public class ProxyInfo : IProxyInfo
    {
        public string Identification { get; set; }

        public string Password { get; set; }
    }

    /// <summary>
    /// アプリケーションのダウンロード情報
    /// </summary>
    public class AppDownloadInfo : IAppDownloadInfo
    {
        public string AppID { get; set; }

        public string AppXMLURL { get; set; }

        public string AppModuleURL { get; set; }

        public bool IsRequiredApp { get; set; }
    }
}
