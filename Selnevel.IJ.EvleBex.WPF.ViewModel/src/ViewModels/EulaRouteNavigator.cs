/*
 * After the EULA, the inner command from the dialog chooses one of three routes. It can skip the
 * ESP consent and go to the power supply check, or show the consent in its normal or GA form.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    ///     EULAダイアログの処理ルール
    /// </summary>
    internal class EulaRouteNavigator : RouteNavigatorBase {
        /// <summary>
        ///     次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            // Unknown or missing commands return null.
            switch (ActivityHistory.LastCommandAsClone?.CommandName) {
                case "InnerGotoSkipEspCommand":
                    return "CheckPowerSupplyViewModel";
                case "InnerGotoShowEspCommand":
                    return "EspViewModel";
                case "InnerGotoShowGAEspCommand":
                    return "EspGAViewModel";
                default:
                    return null;
            }
        }
    }
}
