namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS
{
    /// <summary>
    /// インク繰り返し表示情報
    /// </summary>
    public interface ISmartGSInkInfoData
    {
        /// <summary>
        /// インク名
        /// </summary>
        string InkColorName { get; set; }

        /// <summary>
        /// インク状態
        /// </summary>
        string InkStatus { get; set; }

        /// <summary>
        /// 順番
        /// </summary>
        int InkOrder { get; set; }

        /// <summary>
        /// インク表示サイズ（インク番号）
        /// </summary>
        string InkImageStr { get; set; }

        /// <summary>
        /// インク表示サイズパス
        /// </summary>
        string InkImagePath { get; set; }

    }
}
