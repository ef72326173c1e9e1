using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// Welcome ナビゲータ
    /// </summary>
    public class WelcomeRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // Unconditional: the first step always goes to the common data download.
            return @"CommonProductsDLViewModel";
        }
    }
}
