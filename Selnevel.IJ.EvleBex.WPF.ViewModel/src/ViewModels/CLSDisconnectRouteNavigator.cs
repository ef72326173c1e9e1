/*
 * After the CLS disconnect screen, the route always leads to the TRL web manual, the same end
 * point as CLS failure.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// CLS断操作に関するRouteNavigator
    /// </summary>
    internal class CLSDisconnectRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            return "WebTRLManualViewModel";
        }
    }
}
