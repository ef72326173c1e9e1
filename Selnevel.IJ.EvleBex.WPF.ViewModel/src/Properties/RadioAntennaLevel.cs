namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// 電波強度
    /// </summary>
    public enum RadioAntennaLevel
    {
        /// <summary>
        /// 低
        /// </summary>
        Low,

        /// <summary>
        /// 中
        /// </summary>
        Middle,

        /// <summary>
        /// 高
        /// </summary>
        High
    }

}
