/*
 * Always routes to the unique-products interface selection; neither the command nor the process
 * result in ActivityHistory is read.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// PrinterInfoDLAfterCLSInductionNoContinue ナビゲータ
    /// </summary>
    public class PrinterInfoDLAfterCLSInductionNoContinueRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            return @"SelectIFForUniqueProductsViewModel";
        }
    }
}
