namespace Selnevel.IJ.EvleBex.WPF.App.Properties
{
    /// <summary>
    /// ViewModelで使用する設定情報へのアクセスを定義するインターフェース
    /// </summary>
    public interface IViewModelSettings
    {
        /// <summary>
        /// Gets or sets 接続成功画面表示時間 msec
        /// </summary>
        int WaitTimeForConnectionSuccess { get; set; }

        /// <summary>
        /// Gets or sets 外部印刷機検知用プリンタ検知デフォルト値
        /// </summary>
        int TimeoutForPrinterSearchAfterCLS { get; set; }

        /// <summary>
        /// Gets or sets 外部印刷機検知用プリンタ検知デフォルト値(プリンタ再起動時)
        /// </summary>
        int TimeoutForPrinterSearchAfterCLSWithRebootPrinter { get; set; }

        /// <summary>
        /// Gets or sets チャネル変更時にプリンタ検知に失敗した場合のタイムアウト時間
        /// </summary>
        int TimeoutForPrinterSearchAfterChangePCSsid { get; set; }

        /// <summary>
        /// Gets or sets ネットワークプリンタの場合にプリンタ検知に失敗した場合のタイムアウト時間
        /// </summary>
        int TimeoutForNetworkPrinter { get; set; }

        /// <summary>
        /// Gets or sets ap_pass_checkの間隔 ms
        /// </summary>
        int WaitTimeForApPassCheck { get; set; }

        /// <summary>
        /// Gets or sets Win7 ドライバインストールのプログレスバーImport検証表示時間msec
        /// </summary>
        int WaitTimeForDriverInstallProgressForWin7 { get; set; }

        /// <summary>
        /// Gets or sets Win8以降 ドライバインストールのプログレスバーImport検証表示時間 msec
        /// </summary>
        int WaitTimeForDriverInstallProgressForWin8Later { get; set; }

        /// <summary>
        /// Gets or sets ドライバインストール時 ３．キュー作成 プログレスバー検証表示時間 msec
        /// </summary>
        int WaitTimeForQueueCreatingProgress { get; set; }

        /// <summary>
        /// Gets or sets ドライバインストール終了時の間隔 msec
        /// </summary>
        int WaitTimeForEndProgress { get; set; }

        /// <summary>
        /// Gets or sets インタレースビットクリアのタイムアウト時間 msec
        /// </summary>
        int TimeoutForIVEC { get; set; }

        /// <summary>
        /// Gets or sets USB接続指南ダイアログを表示する時間 msec
        /// </summary>
        int TimerForUSBConnectManualDlg { get; set; }

        /// <summary>
        /// Gets or sets プリンタ検出フェーズでの全てのプリンターデバイスを検索する時間 msec
        /// </summary>
        int TimeoutForSearchAllPrinters { get; set; }

        /// <summary>
        /// Gets or sets 画面表示で、Low, Middle, Highの区分を分ける一定値
        /// </summary>
        int RadioAntennaLevelLow { get; set; }
        /// <summary>
        /// Gets or sets 画面表示で、Low, Middle, Highの区分を分ける一定値
        /// </summary>
        int RadioAntennaLevelHigh { get; set; }
    }
}
