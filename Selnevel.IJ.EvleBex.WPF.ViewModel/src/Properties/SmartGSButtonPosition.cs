namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// ボタンの位置情報
    /// </summary>
    public enum SmartGSButtonPosition
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty = 0,

        /// <summary>
        /// 左下
        /// </summary>
        Next = 1,

        /// <summary>
        /// 右下
        /// </summary>
        Cancel = 2,

        /// <summary>
        /// ダイアログ内
        /// </summary>
        Back = 3

    }
}
