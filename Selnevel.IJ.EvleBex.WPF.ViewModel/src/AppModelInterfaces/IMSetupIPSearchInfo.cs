using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// IP検索情報
    /// </summary>
    public interface IMSetupIPSearchInfo
    {
        /// <summary>
        /// IPアドレス
        /// </summary>
        string Address { get; }

        /// <summary>
        /// IP検索種別
        /// </summary>
        IPSearchType IpSearchType { get; }

        /// <summary>
        /// IP検索情報の更新
        /// </summary>
        /// <param name="address"></param>
        /// <param name="iPSearchType"></param>
        void UpdateIPSearchInfo(string address, IPSearchType iPSearchType);

        /// <summary>
        /// IP検索情報の初期化
        /// </summary>
        void ClearIPSearchInfo();

    }
}
