/*
 * Always moves from the power supply check to the full printer search, whichever command or result
 * came before.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// 電源確認ページから、プリンター探すに行くRouteNavigator
    /// </summary>
    internal class CheckPowerSupplyRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            return "SearchFullPrinterViewModel";
        }
    }
}
