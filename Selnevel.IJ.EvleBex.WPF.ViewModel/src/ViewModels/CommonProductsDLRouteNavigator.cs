/*
 * Routes the non-unique product download once it finishes by itself. Success leads to the EULA,
 * any other result to the download-canceling screen, and other commands give null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// 非ユニーク商品ＤＬからのNavigator
    /// </summary>
    internal class CommonProductsDLRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            string command = ActivityHistory.LastCommandAsClone.CommandName;
            // This is read before the command check, so a missing last process throws even for a
            // non-automatic command.
            object processResult = ActivityHistory.LastProcessAsClone.ProcessResult;
            if (command == "AutoNavigateCommand") {
                if (processResult.Equals(ViewProcessResult.Success)) {
                    return "EulaViewModel";
                }
                return "CommonProductsDLCancelingViewModel";
            }
            return null;
        }
    }
}
