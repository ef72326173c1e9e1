/*
 * After printer info download on the CLS induction path, when continuing, the route always leads
 * to the CLS connection screen, without looking at the last command or result.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// MSetupプリンター情報取得後のNavigator：CLSマニュアルからの遷移で、継続する場合に使用する
    /// </summary>
    internal class PrinterInfoDLAfterCLSInductionRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
           return "CLSConnectionViewModel";
        }
    }
}
