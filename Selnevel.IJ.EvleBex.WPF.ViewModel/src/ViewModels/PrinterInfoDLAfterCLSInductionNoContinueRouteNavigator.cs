/*
 * After printer info download reached from CLS induction, when not continuing, the route always
 * leads to interface selection for unique products, whatever command or result came before.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// MSetupプリンター情報取得後のNavigator：CLSマニュアルからの遷移で、継続しない場合に使用する
    /// </summary>
    internal class PrinterInfoDLAfterCLSInductionNoContinueRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
           return "SelectIFForUniqueProductsViewModel";
        }
    }
}
