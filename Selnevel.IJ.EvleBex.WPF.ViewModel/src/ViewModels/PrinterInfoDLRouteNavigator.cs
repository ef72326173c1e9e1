/*
 * Maps the connection method chosen after printer info download to the next screen. Wireless and
 * wired share the network connection check, and the other-interface and automatic moves share
 * unique-product interface selection.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// MSetupプリンター情報取得後のNavigator
    /// </summary>
    internal class PrinterInfoDLRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            // No null-conditional is used here, so a missing last command throws instead of
            // returning null.
            switch (ActivityHistory.LastCommandAsClone.CommandName) {
                case "ConnectByWirelessCommand":
                    return "ConnectionCheckForNWPrinterViewModel";
                case "ConnectByUSBCommand":
                    return "ConnectionCheckForUSBPrinterViewModel";
                case "ConnectByWiredCommand":
                    return "ConnectionCheckForNWPrinterViewModel";
                case "OtherConnectIFCommand":
                    return "SelectIFForUniqueProductsViewModel";
                case "AutoNavigateCommand":
                    return "SelectIFForUniqueProductsViewModel";
                default:
                    break;
            }
            // Any command not listed breaks out of the switch and ends here with null.
            return null;
        }
    }
}
