/*
 * Routes the wireless target-printer search. An automatic move with Success goes to the success
 * screen, any other result goes to the wireless failure screen, and other commands get null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// 無線プリンター探すからの遷移のルールです。
    /// </summary>
    internal class SearchTargetWirelessPrinterRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            string command = ActivityHistory.LastCommandAsClone.CommandName;
            object processResult = ActivityHistory.LastProcessAsClone.ProcessResult;
            if (command == "AutoNavigateCommand") {
                // Equals on the boxed value treats every non-Success value as failure, even one of
                // another type. A null result throws here.
                if (processResult.Equals(ViewProcessResult.Success)) {
                    return "SearchTargetWirelessPrinterSuccessViewModel";
                }
                return "SearchWirelessPrinterFailViewModel";
            }
            return null;
        }
    }
}
