namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// プリンターの対応ワイヤレスインタフェース情報
    /// </summary>
    public enum SupportWifiIF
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
        /// Infra
        /// </summary>
        Infra = 2,

        /// <summary>
        /// ダイレクト
        /// </summary>
        Direct = 3,

        // Names the use cases use for the same values.
        WifiLan = Infra,
        WifiDirect = Direct
    }
}
