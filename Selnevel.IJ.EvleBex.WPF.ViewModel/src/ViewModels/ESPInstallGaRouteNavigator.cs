/*
 * The GA ESP install screen always goes on to the power supply check, whatever command or result
 * came before. The non-GA navigator has the same target.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// GA_ESPインストール画面から、電源チェック画面に行くRouteNavigator
    /// </summary>
    internal class ESPInstallGaRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            return "CheckPowerSupplyViewModel";
        }
    }
}
