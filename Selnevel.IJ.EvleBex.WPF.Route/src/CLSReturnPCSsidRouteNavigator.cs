using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// CLSReturnPCSsid ナビゲータ
    /// </summary>
    public class CLSReturnPCSsidRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // Unconditional: after restoring the PC SSID, always show the failure screen.
            return @"CLSFailAfterReturnPCSsidViewModel";
        }
    }
}
