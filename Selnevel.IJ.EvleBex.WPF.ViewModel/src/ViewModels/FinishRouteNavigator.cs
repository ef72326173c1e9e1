/*
 * The finish screen ends the flow by returning an empty string for every command, the same as the
 * reboot finish screen.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// 終了センターからのRouteNavigator
    /// </summary>
    internal class FinishRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する。
        /// 次の画面はない。
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            return string.Empty;
        }
    }
}
