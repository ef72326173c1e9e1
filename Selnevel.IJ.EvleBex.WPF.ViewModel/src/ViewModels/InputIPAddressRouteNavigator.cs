/*
 * Manual IP address entry always leads to the printer search by that address, with no check of the
 * last command or result.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// IPアドレス手動入力画面のルールです。
    /// </summary>
    internal class InputIPAddressRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            return "SearchPrinterWithIPAddressViewModel";
        }
    }
}
