/*
 * Routes after the printer search via SSID selection: only ViewProcessResult.AllSucceed from the
 * base navigator's last process reaches connection success, and anything else goes to the PC SSID
 * change step.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SearchPrinterAfterCLSViaSelectSsid ナビゲータ
    /// </summary>
    public class SearchPrinterAfterCLSViaSelectSsidRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // The reboot variant inherits this logic without overriding it.
            if (LastProcess?.ProcessResult is ViewProcessResult viewResult && viewResult == ViewProcessResult.AllSucceed)
            {
                // 成功
                return @"CLSConnectionSuccessViewModel";
            }
            else
            {
                // 失敗
                return @"CLSChangePCSsidViewModel";
            }
        }
    }
}
