/*
 * Routes after sending settings via SSID selection, using an object array from the base
 * navigator's last process: slot 0 must be ViewProcessResult.AllSucceed, and slot 1 then picks the
 * ViaSelectSsid search with or without reboot detection.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// CLSSendSettingsViaSelectSsid ナビゲータ
    /// </summary>
    public class CLSSendSettingsViaSelectSsidRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            var resultValues = LastProcess.ProcessResult as object[];
            // ElementAtOrDefault returns null past the end, so a null or empty array compares
            // unequal and fails.
            if (resultValues?.ElementAtOrDefault(0) as ViewProcessResult? == ViewProcessResult.AllSucceed)
            {
                // Example: [AllSucceed, true] gives the reboot search.
                bool canBootSearch = (resultValues?.ElementAtOrDefault(1) as bool?) == true;
                if (canBootSearch)
                {
                    // 本体再起動を検知可能
                    return @"SearchPrinterAfterCLSViaSelectSsidWithPrinterRebootViewModel";
                }
                else
                {
                    // 本体再起動を検知不可能: false and null both lead here.
                    return @"SearchPrinterAfterCLSViaSelectSsidViewModel";
                }
            }
            else
            {
                return @"CLSFailViewModel";
            }
        }
    }
}
