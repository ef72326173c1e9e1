/*
 * Sending CLS settings leads to the post-CLS printer search on success and to the CLS failure
 * screen otherwise, whatever the command was.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// CLS設定送信に関するRouteNavigator
    /// </summary>
    internal class CLSSendSettingsRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            // A null or non-enum result makes this cast throw instead of falling through to
            // failure.
            if ((ViewProcessResult) LastProcess.ProcessResult == ViewProcessResult.Success) {
                return "SearchPrinterAfterCLSViewModel";
            }
            return "CLSFailViewModel";
        }
    }
}
