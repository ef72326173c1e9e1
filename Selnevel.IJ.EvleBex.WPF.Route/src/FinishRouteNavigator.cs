/*
 * Returns an empty string on every call without consulting the last command or any process result.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// 終了ビューモデルからのルート
    /// </summary>
    public class FinishRouteNavigator : RouteNavigatorBase
    {
        /// <inheritdoc/>
        public override string GetNextViewModelName()
        {
            return string.Empty;
        }
    }
}
