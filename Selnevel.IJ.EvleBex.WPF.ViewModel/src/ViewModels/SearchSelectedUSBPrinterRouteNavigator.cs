/*
 * Picks the screen after the USB printer search from the result array of the StartupProcess entry.
 * An array holding both Success and true leads to USB device detection; anything else leads to the
 * wait-for-connection screen.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// USBプリンター探し終わり後のNavigator
    /// </summary>
    internal class SearchSelectedUSBPrinterRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            // First throws if no StartupProcess entry exists, and a non-array result becomes null
            // here.
            object[] startupProcessResults =
                ActivityHistory.LastProcessListAsClone.First(vp => vp.ProcessName == "StartupProcess").ProcessResult as
                    object[];

            startupProcessResults.First(res => res is bool);

            // Position does not matter. For example, {true, Success} goes to
            // DetectUSBDeviceViewModel, and {Success, false} goes to WaitConnectUSBViewModel.
            if (startupProcessResults.Contains(ViewProcessResult.Success) && startupProcessResults.Contains(true)) {
                return "DetectUSBDeviceViewModel";
            }
            return "WaitConnectUSBViewModel";
        }
    }
}
