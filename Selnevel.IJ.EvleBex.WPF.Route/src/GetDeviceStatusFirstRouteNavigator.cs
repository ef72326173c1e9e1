/*
 * On automatic navigation, a true last process result leads to ArrivalErrorNotifyFirstViewModel.
 * Any other result leads to the ROM auto-update status check, and other commands yield null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// 経緯確認ビューからの遷移
    /// </summary>
    public class GetDeviceStatusFirstRouteNavigator : RouteNavigatorBase
    {
        /// <inheritdoc/>
        public override string GetNextViewModelName()
        {
            // For AutoNavigateCommand, both the last command and a non-null process result must
            // exist, since neither is read null-conditionally. Only a boxed true passes
            // Equals(true).
            if (ActivityHistory.LastCommandAsClone.CommandName == ViewModelCommandNameTypes.AutoNavigateCommand)
            {
                // 第1回の紙検挿入有無の遷移確認
                if (ActivityHistory.LastProcessAsClone.ProcessResult.Equals(true))
                {
                    return ViewModelNameTypes.ArrivalErrorNotifyFirstViewModel;
                }
                else
                {
                    return ViewModelNameTypes.GetDeviceStatusForAutoRomUpdateViewModel;
                }
            }
            return null;
        }
    }
}
