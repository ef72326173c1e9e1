/*
 * Enumerations shared by the core services, the core use cases and the AppModel layer. Member
 * names follow the services in this assembly; where the AppModel use cases name the same value
 * differently, the other name is declared as an alias with the same value.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// アクセスポイントの認証方式
    /// </summary>
    public enum ApPassAuthentication
    {
        None,
        WpaEap,
        WpaPsk,
        Wpa2Eap,
        Wpa2Psk,
        WpaWpa2mixEap,
        WpaWpa2mixPsk,
        Wpa3Eap,
        Wpa3192Eap,
        Wpa3Sae,
        Wpa2Wpa3mixEap,
        Wpa2Wpa3mixPsk,
    }

    /// <summary>
    /// NICの種類
    /// </summary>
    public enum NicType
    {
        Wifi,
        Wired,

        /// <summary>Name used by the AppModel use cases for <see cref="Wifi"/>.</summary>
        Wireless = Wifi,
    }

    /// <summary>
    /// アクセスポイントの周波数帯
    /// </summary>
    public enum WifiFrequencyBand
    {
        _24GHz,
        _5GHz,
    }

    /// <summary>
    /// プリンタが対応する周波数帯 (cnwidss の Dot11InfraSupportFrequencyBand の値)
    /// </summary>
    public enum SupportFrequencyBand
    {
        Empty = 0,
        _24GHz = 1,
        _5GHz = 2,
        _24_5GHz = 3,
    }

    /// <summary>
    /// CLS処理結果
    /// </summary>
    public enum CLSProcessResult
    {
        CommunicationFailed,
        SendApInfoSuccess,
        Success,
        SuccessNeedReboot,
        ApSsidSearchFail,
        CLSAllProcessTimeOutException,
        CLSChangePCSsidExecuteFail,
        CLSChangePCSsidIpv4DisabledFail,
        CLSChangePCSsidResultUnknown,
        CLSCheckStatusResultUnknown,
        CLSSearchFail,
        CLSSetExceedMaxNetwork,
        CLSTimeOutException,
        ConnectionFail,
        DetectFail,
        NextActionSelectIf,
        PcConnectException_ApFind,
        PcConnectException_CantStartChallenge,
        PcConnectException_NotMatchSsid,
        PcConnectException_SsidChange,
        PcConnectException_UnAllowWithTimeout,
        SettingFail,
        StartupFail,
    }

    /// <summary>
    /// CLS切断結果 (サービスの結果とユースケースの結果)
    /// </summary>
    public enum CLSDisconnectResult
    {
        DiconnectionFailed,
        ReconnectApFailed,
        DisconnectionSuccess,
        ReconnectApSuccess,
        NoAdapterOrNic,
        Error,
        NoConnectAdapter,
        Success,
        AutoDisconnect_Fail,
        Disconnected,
        DisconnectedWithTemporaryProfile,
        ManualDisConnect_Fail,
        SsidCanceledNetworkCable,
        SsidCanceledReturn,
    }

    /// <summary>
    /// プリンタによるAP検索の結果
    /// </summary>
    public enum CLSApSearchResult
    {
        Success,
        Failed,
        NotSupportFrequency,
        NotSupportSearchWithParams,
    }

    /// <summary>
    /// PCの接続先SSIDを一時的に変更した結果
    /// </summary>
    public enum CLSChangePCSsidResult
    {
        Success,
        Fail,
        Profile_Fail,
        SSIDNotChengedRetryLimitReached,
    }

    /// <summary>
    /// PCの接続先SSIDを戻した結果
    /// </summary>
    public enum CLSReconnectPCSsidResult
    {
        Success,
        Fail,
        ReconnectRetryLimitReached,
    }

    /// <summary>
    /// SSID変更後のCLSプリンタ・インターネット確認結果
    /// </summary>
    public enum CLSAfterChangePCSsidResult
    {
        CLSSearchManual,
        FailToConnectInternet,
        NotDetectedCLSPrinter,
        Retry_FailWithReturnOriginSsid,
        Retry_FailWithStayNowSsid,
        SuccessCLSPrinterAndOnlineChecked,
        SuccessCLSPrinterOnly,
    }

    /// <summary>
    /// CLS誘導の判定結果
    /// </summary>
    public enum CLSInductionResult
    {
        SUCCESS,
        NOTICE,
        RECOMMEND,
    }

    /// <summary>
    /// PC接続中APと検出APの照合結果 (ALM)
    /// </summary>
    public enum MatchApWithPcConnectedResult
    {
        DetectSameSsidAndEncrypt,
        DetectSameSsidAndMacAddress,
        DetectSameSsidOnly,
        Matched_BySSID,
        Matched_BySSIDEncryptType,
        Matched_FullCondition,
        NotDetectSsid,
        Unmatched,
    }

    /// <summary>
    /// プリンタ検索結果
    /// </summary>
    public enum SearchResult
    {
        detected,
        notDetected,
        cancelled,
    }

    /// <summary>
    /// Latest情報の種類
    /// </summary>
    public enum LatestType
    {
        Core,
        Common,
        Model,
        Generic,
    }

    /// <summary>
    /// 1ファイルのダウンロード結果
    /// </summary>
    public enum DownloadResult
    {
        Success,
        Failure,
        Canceled,
        ProxyAuthenticationRequired,
    }

    /// <summary>
    /// ダウンロード・セットアップ処理全体の結果
    /// </summary>
    public enum DownloadSetupResult
    {
        Successful,
        Failed,
        Canceled,

        /// <summary>Name used by the InitialSetup use case for <see cref="Successful"/>.</summary>
        Success = Successful,

        /// <summary>Name used by the InitialSetup use case for <see cref="Failed"/>.</summary>
        Failure = Failed,
    }

    /// <summary>
    /// IEEE-1284 デバイスIDのタグ
    /// </summary>
    public enum DeviceIDTagType
    {
        MDL,
        PSE,
        SOJ,
    }

    /// <summary>
    /// アプリケーションダウンロード処理の段階
    /// </summary>
    public enum AppDLProcessStep
    {
        NotStarted,
        XMLDownloadCompleted,
        ModuleDownloadCompleted,
        UnZipProcessCompleted,
    }

    /// <summary>
    /// レジストリ値の種類
    /// </summary>
    public enum RegistryEntryType
    {
        REGENTRY_SZ,
        REGENTRY_DWORD,
        REGENTRY_QWORD,

        /// <summary>Names used by the DriverSetup use case.</summary>
        TypeSZ = REGENTRY_SZ,
        TypeDWORD = REGENTRY_DWORD,
        TypeQWORD = REGENTRY_QWORD,

        /// <summary>Names used by the AddonPreparation use case.</summary>
        Str = REGENTRY_SZ,
        DWord = REGENTRY_DWORD,
        QWord = REGENTRY_QWORD,
    }

    /// <summary>
    /// 読み取り専用で参照する他アプリのレジストリサブキー
    /// </summary>
    public enum ReadOnlyRegistrySubKey
    {
        READREG_ESP,
        READREG_EIR,
    }
}
