/*
 * Returns an empty string on every call, independent of the activity history, commands and process
 * results.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// STS登録完了画面からのルート
    /// </summary>
    public class FinishSubscriptionRouteNavigator : RouteNavigatorBase
    {
        /// <inheritdoc/>
        public override string GetNextViewModelName()
        {
            return string.Empty;
        }
    }
}
