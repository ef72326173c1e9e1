using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// InputIPAddress ナビゲータ
    /// </summary>
    public class InputIPAddressRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // Unconditional: after entering an address, always search by that address.
            return @"SearchPrinterWithIPAddressViewModel";
        }
    }
}
