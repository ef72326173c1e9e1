/*
 * Routes from the PC SSID change step by the base navigator's last process result: only
 * ViewProcessResult.AllSucceed continues to the printer search, and anything else returns to the
 * original SSID screen.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// CLSChangePCSsid ナビゲータ
    /// </summary>
    public class CLSChangePCSsidRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // A missing process, a null result or a non-enum value fails the type pattern and
            // takes the failure branch.
            if (LastProcess?.ProcessResult is ViewProcessResult viewResult && viewResult == ViewProcessResult.AllSucceed)
            {
                // 成功
                return @"CLSSearchPrinterAfterChangePCSsidViewModel";
            }
            else
            {
                // 失敗
                return @"CLSReturnPCSsidViewModel";
            }
        }
    }
}
