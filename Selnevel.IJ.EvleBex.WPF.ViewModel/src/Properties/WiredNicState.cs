namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// 有線接続の状態
    /// </summary>
    public enum WiredNicState
    {
        /// <summary>
        /// 空文字
        /// </summary>
        Empty = 0,

        /// <summary>
        /// NICなし
        /// </summary>
        NoNics = 1,

        /// <summary>
        /// 有効
        /// </summary>
        Enable = 2,

        /// <summary>
        /// 無効状態
        /// </summary>
        Disable = 3,

        /// <summary>
        /// ケーブル抜けはせず、ネットワークに接続している
        /// </summary>
        Connected = 4,

        // Names the use cases use for the same values.
        enable_and_connected = Connected,
        enable_not_connected = Enable,
        exist_disable = Disable,
        not_exist_disable = NoNics
    }
}
