namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// 無線IFの接続方式
    /// </summary>
    public enum ConnectWifiIF
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty = 0,

        /// <summary>
        /// インフラ用
        /// </summary>
        Infra = 1,

        /// <summary>
        /// ダイレクト用
        /// </summary>
        Direct = 2
    }
}
