/*
 * After the first arrival-error page, the route always goes to the status check with recheck off.
 * From there, the next command can lead to the second error page.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// 到着確認のエラーページ表示してから遷移のルールです。
    /// </summary>
    internal class ArrivalErrorNotifyFirstRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            return "GetDeviceStatusAfterSecondCheckOffViewModel";
        }
    }
}
