/*
 * Switches of the development modes, set from the start parameters by DebugMode and by the capture
 * windows, and read back for the window title and the trace log.
 */
namespace Selnevel.IJ.EvleBex.WPF.Debug.Properties
{
    /// <summary>
    /// デバッグ用設定クラス
    /// </summary>
    public static class DebugSettings
    {
        /// <summary>
        /// オフラインモード (リソースをオフラインパスから取得する)
        /// </summary>
        public static bool IsOfflineMode { get; set; }

        /// <summary>
        /// オフラインモードで参照するパス
        /// </summary>
        public static string OfflineModeFilePath { get; set; }

        /// <summary>
        /// デスクトップ用のSmartGS XMLを使用するモード
        /// </summary>
        public static bool IsSmartGSDesktopMode { get; set; }

        /// <summary>
        /// 画面キャプチャーモード
        /// </summary>
        public static bool IsCaptureMode { get; set; }
    }
}
