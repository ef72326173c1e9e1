/*
 * The reboot finish screen is a dead end: it returns an empty string, not null, whatever the last
 * command was.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// 終了センターからのRouteNavigator
    /// </summary>
    internal class FinishRebootPCRouteNavigator : RouteNavigatorBase {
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
