/*
 * Routes after the N:80 check by a boolean process result. True leads to interface selection for
 * unique products, and false to interface selection for common products.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// N:80で非ユニーク商品と判断されたら遷移するNavigator
    /// </summary>
    internal class InductionToTRLRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            // The unboxing cast throws on a null or non-bool result.
            if ((bool) ActivityHistory.LastProcessAsClone.ProcessResult) {
                return "SelectIFForUniqueProductsViewModel";
            }
            return "SelectIFForCommonProductsViewModel";
        }
    }
}
