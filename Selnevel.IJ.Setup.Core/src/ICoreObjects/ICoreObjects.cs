/*
 * Holds the plain records the setup core passes around: an access point found in a scan, a network
 * adapter, the consent to sending information, proxy credentials and where an app is downloaded
 * from. IAccessPoint and INic are read-only except for the password the user typed and the access
 * point's connection flag; the others can be set freely.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// アクセスポイント
    /// </summary>
    public interface IAccessPoint
    {
        /// <summary>
        /// Network name of the access point; MacAddress identifies the particular radio, so one
        /// SSID can appear with several BSSIDs.
        /// </summary>
        string Ssid { get; }

        /// <summary>BSSID</summary>
        string MacAddress { get; }

        ApPassAuthentication Authentication { get; }

        /// <summary>
        /// Encryption type as a raw number; unlike Authentication it has no enum here.
        /// </summary>
        int Encryption { get; }

        uint Channel { get; }

        /// <summary>
        /// Nullable, so an access point can have no band recorded.
        /// </summary>
        WifiFrequencyBand? Frequency { get; }

        int SignalLevel { get; }

        /// <summary>ユーザーが入力したパスワード</summary>
        string EnteredPassword { get; set; }

        /// <summary>OSに保存されたプロファイル (なければnull)</summary>
        ICnwidssSetupProfileInfo Profile { get; }

        /// <summary>PCが接続中のSSIDか</summary>
        bool IsConnected { get; set; }
    }

    /// <summary>
    /// ネットワークインターフェース
    /// </summary>
    public interface INic
    {
        uint NicIndex { get; }

        NicType NicType { get; }

        bool IsConnected { get; }

        bool IsEnabled { get; }

        bool IsConnectedWlan { get; }

        /// <summary>
        /// Name of the wireless network this adapter is joined to.
        /// </summary>
        string ConnectSsid { get; }
    }

    /// <summary>
    /// 情報送信の同意情報
    /// </summary>
    public interface ISendDataInfo
    {
        /// <summary>
        /// Path of the ALM library recorded with the consent.
        /// </summary>
        string AlmLibPath { get; set; }

        string Version { get; set; }

        bool IsAgreeSendALM { get; set; }

        bool IsAgreeSendGAforInstalledApps { get; set; }

        bool IsSupportAreaGA { get; set; }

        bool IsAgreeService { get; set; }

        bool IsAgreeAnalysis { get; set; }

        /// <summary>
        /// Combined consent to both service and analysis, kept beside the two separate flags above.
        /// </summary>
        bool IsAgreeServiceAndAnalysis { get; set; }
    }

    /// <summary>
    /// プロキシ認証情報
    /// </summary>
    public interface IProxyInfo
    {
        string Identification { get; set; }

        string Password { get; set; }
    }

    /// <summary>
    /// アプリケーションのダウンロード情報
    /// </summary>
    public interface IAppDownloadInfo
    {
        string AppID { get; set; }

        string AppXMLURL { get; set; }

        string AppModuleURL { get; set; }

        /// <summary>
        /// Whether the app is required rather than optional.
        /// </summary>
        bool IsRequiredApp { get; set; }
    }
}
