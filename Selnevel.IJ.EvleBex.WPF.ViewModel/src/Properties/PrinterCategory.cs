namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// プリンターの種別
    /// </summary>
    public enum PrinterCategory
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty = 0,

        /// <summary>
        /// MFP
        /// </summary>
        MFP = 1,

        /// <summary>
        /// SFP
        /// </summary>
        SFP = 2,

        // Name the use cases use for the same value.
        Unknown = Empty
    }
}
