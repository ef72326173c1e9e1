/*
 * Routes from the printer information download by the last command in ActivityHistory: each
 * explicit connection command maps to its connection check, and AutoNavigate reads a two-slot
 * object array from the last process (USB driver present, network connection present) to pick the
 * next step.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// PrinterInfoDL ナビゲータ
    /// </summary>
    public class PrinterInfoDLRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            #region 分岐をやめるに際して残した分岐文
            // Wireless and wired both lead to the network printer check; unhandled commands yield
            // null.
            switch (ActivityHistory.LastCommandAsClone.CommandName)
            {
                // 無線接続
                case CommandNames.ConnectByWireless:
                    return @"ConnectionCheckForNWPrinterViewModel";

                // USB接続
                case CommandNames.ConnectByUSB:
                    return @"ConnectionCheckForUSBPrinterViewModel";

                // 有線接続
                case CommandNames.ConnectByWired:
                    return @"ConnectionCheckForNWPrinterViewModel";

                case CommandNames.OtherConnectIF:
                    return @"SelectIFForUniqueProductsViewModel";

                case CommandNames.AutoNavigate:
                    var processResult = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
                    // A non-null array needs at least two elements because the indexes are fixed;
                    // a null array leaves both flags null.
                    var hasUsbDriver = processResult?[0] as bool?;
                    var hasNetworkConnection = processResult?[1] as bool?;
                    // USB wins when both are true: [true, true] goes to USB detection, [false,
                    // true] goes to the device status step, and [null, null] goes to interface
                    // selection.
                    if (hasUsbDriver == true)
                    {
                        // USB接続である
                        return @"DetectUSBDeviceViewModel";
                    }
                    else if (hasNetworkConnection == true)
                    {
                        // ネットワーク接続である
                        return @"GetDeviceStatusForInitialSetupViewModel";
                    }
                    else
                    {
                        return @"SelectIFForUniqueProductsViewModel";
                    }

                default:
                    return null;
            }
            #endregion
        }
    }
}
