/*
 * Leaves the setup complete screen for FinishRebootPCViewModel when the PreNextProcess entry
 * recorded the values { reboot flag, end screen type } with the flag true, and for FinishViewModel
 * otherwise, including false or null. First throws if no PreNextProcess entry exists.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// セットアップ完了画面の次画面を扱うクラス
    /// SetupCompleteViewModelに対してRouteNavigationAttributeに指定します。
    /// </summary>
    internal class SetupCompleteRouteNavigator : RouteNavigatorBase
    {
        internal override string GetNextViewModelName()
        {
            if (Equals((ActivityHistory.LastProcessListAsClone.First(vp => vp.ProcessName == "PreNextProcess")
                .ProcessResult as object[])?.FirstOrDefault(),
                true))
            {
                return nameof(FinishRebootPCViewModel);
            }
            return nameof(FinishViewModel);
        }
    }
}
