/*
 * Returns GetDeviceStatusAfterSecondCheckOffViewModel on every call. No command or process result
 * in the activity history is consulted.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// 到着エラー 1回目以降案内誘導移行ルート
    /// </summary>
    public class ArrivalErrorNotifyFirstRouteNavigator : RouteNavigatorBase
    {
        /// <inheritdoc/>
        public override string GetNextViewModelName()
        {
            return ViewModelNameTypes.GetDeviceStatusAfterSecondCheckOffViewModel;
        }
    }
}
