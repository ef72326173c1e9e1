/*
 * Routes from the search success screen by the last command in ActivityHistory: yes goes to the
 * printer information download, no goes to common-products selection, and the popup and Connect
 * commands go to the two post-induction download variants.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SearchFullPrinterSuccess ナビゲータ
    /// </summary>
    public class SearchFullPrinterSuccessRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // An empty history gives a null name, which falls to default and yields null.
            switch (ActivityHistory.LastCommandAsClone?.CommandName)
            {
                // はい
                case CommandNames.InnerGotoNext:
                    return @"PrinterInfoDLViewModel";

                // いいえ
                case CommandNames.OtherPrinter:
                    return @"SelectIFForCommonProductsViewModel";

                case CommandNames.OtherConnectIFInPopup:
                    return @"PrinterInfoDLAfterCLSInductionNoContinueViewModel";

                case CommandNames.Connect:
                    return @"PrinterInfoDLAfterCLSInductionViewModel";


                default:
                    return null;
            }
        }
    }
}
