/*
 * Routes after the post-CLS printer search: only a last process result of
 * ViewProcessResult.AllSucceed reaches connection success, and anything else goes to the CLS
 * failure screen.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SearchPrinterAfterCLS ナビゲータ
    /// </summary>
    public class SearchPrinterAfterCLSRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // The reboot-detecting navigator derives from this class without overriding anything,
            // so it routes the same way.
            if (LastProcess?.ProcessResult is ViewProcessResult viewResult && viewResult == ViewProcessResult.AllSucceed)
            {
                // 成功
                return @"CLSConnectionSuccessViewModel";
            }
            else
            {
                // 失敗
                return @"CLSFailViewModel";
            }
        }
    }
}
