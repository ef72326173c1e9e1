/*
 * Returns an empty string on every call, so no recorded command or process result changes the
 * outcome.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// PC再起動画面からのルート
    /// </summary>
    public class FinishRebootPCRouteNavigator : RouteNavigatorBase
    {
        /// <inheritdoc/>
        public override string GetNextViewModelName()
        {
            return string.Empty;
        }
    }
}
