namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS
{
    /// <summary>
    /// 注意喚起ファイル情報
    /// </summary>
    public interface ISmartGSCautionSet
    {
        /// <summary>
        /// テキスト文
        /// </summary>
        string Message { get; set; }

        /// <summary>
        /// 画像名
        /// </summary>
        string ImagePath { get; set; }
    }
}
