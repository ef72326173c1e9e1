/*
 * Returns GetDeviceStatusForSubScriptionViewModel on every call, whatever command or process
 * result the history holds.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// STS登録実行画面からのルート
    /// </summary>
    public class ExecuteEISRRouteNavigator : RouteNavigatorBase
    {
        /// <inheritdoc/>
        public override string GetNextViewModelName()
        {
            return ViewModelNameTypes.GetDeviceStatusForSubScriptionViewModel;
        }
    }
}
