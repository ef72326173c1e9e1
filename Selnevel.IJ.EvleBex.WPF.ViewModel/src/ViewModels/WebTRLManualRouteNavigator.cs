/*
 * After the network TRL web manual, a true process result goes to the targeted wireless search and
 * false goes to the general wireless search.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// WebTRLマニュアルからのNavigator NWの場合
    /// </summary>
    internal class WebTRLManualRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            // A null or non-bool result throws at this cast.
            if ((bool) ActivityHistory.LastProcessAsClone.ProcessResult) {
                return "SearchTargetWirelessPrinterViewModel";
            }
            return "SearchWirelessPrinterViewModel";
        }
    }
}
