namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// WCKEY存在情報
    /// </summary>
    public enum IsWCKeyExist
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty = 0,

        /// <summary>
        /// 存在
        /// </summary>
        Yes = 1,

        /// <summary>
        /// 非存在
        /// </summary>
        No = 2
    }
}
