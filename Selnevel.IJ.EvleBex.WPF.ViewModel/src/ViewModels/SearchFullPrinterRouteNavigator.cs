/*
 * Decides what follows the full search screen. The connect commands go to the two CLS-induction
 * download screens, and InnerCommandForSelectNo returns to interface selection.
 * AutoNavigateCommand inspects the StartupProcess result array, and a search counts as found only
 * when that array holds Success or Canceled and also a true element. Everything else goes back to
 * SelectIFForCommonProductsViewModel.
 */
using System;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// フルサーチ画面の次画面を扱うクラス
    /// フルサーチ画面のみなので、これでのみ使用します。
    /// SearchFullPrinterViewModelに対してRouteNavigationAttributeに指定します。
    /// </summary>
    internal class SearchFullPrinterRouteNavigator : RouteNavigatorBase
    {
        internal override string GetNextViewModelName()
        {
            var lastCommand = ActivityHistory.LastCommandAsClone;
            // First throws when no StartupProcess entry exists, even for the connect commands that
            // never read it.
            var previousProcess = ActivityHistory.LastProcessListAsClone.First(vp => vp.ProcessName == "StartupProcess");

            switch (lastCommand.CommandName)
            {
                case "ConnectCommand":
                    return nameof(PrinterInfoDLAfterCLSInductionViewModel);
                case "OtherConnectIFCommand":
                    return nameof(PrinterInfoDLAfterCLSInductionNoContinueViewModel);
                case nameof(AutoNavigateCommand):
                    var processResults = previousProcess.ProcessResult as object[];

                    // プリンタが見つかった場合
                    if (processResults.Contains(ViewProcessResult.Success) ||
                        processResults.Contains(ViewProcessResult.Canceled))
                    {
                        //本当に見つかった場合
                        if (processResults.Contains(true))
                        {
                            return nameof(ViewModels.SearchFullPrinterSuccessViewModel);
                        }
                    }
                    // プリンタが見つからない場合はインタフェース選択に戻る。
                    return nameof(ViewModels.SelectIFForCommonProductsViewModel);
                case "InnerCommandForSelectNo":
                    return nameof(ViewModels.SelectIFForCommonProductsViewModel);
            }
            return null;
        }
    }
}
