/*
 * Routes after a printer search over USB, acting only on AutoNavigateCommand. It reads
 * StartupProcess for a ViewProcessResult and PreAutoNavigateProcess for a bool. Success, or
 * Canceled with that bool true, opens the success screen, and every other outcome lands on
 * SearchWiredPrinterFailViewModel.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// USB接続後のサーチでの次画面を扱うクラス
    /// USB接続後のサーチ画面のみなので、これでのみ使用します。
    /// SearchWiredPrinterViewModelに対してRouteNavigationAttributeに指定します。
    /// </summary>
    internal class SearchWiredPrinterRouteNavigator : RouteNavigatorBase
    {
        internal override string GetNextViewModelName()
        {
            ViewCommand lastCommand = ActivityHistory.LastCommandAsClone;
            // FirstOrDefault leaves a missing entry null, and the type tests below then fail, so
            // incomplete history routes to the fail screen instead of throwing.
            ViewProcess prePrevious =
                ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "StartupProcess");
            ViewProcess prevPreviouis =
                ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "PreAutoNavigateProcess");

            if (lastCommand.CommandName == nameof(AutoNavigateCommand))
            {
                // 成功の場合は後続処理
                if (prePrevious?.ProcessResult is ViewProcessResult &&
                    (ViewProcessResult) prePrevious?.ProcessResult == ViewProcessResult.Success)
                {
                    return nameof(ViewModels.SearchWiredPrinterSuccessViewModel);
                }

                // For example, StartupProcess Canceled with PreAutoNavigateProcess true still
                // counts as found, while Canceled with false or with no bool goes to the fail
                // page.
                if (prePrevious?.ProcessResult is ViewProcessResult &&
                    (ViewProcessResult) prePrevious?.ProcessResult == ViewProcessResult.Canceled &&
                    prevPreviouis?.ProcessResult is bool && (bool) prevPreviouis?.ProcessResult)
                {
                    return nameof(ViewModels.SearchWiredPrinterSuccessViewModel);
                }


                // 失敗の場合は失敗ページへ。
                return nameof(ViewModels.SearchWiredPrinterFailViewModel);
            }
            return null;
        }
    }
}
