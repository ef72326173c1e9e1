/*
 * Routes from the EULA screen: only the AgreeEULA command continues, to the location service
 * check.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// Eula ナビゲータ
    /// </summary>
    public class EulaRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            if (ActivityHistory.LastCommandAsClone?.CommandName == CommandNames.AgreeEULA)
            {
                // クイックサーチを行わせる
                return @"CheckLocationServiceViewModel";
            }
            // Any other command, or an empty history giving a null name, yields null.
            return null;
        }
    }
}
