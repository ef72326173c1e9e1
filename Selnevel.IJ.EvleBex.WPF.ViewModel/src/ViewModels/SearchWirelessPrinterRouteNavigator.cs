/*
 * Routes after a wireless LAN printer search, acting only on AutoNavigateCommand. It reads the
 * StartupProcess entry for a ViewProcessResult and the PreAutoNavigateProcess entry for a bool.
 * Success, or Canceled together with a true bool, opens SearchWirelessPrinterSuccessViewModel, and
 * anything else opens SearchWirelessPrinterFailViewModel.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// 無線LAN接続後のサーチでの次画面を扱うクラス
    /// 無線LAN接続後のサーチ画面のみなので、これでのみ使用します。
    /// SearchWirelessPrinterViewModelに対してRouteNavigationAttributeに指定します。
    /// </summary>
    internal class SearchWirelessPrinterRouteNavigator : RouteNavigatorBase
    {
        internal override string GetNextViewModelName()
        {
            ViewCommand lastCommand = ActivityHistory.LastCommandAsClone;
            // Missing entries become null through FirstOrDefault, and the is-tests below then
            // reject them, so incomplete history leads to the fail screen.
            ViewProcess prePrevious =
                ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "StartupProcess");
            ViewProcess prevPreviouis =
                ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "PreAutoNavigateProcess");

            // AutoNavigateCommandの結果によって遷移先を選定する。
            if (lastCommand.CommandName == nameof(AutoNavigateCommand))
            {
                // 成功の場合
                if (prePrevious?.ProcessResult is ViewProcessResult &&
                    (ViewProcessResult) prePrevious?.ProcessResult == ViewProcessResult.Success)
                {
                    return nameof(ViewModels.SearchWirelessPrinterSuccessViewModel);
                }

                // For example, Canceled with PreAutoNavigateProcess true is treated as a found
                // printer, while Canceled with false falls through to the fail page.
                if (prePrevious?.ProcessResult is ViewProcessResult &&
                    (ViewProcessResult) prePrevious?.ProcessResult == ViewProcessResult.Canceled &&
                    prevPreviouis?.ProcessResult is bool && (bool) prevPreviouis?.ProcessResult)
                {
                    return nameof(ViewModels.SearchWirelessPrinterSuccessViewModel);
                }
                // 失敗の場合は失敗ページへ。
                return nameof(ViewModels.SearchWirelessPrinterFailViewModel);
            }
            // Any command other than AutoNavigateCommand gives null.
            return null;
        }
    }
}
