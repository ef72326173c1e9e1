/*
 * Chooses between the wireless printer search success and fail screens after automatic navigation,
 * using two entries found by name in the last process list. A CONTINUE startup result counts as
 * success. So does a TO_NEXT_STEP startup result paired with a true PreAutoNavigateProcess result.
 * Any other combination gives the fail screen, and non-automatic commands give null.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SearchWirelessPrinterViewModelからのルート
    /// </summary>
    public class SearchWirelessPrinterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 直前のコマンドに対する、次の画面の名前を取得する
        /// </summary>
        /// <returns>次の画面の名前</returns>
        public override string GetNextViewModelName()
        {
            ViewCommand lastCommand = ActivityHistory.LastCommandAsClone;
            // lastProcess holds the entry named StartupProcess, or null when the list has none.
            ViewProcess lastProcess = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == ViewModelProcessNameTypes.StartupProcess);
            // FirstOrDefault leaves this null when no PreAutoNavigateProcess entry was recorded.
            ViewProcess preAutoNavigate = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == ViewModelProcessNameTypes.PreAutoNavigateProcess);

            if(lastCommand.CommandName == ViewModelCommandNameTypes.AutoNavigateCommand)
            {
                // The is pattern rejects null and other types before the enum cast, so a missing
                // entry skips this branch.
                if (lastProcess?.ProcessResult is ViewProcessResult && (ViewProcessResult)lastProcess.ProcessResult == ViewProcessResult.CONTINUE)
                {
                    return ViewModelNameTypes.SearchWirelessPrinterSuccessViewModel;
                }
                else if (lastProcess?.ProcessResult is ViewProcessResult && (ViewProcessResult)lastProcess.ProcessResult == ViewProcessResult.TO_NEXT_STEP && preAutoNavigate?.ProcessResult is bool && (bool)preAutoNavigate.ProcessResult)
                {
                    return ViewModelNameTypes.SearchWirelessPrinterSuccessViewModel;
                }

                // Covers every remaining case, including absent entries and startup results other
                // than CONTINUE or TO_NEXT_STEP.
                return ViewModelNameTypes.SearchWirelessPrinterFailViewModel;
            }
            return null;
        }
    }
}
