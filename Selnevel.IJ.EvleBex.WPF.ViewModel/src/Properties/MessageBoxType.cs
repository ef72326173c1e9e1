namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// MessageBoxの種別
    /// </summary>
    public enum MessageBoxType
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty = 0,

        /// <summary>
        /// 非対応プリンタを検出：CLS種別
        /// </summary>
        DetectUnsupportedPrinterCLS = 1,

        /// <summary>
        /// 非対応プリンタを検出：USB種別
        /// </summary>
        DetectUnsupportedPrinterUSB = 2,

        /// <summary>
        /// ネットワークトラブルシュートガイド
        /// </summary>
        NetworkTroubleShootGuide = 3,

        /// <summary>
        /// WebManual推奨
        /// </summary>
        RecommendOpenUSBWebManual = 4,

        /// <summary>
        /// テスト印刷実施
        /// </summary>
        SendTestPrintData = 5,

        /// <summary>
        /// 使用許諾締結拒否
        /// </summary>
        DisagreeEULA = 6,

        /// <summary>
        /// PCから送られる情報"同意しない"
        /// </summary>
        DisagreeSendInfo = 7,

        /// <summary>
        /// 再検出時エラー
        /// </summary>
        ReDetectionDeviceError = 8,

        /// <summary>
        /// 送信情報14歳未満確認ダイアログ
        /// </summary>
        AskAgeForSendingInformation = 9,

        /// <summary>
        /// 初期プロセス直後のエラー
        /// </summary>
        InductWebManualAfterCLSFail = 10,

        // Names the registration rows and the analytics use for the same message boxes (same screen ids).
        CLSConnectTimeout = DetectUnsupportedPrinterCLS,
        DetectUnsupportModelCLS = DetectUnsupportedPrinterCLS,
        DetectUsbTimeout = DetectUnsupportedPrinterUSB,
        DetectUnsupportModelUSB = DetectUnsupportedPrinterUSB,
        CheckPrinterSecondTime = NetworkTroubleShootGuide,
        NWTroubleshootGuide = NetworkTroubleShootGuide,
        DetectUsbBackToAfterNwInit = RecommendOpenUSBWebManual,
        WebGuide = RecommendOpenUSBWebManual,
        UnfreezeInputFile = SendTestPrintData,
        CancelDLInEULA = DisagreeEULA,
        CancelDLInSendingInfoDetails = DisagreeSendInfo,
        ArrivalError = ReDetectionDeviceError
    }

}
