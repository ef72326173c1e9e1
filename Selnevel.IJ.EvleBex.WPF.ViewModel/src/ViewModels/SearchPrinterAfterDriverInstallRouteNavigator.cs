/*
 * Always sends the search after driver install screen on to QueueCreatingViewModel, whatever
 * command or process result was recorded.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// アップデートチェック画面から始まるパターンでのみ使用します。
    /// SearchPrinterAfterDriverInstallViewModelに対してRouteNavigationAttributeに指定します。
    /// </summary>
    internal class SearchPrinterAfterDriverInstallRouteNavigator : RouteNavigatorBase
    {
        internal override string GetNextViewModelName()
        {
            // 次画面はキュー作成中の画面
            return nameof(QueueCreatingViewModel);
        }
    }
}
