/*
 * Routes the wired target-printer search once it finishes by itself. Success leads to the success
 * screen, and any other result leads to the wired failure screen.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// 有線プリンター探すからの遷移のルールです。
    /// </summary>
    internal class SearchTargetWiredPrinterRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            string command = ActivityHistory.LastCommandAsClone.CommandName;
            // The result is read before the command is checked, so a missing last process throws
            // even when the command is not AutoNavigateCommand.
            object processResult = ActivityHistory.LastProcessAsClone.ProcessResult;
            if (command == "AutoNavigateCommand") {
                if (processResult.Equals(ViewProcessResult.Success)) {
                    return "SearchTargetWiredPrinterSuccessViewModel";
                }
                return "SearchWiredPrinterFailViewModel";
            }
            return null;
        }
    }
}
