namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// プリンターの対応インタフェース情報
    /// </summary>
    public enum SupportIF
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty = 0,

        /// <summary>
        /// 無し
        /// </summary>
        None = 1,

        /// <summary>
        /// USB
        /// </summary>
        Usb = 2,

        /// <summary>
        /// 有線
        /// </summary>
        Wired = 3,

        /// <summary>
        /// 無線
        /// </summary>
        Wireless = 4,

        // Names the use cases and views use for the same values.
        NONE = None,
        USB = Usb,
        WiFi = Wireless,
        Wifi = Wireless,
        Inf = Wireless,
        WiredLan = Wired,
        Lan = Wired
    }
}
