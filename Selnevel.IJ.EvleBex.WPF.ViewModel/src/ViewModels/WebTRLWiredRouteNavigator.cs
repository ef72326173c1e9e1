/*
 * Wired counterpart of the network TRL navigator. True goes to the targeted wired search and false
 * to the general wired search; the command is ignored.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// WebTRLマニュアルからのNavigator(有線)
    /// </summary>
    internal class WebTRLWiredRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            // A non-bool result throws at this cast.
            if ((bool) ActivityHistory.LastProcessAsClone.ProcessResult) {
                return "SearchTargetWiredPrinterViewModel";
            }
            return "SearchWiredPrinterViewModel";
        }
    }
}
