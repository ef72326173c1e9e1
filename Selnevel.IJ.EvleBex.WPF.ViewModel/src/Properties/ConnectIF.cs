namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// 接続IF(インフラ・ダイレクト除く
    /// </summary>
    public enum ConnectIF
    {
        /// <summary>
        /// nashi
        /// </summary>
        Empty = 0,

        /// <summary>
        /// USB
        /// </summary>
        Usb = 1,

        /// <summary>
        /// 無線
        /// </summary>
        Wifi = 2,

        /// <summary>
        /// 有線
        /// </summary>
        WiredLan = 3,

        // Names the statistics use for the same values.
        USB = Usb,
        WIFI_INFRA = Wifi,
        WIRED_INFRA = WiredLan
    }
}
