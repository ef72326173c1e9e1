namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// 接続IF(インフラ・ダイレクト含む)
    /// </summary>
    public enum ConnectAllIF
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty = 0,

        /// <summary>
        /// USB
        /// </summary>
        Usb = 1,

        /// <summary>
        /// 有線
        /// </summary>
        Wired = 2,

        /// <summary>
        /// 無線：インフラ
        /// </summary>
        WifiInfra = 3,

        /// <summary>
        /// 無線：ダイレクト
        /// </summary>
        WifiDirect = 4,

        // Names the use cases use for the same values.
        USB = Usb,
        WIRED = Wired,
        WiFi = WifiInfra,
        DIRECT = WifiDirect
    }
}
