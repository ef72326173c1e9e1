/*
 * Chooses between the SmartGS download screen and the first device status check from the last
 * process result only.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// 機器状態取得画面(初回用)から遷移先を取得
    /// </summary>
    public class GetDeviceCapabilityRouteNavigator : RouteNavigatorBase
    {
        /// <inheritdoc/>
        public override string GetNextViewModelName()
        {
            // The as cast and the == true test treat a missing process, a null result, false or a
            // non-bool value alike. All of them lead to GetDeviceStatusFirstViewModel.
            var result = ActivityHistory.LastProcessAsClone?.ProcessResult as bool?;

            if (result == true)
            {
                return ViewModelNameTypes.SmartGSDownloadViewModel;
            }
            else
            {
                return ViewModelNameTypes.GetDeviceStatusFirstViewModel;
            }
        }
    }
}
