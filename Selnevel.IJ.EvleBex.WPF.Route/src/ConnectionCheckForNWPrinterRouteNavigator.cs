using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// ConnectionCheckForNWPrinter ナビゲータ
    /// </summary>
    public class ConnectionCheckForNWPrinterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // Unconditional: the network check always reports success next.
            return @"ConnectionCheckForNWPrinterSuccessViewModel";
        }
    }
}
