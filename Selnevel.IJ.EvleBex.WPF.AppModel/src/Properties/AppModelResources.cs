/*
 * Localized strings the app model needs, copied in by the application from its view resources.
 */
namespace Selnevel.IJ.EvleBex.WPF.AppModel.Properties
{
    public static class AppModelResources
    {
        /// <summary>
        /// プロキシ認証ダイアログのタイトル
        /// </summary>
        public static string ProxyTitle { get; set; }

        /// <summary>
        /// プロキシ認証ダイアログの説明
        /// </summary>
        public static string ProxyDescription { get; set; }

        /// <summary>
        /// デスクトップショートカット名の書式
        /// </summary>
        public static string DesktopShortString { get; set; }

        /// <summary>
        /// スタートメニューのアプリダウンロードショートカット名の書式
        /// </summary>
        public static string StartMenuAppDLString { get; set; }

        /// <summary>
        /// スタートメニューのマニュアルフォルダ名の書式
        /// </summary>
        public static string StartMenuManualFolderString { get; set; }

        /// <summary>
        /// スタートメニューのWebマニュアルショートカット名の書式
        /// </summary>
        public static string StartMenuWebManualString { get; set; }

        /// <summary>
        /// スタートメニューのプリンタ紹介ショートカット名の書式
        /// </summary>
        public static string StartMenuLearnMorePrinterString { get; set; }
    }
}
