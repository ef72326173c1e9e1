/*
 * Routes after the wired target printer search: for AutoNavigate, a last process result equal to
 * ViewProcessResult.AllSucceed gives success and anything else gives failure; other commands yield
 * null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SearchTargetWiredPrinter ナビゲータ
    /// </summary>
    public class SearchTargetWiredPrinterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            var viewCommand = ActivityHistory.LastCommandAsClone;
            var processresult = ActivityHistory.LastProcessAsClone.ProcessResult;

            if (viewCommand.CommandName == CommandNames.AutoNavigate)
            {
                // Equals is called on the result itself, so a boxed enum with the same value
                // matches, while a null result throws.
                if (processresult.Equals(ViewProcessResult.AllSucceed))
                {
                    return @"SearchTargetWiredPrinterSuccessViewModel";
                }
                else
                {
                    return @"SearchWiredPrinterFailViewModel";
                }
            }
            return null;
        }
    }
}
