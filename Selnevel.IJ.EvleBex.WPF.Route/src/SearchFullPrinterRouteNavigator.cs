/*
 * Routes from the full printer search by the last command in ActivityHistory; for AutoNavigate it
 * judges the result array of the process named StartupProcess in the last process list.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SearchFullPrinter ナビゲータ
    /// </summary>
    public class SearchFullPrinterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            var lastCommand = ActivityHistory.LastCommandAsClone;
            // First runs before the switch, so every call needs a StartupProcess entry, whatever
            // the command, or it throws.
            var processStartup = ActivityHistory.LastProcessListAsClone.First(vp => vp.ProcessName == @"StartupProcess");


            switch (lastCommand.CommandName)
            {
                // 被誘導
                case CommandNames.Connect:
                    return @"PrinterInfoDLAfterCLSInductionViewModel";

                // 別のプリンタの接続確認方法を選択・一般的なプリンタの接続確認方法
                case CommandNames.OtherConnectIFInPopup:
                    return @"PrinterInfoDLAfterCLSInductionNoContinueViewModel";

                case CommandNames.AutoNavigate:
                    var processResult = processStartup.ProcessResult as object[];
                    // Contains compares boxed values, so the array must hold AllSucceed or NotNeed
                    // plus a boolean true: [NotNeed, true] succeeds and [AllSucceed, false] fails;
                    // a null array makes Contains throw.
                    if ((processResult.Contains(ViewProcessResult.AllSucceed) == true || processResult.Contains(ViewProcessResult.NotNeed) == true)
                        && processResult.Contains(true) == true)
                    {
                        // すべて成功したとき
                        return @"SearchFullPrinterSuccessViewModel";
                    }
                    else
                    {
                        // 失敗したとき
                        return @"SelectIFForCommonProductsViewModel";
                    }

                case CommandNames.InnerCommandForSelectCancel:
                    // Cancelling the selection lands on the same common-products selection as a
                    // failed search.
                    return @"SelectIFForCommonProductsViewModel";

                default:
                    return null;
            }
        }
    }
}
