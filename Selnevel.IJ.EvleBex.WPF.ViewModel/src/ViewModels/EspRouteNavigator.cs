/*
 * Routes the non-GA consent page. Agreeing goes to ESP install, and the select-OK inner command
 * goes to the disagree screen shared with the GA variant.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// 同意ページからESPインストールに行くRouteNavigator
    /// </summary>
    internal class EspRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            // A null last command returns null instead of throwing.
            switch (ActivityHistory.LastCommandAsClone?.CommandName) {
                case "AgreeCommand":
                    return "EspInstallViewModel";
                case "InnerCommandForSelectOk":
                    return "EspInstallDisagreeViewModel";
                default:
                    return null;
            }
        }
    }
}
