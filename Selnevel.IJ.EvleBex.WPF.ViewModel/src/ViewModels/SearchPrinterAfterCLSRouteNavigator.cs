/*
 * Ends the post-CLS printer search. A Success result shows the CLS connection success screen,
 * anything else the CLS failure screen, and the command is never checked.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// CLS後のプリンター探すに遷移するRouteNavigator
    /// </summary>
    internal class SearchPrinterAfterCLSRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            // The cast throws on null or on a value that is not a ViewProcessResult.
            if ((ViewProcessResult) LastProcess.ProcessResult == ViewProcessResult.Success) {
                return "CLSConnectionSuccessViewModel";
            }
            return "CLSFailViewModel";
        }
    }
}
