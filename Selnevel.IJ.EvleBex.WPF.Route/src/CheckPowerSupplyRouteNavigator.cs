/*
 * Routes after the power supply check by the last process result in ActivityHistory: a
 * WifiNicState of WifiInfraOff leads to enabling the wireless NIC, and any other value or type
 * leads to the full printer search.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// CheckPowerSupply ナビゲータ
    /// </summary>
    public class CheckPowerSupplyRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // プリンタのWi-Fi設定確認
            if (ActivityHistory.LastProcessAsClone.ProcessResult is WifiNicState wlanInfState
                && wlanInfState == WifiNicState.WifiInfraOff)
            {
                // Reached only for WifiInfraOff; LastProcessAsClone itself is read without a null
                // check.
                return @"WirelessNicEnableViewModel";
            }
            else
            {
                // プリンタを検索する
                return @"SearchFullPrinterViewModel";
            }
        }
    }
}
