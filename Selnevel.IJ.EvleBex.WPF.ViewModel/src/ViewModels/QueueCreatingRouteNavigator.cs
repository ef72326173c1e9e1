/*
 * Routes away from the printer queue creating screen. BackToTopCommand returns to
 * WelcomeViewModel, and AutoNavigateCommand moves on to SmartGSDownloadViewModel only when the
 * StartupProcess entry recorded Success.
 */
using System;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// インストール時に使用するプリンタキュー作成中画面の次画面を扱うクラス
    /// QueueCreatingViewModelに対してRouteNavigationAttributeに指定します
    /// </summary>
    internal class QueueCreatingRouteNavigator : RouteNavigatorBase
    {
        internal override string GetNextViewModelName()
        {
            var command = ActivityHistory.LastCommandAsClone;
            // First throws if the history has no StartupProcess entry, so that process must have
            // been recorded before this navigator is asked, even for BackToTopCommand.
            var prev = ActivityHistory.LastProcessListAsClone.First(vp => vp.ProcessName == "StartupProcess");

            switch (command.CommandName)
            {
                case nameof(BackToTopCommand):
                    // 戻るボタンのみ
                    return nameof(WelcomeViewModel);
                case nameof(AutoNavigateCommand):
                    // 成功の場合はスマートGSダウンロード画面へ
                    if (prev.ProcessResult.Equals(ViewProcessResult.Success))
                    {
                        return nameof(SmartGSDownloadViewModel);
                    }
                    // A result other than Success falls through to the null return, so no next
                    // screen is named.
                    break;
                default:
                    // 経路が特定できない場合はnull
                    return null;
            }

            return null;
        }
    }
}
