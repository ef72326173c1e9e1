/*
 * Chooses the screen after the EISR install step, reading a three-element result array from the
 * last recorded process: a ViewProcessResult, a SubScriptionState and a flag telling whether EISR
 * is in use. Only AutoNavigateCommand leads anywhere. Success opens ExecuteEISRViewModel, and
 * failure branches on the subscription state toward the finish, reboot or setup-complete screens.
 */
using System;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// Startupを起点にする時の次画面への経路を扱うクラス 
    /// </summary>
    internal class InstallEISRRouteNavigator : RouteNavigatorBase
    {
        internal override string GetNextViewModelName()
        {
            var command = ActivityHistory.LastCommandAsClone;
            var commandName = command.CommandName;
            if (commandName == nameof(AutoNavigateCommand))
            {
                var processResult =
                    ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
                // Each slot is cast to a nullable type, so a missing array leaves all three values
                // null. The Success check and both SubScriptionState checks are then false, and
                // the route ends at SetupCompleteViewModel.
                var viewProcessResult = (ViewProcessResult?)processResult?[0];
                var subState = (SubScriptionState?)processResult?[1];
                var isUsingEISR = (bool?)processResult?[2];
                if (viewProcessResult.Equals(ViewProcessResult.Success))
                {
                    // EISRのインストールが成功した場合
                    return nameof(ExecuteEISRViewModel);
                }
                else
                {
                    // 未サポートの場合は終了画面
                    if(subState.Equals(SubScriptionState.SUB_SUPPORT_INACTIVE) ||
                      subState.Equals(SubScriptionState.SUB_SUPPORT_UNKNOWN))
                    {
                        //EISRを使用している場合は再起動を促す
                        if (isUsingEISR == true)
                        {
                            return nameof(FinishRebootPCViewModel);
                        }
                        return nameof(FinishViewModel);
                    }
                    // EISRのインストールが失敗した場合
                    return nameof(SetupCompleteViewModel);
                }
            }
            return null;
        }
    }
}
