using Selnevel.IJ.EvleBex.WPF.App.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// ViewModelで使用する設定情報を提供するクラス
    /// DI構成の特殊性のため、このクラスは設定に関係しないプロパティを参照しないこと。
    /// </summary>
    public static class ViewModelSettings
    {
        /// <summary>
        /// Gets or sets 設定情報
        /// </summary>
        public static IViewModelSettings Settings { get; set; }

        /// <summary>
        /// Gets 接続成功画面表示時間 msec
        /// </summary>
        public static int WaitTimeForConnectionSuccess { get => Settings?.WaitTimeForConnectionSuccess ?? 3000; }

        /// <summary>
        /// Gets 外部印刷機検知用プリンタ検知デフォルト値
        /// </summary>
        public static int TimeoutForPrinterSearchAfterCLS { get => Settings?.TimeoutForPrinterSearchAfterCLS ?? 120000; }

        /// <summary>
        /// Gets 外部印刷機検知用プリンタ検知デフォルト値(プリンタ再起動時)
        /// </summary>
        public static int TimeoutForPrinterSearchAfterCLSWithRebootPrinter { get => Settings?.TimeoutForPrinterSearchAfterCLSWithRebootPrinter ?? 150000; }

        /// <summary>
        /// Gets チャネル変更時にプリンタ検知に失敗した場合のタイムアウト時間
        /// </summary>
        public static int TimeoutForPrinterSearchAfterChangePCSsid { get => Settings?.TimeoutForPrinterSearchAfterChangePCSsid ?? 20000;}

        /// <summary>
        /// Gets ネットワークプリンタの場合にプリンタ検知に失敗した場合のタイムアウト時間
        /// </summary>
        public static int TimeoutForNetworkPrinter { get => Settings?.TimeoutForNetworkPrinter ?? 60000; }

        /// <summary>
        /// Gets ap_pass_check の間隔ms
        /// </summary>
        public static int WaitTimeForApPassCheck { get => Settings?.WaitTimeForApPassCheck ?? 500; }

        /// <summary>
        /// Gets Win7 ドライバインストールのプログレスバーImport検証表示時間msec
        /// </summary>
        public static int WaitTimeForDriverInstallProgressForWin7 { get => Settings?.WaitTimeForDriverInstallProgressForWin7 ?? 300000; }

        /// <summary>
        /// Gets Win8以降 ドライバインストールのプログレスバーImport検証表示時間 msec
        /// </summary>
        public static int WaitTimeForDriverInstallProgressForWin8Later { get => Settings?.WaitTimeForDriverInstallProgressForWin8Later ?? 180000; }

        /// <summary>
        /// Gets ドライバインストール時 ３．キュー作成 プログレスバー検証表示時間 msec
        /// </summary>
        public static int WaitTimeForQueueCreatingProgress { get => Settings?.WaitTimeForQueueCreatingProgress ?? 120000; }

        /// <summary>
        /// Gets ドライバインストール終了時の間隔 msec
        /// </summary>
        public static int WaitTimeForEndProgress { get => Settings?.WaitTimeForEndProgress ?? 1500; }

        /// <summary>
        /// Gets インタレースビットクリアのタイムアウト時間 msec
        /// </summary>
        public static int TimeoutForIVEC { get => Settings?.TimeoutForIVEC ?? 60000; }
        
        /// <summary>
        /// Gets USB接続指南ダイアログを表示する時間 msec
        /// </summary>
        public static int TimerForUSBConnectManualDlg { get => Settings?.TimerForUSBConnectManualDlg ?? 180000; }

        /// <summary>
        /// Gets プリンタ検出フェーズでの全てのプリンターデバイスを検索する時間 msec
        /// </summary>
        public static int TimeoutForSearchAllPrinters { get => Settings?.TimeoutForSearchAllPrinters ?? 30000; }

        /// <summary>
        /// Gets 画面表示で、Low, Middle, Highの区分を分ける一定値
        /// </summary>
        public static int RadioAntennaLevelLow { get => Settings?.RadioAntennaLevelLow ?? 50; }

        /// <summary>
        /// Gets 画面表示で、Low, Middle, Highの区分を分ける一定値
        /// </summary>
        public static int RadioAntennaLevelHigh { get => Settings?.RadioAntennaLevelHigh ?? 80; }
    }
}
