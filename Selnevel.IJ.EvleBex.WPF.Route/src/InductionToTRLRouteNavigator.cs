/*
 * Chooses between the unique-products and common-products interface selection from the boolean
 * result of the last process in ActivityHistory.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// InductionToTRL ナビゲータ
    /// </summary>
    public class InductionToTRLRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // The unboxing cast expects a boxed bool; a null or non-bool result throws rather than
            // choosing a branch.
            if ((bool)ActivityHistory.LastProcessAsClone.ProcessResult)
            {
                // 対象UTI仕様確定機種のとき
                return @"SelectIFForUniqueProductsViewModel";
            }
            else
            {
                // 対象UTI仕様非確定機種のとき
                return @"SelectIFForCommonProductsViewModel";
            }
        }
    }
}
