/*
 * Routes after the selected USB printer search from the result array of the StartupProcess entry
 * in the last process list: AllSucceed together with a boolean true leads to USB detection, and
 * anything else leads to waiting for a USB connection.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SearchSelectedUSBPrinter ナビゲータ
    /// </summary>
    public class SearchSelectedUSBPrinterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            //チェックは甘いが2箇所で使わないので、この程度で。
            var processStartup = ActivityHistory.LastProcessListAsClone.First(vp => vp.ProcessName == @"StartupProcess");
            var resultsStartup = processStartup.ProcessResult as object[];
            var usbPortResult = resultsStartup.First(res => res is bool);
            // Contains compares boxed values: [AllSucceed, true] detects and [AllSucceed, false]
            // waits.
            if (resultsStartup.Contains(ViewProcessResult.AllSucceed)
                    && resultsStartup.Contains(true))
            {
                return @"DetectUSBDeviceViewModel";
            }
            else
            {
                // OKボタン押下
                return @"WaitConnectUSBViewModel";
            }
        }
    }
}
