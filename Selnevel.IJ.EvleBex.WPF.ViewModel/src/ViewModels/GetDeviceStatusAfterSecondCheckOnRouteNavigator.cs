/*
 * After an arrival-error skip with recheck on, an automatic move always continues to the
 * subscription status check.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// 到着確認スキップ後ステータス取得のルールです(再チェックオン）
    /// </summary>
    internal class GetDeviceStatusAfterSecondCheckOnRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            string command = ActivityHistory.LastCommandAsClone.CommandName;
            // Any user command here yields null, so only the automatic move advances the flow.
            if (command == "AutoNavigateCommand") {
                return "GetDeviceStatusForSubScriptionViewModel";
            }
            return null;
        }
    }
}
