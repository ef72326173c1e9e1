/*
 * Picks the screen after the GA consent page from the last command. Agreeing leads to the GA ESP
 * install, and the select-OK inner command leads to the disagree screen.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// GA_同意ページからESPインストールに行くRouteNavigator
    /// </summary>
    internal class EspGARouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            // Because of the null-conditional, a missing last command reaches default and returns
            // null.
            switch (ActivityHistory.LastCommandAsClone?.CommandName) {
                case "AgreeCommand":
                    return "EspInstallGaViewModel";
                case "InnerCommandForSelectOk":
                    return "EspInstallDisagreeViewModel";
                default:
                    return null;
            }
        }

    }
}
