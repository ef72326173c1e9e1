/*
 * Routes the second arrival-error page by the button used. Plain next leads to the status check
 * with recheck off, and skipping the error leads to the status check with recheck on.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// 到着確認のエラーページで、NEXTボタンを押してから遷移のルールです。
    /// </summary>
    internal class ArrivalErrorNotifySecondRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            // Other commands, including names that differ only in letter case, return null.
            switch (ActivityHistory.LastCommandAsClone.CommandName) {
                case "InnerGotoNextCommand":
                    return "GetDeviceStatusAfterSecondCheckOffViewModel";
                case "InnerErrorSkipGotoNextCommand":
                    return "GetDeviceStatusAfterSecondCheckOnViewModel";
                default:
                    return null;
            }
        }
    }
}
