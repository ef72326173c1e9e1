namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// AP認証方法
    /// </summary>
    public enum ApPassAuth
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty = 0,

        /// <summary>
        /// None
        /// </summary>
        None = 1,

        /// <summary>
        /// WPA/WPA2
        /// </summary>
        WpaWpa2 = 2,

        /// <summary>
        /// WPA3
        /// </summary>
        Wpa3 = 3,

        /// <summary>
        /// WPA2/WPA3
        /// </summary>
        Wpa2Wpa3 = 4,

        // Names the use cases and analytics use for the same values.
        Open = None,
        OPEN = None,
        Wpa_Wpa2 = WpaWpa2,
        WPA_WPA2 = WpaWpa2,
        WPA3 = Wpa3,
        WPA2_WPA3 = Wpa2Wpa3
    }
}
