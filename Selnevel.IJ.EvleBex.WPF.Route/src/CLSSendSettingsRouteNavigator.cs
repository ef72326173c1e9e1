/*
 * Routes after sending settings, using an object array from the base navigator's last process:
 * slot 0 must be ViewProcessResult.AllSucceed, and slot 1 then picks the reboot-detecting search
 * or the plain one.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// CLSSendSettings ナビゲータ
    /// </summary>
    public class CLSSendSettingsRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            var resultValues = LastProcess.ProcessResult as object[];
            // A null, empty or mistyped array gives null here, which never equals AllSucceed, so
            // it fails.
            if (resultValues?.ElementAtOrDefault(0) as ViewProcessResult? == ViewProcessResult.AllSucceed)
            {
                // Only a boxed true counts: [AllSucceed, true] picks the reboot search, and
                // [AllSucceed] alone picks the plain one.
                bool canBootSearch = (resultValues?.ElementAtOrDefault(1) as bool?) == true;
                if (canBootSearch)
                {
                    // 本体再起動を検知可能
                    return @"SearchPrinterAfterCLSWithPrinterRebootViewModel";
                }
                else
                {
                    // 本体再起動を検知不可能
                    return @"SearchPrinterAfterCLSViewModel";
                }
            }
            else
            {
                return @"CLSFailViewModel";
            }
        }
    }
}
