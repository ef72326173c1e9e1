namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// ポップアップの種類管理(Step2)
    /// </summary>
    public enum PopupType
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty = 0,

        /// <summary>
        /// 画面表示
        /// </summary>
        Processing = 1,

        /// <summary>
        /// モバイルホットスポットの接続手法に同意して再セットアップを続ける
        /// </summary>
        ClSConfirmConnectMethodSetup = 2,

        /// <summary>
        /// モバイルホットスポットに一時的に接続を切り替えてこのままセットアップを続ける
        /// </summary>
        ClSConfirmConnectContinueSetup = 3,

        /// <summary>
        /// Wi-Fiがオフ状態ですので、MACOSのWi-Fi設定でご確認ください。
        /// </summary>
        NicDiable = 4,

        /// <summary>
        /// ネットワークの探知に失敗しました。
        /// </summary>
        ConnectionFail = 5,

        /// <summary>
        /// ネットワーク情報を検知できましたので、PCから接続するネットワーク情報を選択してください。
        /// </summary>
        SelectSsidApSearch = 6,

        /// <summary>
        /// プリンターが対応してない周波数のネットワークが選択されたので、他のネットワークを選択してください。
        /// </summary>
        SelectSsid5GHz = 7,

        /// <summary>
        /// 選択したネットワークはMACASに未接続となっているので、MACOSのWi-Fi設定から接続したいネットワークに接続後、ブラウザで更新してください。
        /// </summary>
        SelectSsidNotConnected = 8,

        /// <summary>
        /// Error
        /// </summary>
        SearchWithIPFail = 9,

        /// <summary>
        /// Error
        /// </summary>
        SearchWithIPFail_UnsupportDevice = 10,

        /// <summary>
        /// ドライバー名、キュー名を変更してよいかどうか
        /// </summary>
        ClSConfirmPrinterNameSetup = 11,

        /// <summary>
        /// Mac OS Monterey インストール処理エラー
        /// </summary>
        InstallError = 12,

        /// <summary>
        /// 共通情報取得、ダウンロードチェック " ダウンロドをキャンセルしますか？"
        /// </summary>
        CommonDownloadCancel = 13,

        /// <summary>
        /// 機種別情報取得、ダウンロードチェック  " ダウンロドをキャンセルしますか？"
        /// </summary>
        UniqueDownloadCancel = 14,

        /// <summary>
        /// インストール前ダウンロードエラー(初回)
        /// </summary>
        CommonDownloadError = 15,

        /// <summary>
        /// インストール前ダウンロードエラー(初回以外)
        /// </summary>
        UniqueDownloadError = 16,

        /// <summary>
        /// SmartGS//デバイスエラー
        /// </summary>
        DeviceStatusError = 17,

        /// <summary>
        /// SmartGS時の注意喚起ダイアログ
        /// </summary>
        SmartGSCaution = 18,

        /// <summary>
        /// TargetPrinterのプリンター能力情報取得失敗で無線LANマッチ
        /// </summary>
        PrinterInfoDownloadError = 19,

        /// <summary>
        /// TargetPrinterのプリンター能力情報取得失敗でCLS後処理
        /// </summary>
        PrinterInfoDownloadErrorAfterCLS = 20,

        /// <summary>
        /// 接続で有線を選択した後の再セットアップへの遷移
        /// </summary>
        WiredConfirmConnectMethodSetup = 21,

        /// <summary>
        /// 接続で無線を選択した後の再セットアップへの遷移
        /// </summary>
        WirelessConfirmConnectMethodSetup = 22,

        /// <summary>
        /// 接続でUSBを選択した後の再セットアップへの遷移
        /// </summary>
        USBConfirmConnectMethodSetup = 23,

        /// <summary>
        /// ネットワーク切り替えを実施しますか？
        /// </summary>
        ConfirmNWSetup = 24,

        /// <summary>
        /// モバイルホットスポットを検出しません
        /// </summary>
        CheckChangePCSsid = 25,

        /// <summary>
        /// パスワード総当たりチェック
        /// </summary>
        SsidAutoPasswordCheck = 26,

        /// <summary>
        /// パスワードを入力させる
        /// </summary>
        InputPassword = 27,

        /// <summary>
        /// 共通EULA
        /// </summary>
        CommonEULA = 28,

        /// <summary>
        /// 誘導：無線LAN対応確認後
        /// </summary>
        WiFiInfraInduction = 29,

        // Names the registration rows, the window and the analytics use for the same popups (same screen ids).
        Busy = Processing,
        Progress = Processing,
        EULATransition = CommonEULA,
        CLSConfirmConnect = ClSConfirmConnectMethodSetup,
        DetectCLS = ClSConfirmConnectMethodSetup,
        WiredCLSConfirmConnect = ClSConfirmConnectContinueSetup,
        MoveToWredSearchPrinterDialog = ClSConfirmConnectContinueSetup,
        CLSConfirmPrinterName = ClSConfirmPrinterNameSetup,
        DetectCLSPrinter = ClSConfirmPrinterNameSetup,
        NicDisable = NicDiable,
        InvalidNicEnvironment = NicDiable,
        ConnectCheckReattemptSupport = ConnectionFail,
        IPSearchFail = SearchWithIPFail,
        SearchingWithIPAddressNetworkAccessError = SearchWithIPFail,
        IPSearchFailUnsupport = SearchWithIPFail_UnsupportDevice,
        SearchingWithIPAddressMultiDetectionError = SearchWithIPFail_UnsupportDevice,
        DriverInstallError = InstallError,
        InstallDrvFail = InstallError,
        CommonDLStopConfirm = UniqueDownloadCancel,
        DLError = UniqueDownloadError,
        PrinterInfoDLUniqueDownloadError = PrinterInfoDownloadError,
        PrinterInfoDLAfterCLSUniqueDownloadError = PrinterInfoDownloadErrorAfterCLS,
        PrinterInfoDLError = PrinterInfoDownloadErrorAfterCLS,
        GetDeviceStatusError = DeviceStatusError,
        SmartGSDLError = DeviceStatusError,
        CautionDialog = SmartGSCaution,
        WiredConfirmConnectMethod = WiredConfirmConnectMethodSetup,
        DetectWiredLanPrinter = WiredConfirmConnectMethodSetup,
        WirelessConfirmConnectMethod = WirelessConfirmConnectMethodSetup,
        DetectWiFiPrinter = WirelessConfirmConnectMethodSetup,
        USBConfirmConnectMethod = USBConfirmConnectMethodSetup,
        DetectUSBPrinter = USBConfirmConnectMethodSetup,
        ProcessingForPassCheck = SsidAutoPasswordCheck
    }
}
