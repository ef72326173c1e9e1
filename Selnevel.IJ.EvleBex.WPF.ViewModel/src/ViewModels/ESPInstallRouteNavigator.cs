/*
 * The ESP install screen always continues to the power supply check, matching the GA variant, with
 * no check of command or result.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// ESPインストール画面から、電源チェック画面に行くRouteNavigator
    /// </summary>
    internal class ESPInstallRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            return "CheckPowerSupplyViewModel";
        }
    }
}
