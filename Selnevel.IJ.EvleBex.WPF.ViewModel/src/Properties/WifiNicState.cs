namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// Wifiアダプターの状態
    /// </summary>
    public enum WifiNicState
    {
        /// <summary>
        /// nashi
        /// </summary>
        Empty = 0,

        /// <summary>
        /// Nic無
        /// </summary>
        NoNics = 1,

        /// <summary>
        /// NIC有(Enable)
        /// </summary>
        Enable = 2,

        /// <summary>
        /// NIC有(Disable)
        /// </summary>
        Disable = 3,

        /// <summary>
        /// NIC接続済み
        /// </summary>
        Connected = 4,

        // Names the route navigators and use cases use for the same values.
        WifiInfraOff = Disable,
        WIFI_CONNECT = Connected,
        enable_and_connected = Connected,
        enable_not_connected = Enable,
        exist_disable = Disable,
        not_exist_disable = NoNics
    }

    /// <summary>
    /// Wifi、USB判定結果
    /// </summary>
    public enum WifiOrUsbDeterminationResult
    {
        /// <summary>
        /// nashi
        /// </summary>
        Empty = 0,

        /// <summary>
        /// 無線LAN画像と判定
        /// </summary>
        WifiInduction = 1,

        /// <summary>
        /// USB画像と判定
        /// </summary>
        UsbInduction = 2,

        /// <summary>
        /// 判定不能→各OSのデフォルト対応言語の画像と判定
        /// </summary>
        Indeterminant = 3
    }
}
