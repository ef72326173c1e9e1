using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// PrinterInfoDLAfterCLSInduction ナビゲータ
    /// </summary>
    public class PrinterInfoDLAfterCLSInductionRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // 「プリンタの接続方法」へ
            return @"CLSConnectionViewModel";
        }
    }
}
