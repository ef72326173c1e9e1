namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// ViewModelリソース
    /// </summary>
    public static class ViewModelResources {
        #region const

        /// <summary>
        /// 取得できない文字列
        /// </summary>
        public static string NoItemString { get; set; } = "-";

        /// <summary>
        /// シリアル番号の上４桁
        /// </summary>
        public static string Upper4ofSerial { get; set; } = "****";



        /// <summary>
        ///無線LANパスワードフォーマットエラーのメッセージ文字列
        /// </summary>
        public static string MessageForPasswordFormatError { get; set; } = "MessageForPasswordFormatError";

        /// <summary>
        /// 無線LANパスワード不正エラーのメッセージ文字列
        /// </summary>
        public static string MessageForPasswordError { get; set; } = "MessageForPasswordError";

        /// <summary>
        /// 認証なし文字列
        /// </summary>
        public static string AuthNoneString { get; set; } = "AuthNoneString";

        /// <summary>
        /// WPA2(かWPA2でWPA混在)文字列
        /// </summary>
        public static string AuthWpa2String { get; set; } = "AuthWpa2String";



        /// <summary>
        /// 一括ダウンロード対象品目名
        /// </summary>
        public static string CommonCheckDownoadItemString { get; set; } = "CommonCheckDownoadItemString";

        /// <summary>
        /// 一括ダウンロード対象品目名
        /// </summary>
        public static string CommonDownloadingString { get; set; } = "CommonDownloadingString";

        /// <summary>
        /// 一括ダウンロード対象品目名
        /// </summary>
        public static string ModelCheckDownoadItemString { get; set; } = "ModelCheckDownoadItemString";

        /// <summary>
        /// 一括ダウンロード対象品目名
        /// </summary>
        public static string ModelDownloadingString { get; set; } = "ModelDownloadingString";

        /// <summary>
        /// ダウンロードと展開の進捗の分数話している時の文字列
        /// </summary>
        public static string DownloadProcessFractionString { get; set; } = "DownloadProcessFractionString";

        /// <summary>
        /// ドライバインストール
        /// </summary>
        public static string DriverInstallString { get; set; } = "DriverInstallString";

        /// <summary>
        /// MFPドライバ
        /// </summary>
        public static string MFPDriverString { get; set; } = "MFPDriverString";

        /// <summary>
        /// SFPドライバ
        /// </summary>
        public static string SFPDriverString { get; set; } = "SFPDriverString";




        /// <summary>
        /// SmartGS接続エラーの見出し用文字列
        /// </summary>
        public static string SmartGSConnectionErrorTitle { get; set; } = "SmartGSConnectionErrorTitle";

        /// <summary>
        /// SmartGS接続エラーの説明用文字列
        /// </summary>
        public static string SmartGSConnectionErrorDiscription { get; set; } = "SmartGSConnectionErrorDiscription";

        /// <summary>
        /// SmartGS接続エラーのボタン用文字列
        /// </summary>
        public static string SmartGSConnectionErrorButtonString { get; set; } = "SmartGSConnectionErrorButtonString";



        /// <summary>
        /// 機種到着未確認エラーの説明文字列
        /// </summary>
        public static string ArrivalErrorDiscriptionString { get; set; } = "ArrivalErrorDiscriptionString";

        /// <summary>
        /// MFPセットアップ結果完了時の文字列
        /// </summary>
        public static string SetupCompleteStringMFP { get; set; } = "SetupCompleteStringMFP";

        /// <summary>
        /// SFPセットアップ結果完了時の文字列
        /// </summary>
        public static string SetupCompleteStringSFP { get; set; } = "SetupCompleteStringSFP";

        /// <summary>
        /// デスクトップショートカット名
        /// </summary>
        public static string DesktopShortString { get; set; } = "DesktopShortString";

        /// <summary>
        /// スタートメニューのWebマニュアル
        /// </summary>
        public static string StartMenuWebManualString { get; set; } = "StartMenuWebManualString";

        /// <summary>
        /// スタートメニューのアプリダウンロード
        /// </summary>
        public static string StartMenuAppDLString { get; set; } = "StartMenuAppDLString";

        /// <summary>
        /// スタートメニューのもっと詳しくの文字列
        /// </summary>
        public static string StartMenuLearnMorePrinterString { get; set; } = "StartMenuLearnMorePrinterString";

        /// <summary>
        /// スタートメニューのマニュアルのフォルダー
        /// </summary>
        public static string StartMenuManualFolderString { get; set; } = "StartMenuManualFolderString";

        #endregion const
    }
}
