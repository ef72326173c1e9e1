/*
 * Holds the address and search type of the latest IP search. UpdateIPSearchInfo records a pair
 * only when both parts are meaningful, and ClearIPSearchInfo resets to an empty address and
 * IPSearchType.None.
 */
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexObjects
{
    /// <summary>
    /// EvleBexGirdIPTextboxIPSearchInfo
    /// </summary>
    public class EvleBexIPSearchInfo : IMSetupIPSearchInfo
    {
        /// <summary>
        /// Ipアドレス
        /// </summary>
        public string Address { get; private set; } = string.Empty;

        /// <summary>
        /// IP検索種別
        /// </summary>
        public IPSearchType IpSearchType { get; private set; }

        /// <summary>
        /// アドレスに一致する情報を格納する
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="iPSearchType">IP検索種別</param>
        public void UpdateIPSearchInfo(string address, IPSearchType iPSearchType)
        {
            // A null or empty address, or a None type, leaves the stored pair untouched instead of
            // clearing it, so a failed search keeps the last good values until ClearIPSearchInfo
            // is called.
            if (string.IsNullOrEmpty(address) || (iPSearchType == IPSearchType.None))
            {
                return;
            }

            this.Address = address;
            this.IpSearchType = iPSearchType;
        }

        /// <summary>
        /// 格納されている情報をクリアする
        /// </summary>
        public void ClearIPSearchInfo()
        {
            this.Address = string.Empty;
            this.IpSearchType = IPSearchType.None;
        }
    }
}
