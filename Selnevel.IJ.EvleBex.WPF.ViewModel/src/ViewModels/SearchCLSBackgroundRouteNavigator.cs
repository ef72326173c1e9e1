/*
 * Routes the actions available while CLS analysis runs in the background. Choosing another printer
 * and letting it end in an automatic move both lead to the TRL web manual.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// CLS分析中の操作に関するRouteNavigator
    /// </summary>
    internal class SearchCLSBackgroundRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            // A null last command reaches default and returns null instead of throwing.
            switch (ActivityHistory.LastCommandAsClone?.CommandName) {
                // Setting the target goes through printer info download first, while a direct
                // connect goes straight to the CLS connection screen.
                case "SetTargetAndConnectCommand":
                    return "PrinterInfoDLAfterCLSInductionViewModel";
                case "ConnectCommand":
                    return "CLSConnectionViewModel";
                case "ConnectOtherPrinterCommand":
                    return "WebTRLManualViewModel";
                case "OtherConnectIFCommand":
                    return "SelectIFForUniqueProductsViewModel";
                case "AutoNavigateCommand":
                    return "WebTRLManualViewModel";
                default:
                    return null;
            }
        }
    }
}
