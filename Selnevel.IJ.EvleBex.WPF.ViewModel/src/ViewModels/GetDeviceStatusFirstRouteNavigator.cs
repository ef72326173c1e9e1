/*
 * First status check. An automatic move with a true result shows the first arrival-error page, and
 * any other result goes to the subscription status check.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// ステータス取得画面のルールです。
    /// </summary>
    internal class GetDeviceStatusFirstRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            string command = ActivityHistory.LastCommandAsClone.CommandName;
            if (command == "AutoNavigateCommand") {
                // Only a boxed true counts. False, or a value of another type, goes to the
                // subscription check, and a null result throws.
                if (ActivityHistory.LastProcessAsClone.ProcessResult.Equals(true)) {
                    return "ArrivalErrorNotifyFirstViewModel";
                }
                return "GetDeviceStatusForSubScriptionViewModel";
            }
            return null;
        }
    }
}
