/*
 * Routes the status check that runs after the arrival error with recheck off. It uses the last
 * command and, for automatic moves, a boolean process result.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// 到着確認スキップ後ステータス取得のルールです(再チェックオフ）
    /// </summary>
    internal class GetDeviceStatusAfterSecondCheckOffRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            switch (ActivityHistory.LastCommandAsClone.CommandName) {
                case "AutoNavigateCommand":
                    // A boxed true returns null. False or any other value breaks out and falls to
                    // the end, so false leads to GetDeviceStatusForSubScriptionViewModel.
                    if (ActivityHistory.LastProcessAsClone.ProcessResult.Equals(true)) {
                        return null;
                    }
                    break;
                case "InnerGotoNextCommand":
                    return "ArrivalErrorNotifySecondViewModel";
                default:
                    return null;
            }
            return "GetDeviceStatusForSubScriptionViewModel";
        }
    }
}
