/*
 * Routes after a search by IP address. AutoNavigateCommand leads to
 * SearchPrinterWithIPAddressSuccessViewModel only when the StartupProcess entry recorded Success.
 * SearchAgainCommand goes back to InputIPAddressViewModel, and every other case yields null.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// IPアドレスでサーチを行った後の次画面を扱うクラス
    /// IPアドレスでサーチを行った後の画面のみなので、これでのみ使用します。
    /// SearchPrinterWithIPAddressViewModelに対してRouteNavigationAttributeに指定します。
    /// </summary>
    internal class SearchPrinterWithIPAddressRouteNavigator : RouteNavigatorBase
    {
        internal override string GetNextViewModelName()
        {
            var lastCommandName = ActivityHistory.LastCommandAsClone?.CommandName;
            // First throws if StartupProcess is absent, even when the command is
            // SearchAgainCommand and the result is never read.
            var prePrevious = ActivityHistory.LastProcessListAsClone.First(vp => vp.ProcessName == "StartupProcess");

            switch (lastCommandName)
            {
                case nameof(ViewModels.AutoNavigateCommand):
                    // 成功の場合は後続処理
                    if (prePrevious.ProcessResult.Equals(ViewProcessResult.Success))
                    {
                        return nameof(ViewModels.SearchPrinterWithIPAddressSuccessViewModel);
                    }
                    // 失敗の場合はIPアドレス入力へ
                    break;

                case "SearchAgainCommand":
                    // ユーザ操作によって遷移していることが明確な場合はIPアドレス入力へ
                    return nameof(ViewModels.InputIPAddressViewModel);

                default:
                    return null;
            }

            return null;
        }
    }
}
