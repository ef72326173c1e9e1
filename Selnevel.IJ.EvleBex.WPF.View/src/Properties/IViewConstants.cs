namespace Selnevel.IJ.EvleBex.WPF.View.Properties
{
    /// <summary>
    /// 埋め込み定数のインタフェース
    /// </summary>
    public interface IViewConstants
    {
        /// <summary>
        /// 画面遷移通知受信直後の画面遷移呼出し遅延処理開始時間
        /// </summary>
        int NotifyNavigateProcessingStartTime { get; }
        /// <summary>
        /// 画面遷移呼出し遅延処理の処理時間
        /// </summary>
        int NotifyNavigateProcessingTimespan { get; }
        /// <summary>
        /// 高信号レベル画像のパス
        /// </summary>
        string HIGH_SIGNAL_LEVEL_IMAGE { get; }
        /// <summary>
        /// 中信号レベル画像のパス
        /// </summary>
        string MIDDLE_SIGNAL_LEVEL_IMAGE { get; }
        /// <summary>
        /// 低信号レベル画像のパス
        /// </summary>
        string LOW_SIGNAL_LEVEL_IMAGE { get; }
    }
}
