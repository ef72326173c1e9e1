/*
 * Navigator of the GA capture mode: it names no next screen, so the main window refuses the
 * navigation (ArgumentNullException, which the screen treats as not navigated) and the screen
 * stays, keeping its commands available. The capture window picks the screens instead.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// デバッグ用ナビゲータ
    /// </summary>
    public class DebugRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>常にnull (遷移しない)</returns>
        public override string GetNextViewModelName()
        {
            return null;
        }
    }
}
