/*
 * Routes from the Wi-Fi profile connection step by the base navigator's last process result: only
 * ViewProcessResult.AllSucceed goes to the success screen, and every other outcome goes to the
 * SSID return screen.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// CLSConnectWithWifiProfile ナビゲータ
    /// </summary>
    public class CLSConnectWithWifiProfileRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // No process, a null result or a result of another type all fall to the failure
            // branch.
            if (LastProcess?.ProcessResult is ViewProcessResult viewResult && viewResult == ViewProcessResult.AllSucceed)
            {
                // 成功
                return @"CLSConnectionSuccessViewModel";
            }
            else
            {
                // 失敗
                return @"CLSReturnPCSsidViewModel";
            }
        }
    }
}
