/*
 * Routes after the wired printer search using two entries looked up by name in the last process
 * list: the StartupProcess result decides, and when it is NotNeed the PreAutoNavigateProcess
 * result must also be true for success.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SearchWiredPrinter ナビゲータ
    /// </summary>
    public class SearchWiredPrinterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            var viewCommand = ActivityHistory.LastCommandAsClone;
            // FirstOrDefault leaves either entry null when missing, and the null-conditionals
            // below turn that into the failure route.
            var processStartup = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "StartupProcess");
            var processPreAutoNavigate = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "PreAutoNavigateProcess");

            if (viewCommand.CommandName == CommandNames.AutoNavigate)
            {
                // 成功 or 項目のないプリンタの場合
                if (processStartup?.ProcessResult is ViewProcessResult && (ViewProcessResult)processStartup?.ProcessResult == ViewProcessResult.AllSucceed)
                {
                    return @"SearchWiredPrinterSuccessViewModel";
                }
                else if (processStartup?.ProcessResult is ViewProcessResult && (ViewProcessResult)processStartup?.ProcessResult == ViewProcessResult.NotNeed)
                {
                    // Example: Startup NotNeed with PreAutoNavigate true succeeds; with false,
                    // null or a non-bool it falls to the failure return.
                    if (processPreAutoNavigate?.ProcessResult is bool && (bool)processPreAutoNavigate?.ProcessResult)
                    {
                        return @"SearchWiredPrinterSuccessViewModel";
                    }
                }

                return @"SearchWiredPrinterFailViewModel";

            }
            // Commands other than AutoNavigate yield null.
            return null;

        }
    }
}
