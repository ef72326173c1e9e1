namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// Web掲載マニュアル用URLとWebマニュアルタイプ情報
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IMSetupWebManualURLInfo<T> where T : struct
    {
        /// <summary>
        /// Webマニュアルタイプ
        /// </summary>
        T ManualType { get; }

        /// <summary>
        /// 該当URL
        /// </summary>
        string Url { get; }

    }

}
