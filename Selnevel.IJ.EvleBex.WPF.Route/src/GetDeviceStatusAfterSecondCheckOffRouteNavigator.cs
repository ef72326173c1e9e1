/*
 * Routes by last command. Automatic navigation continues to the ROM auto-update status check
 * unless the process reported true, in which case it returns null. A message box OK leads to
 * ArrivalErrorNotifySecondViewModel, and other commands return null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// 第２回先端センサー確認ビューからの遷移
    /// </summary>
    public class GetDeviceStatusAfterSecondCheckOffRouteNavigator : RouteNavigatorBase
    {
        /// <inheritdoc/>
        public override string GetNextViewModelName()
        {
            switch (ActivityHistory.LastCommandAsClone.CommandName)
            {
                case ViewModelCommandNameTypes.AutoNavigateCommand:
                    // Equals(true) matches only a boxed true. The last process and its result are
                    // accessed without null checks.
                    if (ActivityHistory.LastProcessAsClone.ProcessResult.Equals(true))
                    {
                        return null;
                    }
                    break;
                case ViewModelCommandNameTypes.InnerMessageBoxOkCommand:
                    return ViewModelNameTypes.ArrivalErrorNotifySecondViewModel;
                default:
                    return null;
            }

            // Reached only through the AutoNavigateCommand break, when the process result was
            // anything other than true.
            return ViewModelNameTypes.GetDeviceStatusForAutoRomUpdateViewModel;
        }
    }
}
