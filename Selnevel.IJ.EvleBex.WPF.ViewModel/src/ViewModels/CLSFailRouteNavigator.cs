/*
 * CLS failure always hands over to the TRL web manual, with no check of the last command or
 * process result.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// CLSの失敗に関するRouteNavigator
    /// </summary>
    internal class CLSFailRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            return "WebTRLManualViewModel";
        }
    }
}
