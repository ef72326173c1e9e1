/*
 * Chooses the screen after the subscription status check from a three-slot result array. The slots
 * hold driver existence, subscription state and reboot need, in that order.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// Subscription機能確認のルールです。
    /// </summary>
    internal class GetDeviceStatusForSubScriptionRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する。
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            if (ActivityHistory.LastCommandAsClone.CommandName == "AutoNavigateCommand") {
                // A non-array result leaves every slot null, which routes to
                // SetupCompleteViewModel. An array shorter than three, or a slot of the wrong
                // type, throws.
                object[] processResults = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
                bool? driverExist = (bool?) processResults?[0];
                SubScriptionState? subScriptionState = (SubScriptionState?) processResults?[1];
                bool? needReboot = (bool?) processResults?[2];

                // Driver existence overrides everything else: true goes to InstallEISRViewModel
                // before the state is checked.
                if (driverExist == true) {
                    return "InstallEISRViewModel";
                } else if (subScriptionState.Equals(SubScriptionState.SUB_SUPPORT_INACTIVE) ||
                           subScriptionState.Equals(SubScriptionState.SUB_SUPPORT_UNKNOWN)) {
                    // For example, an unknown state with reboot true gives
                    // FinishRebootPCViewModel, while a null or false reboot flag gives
                    // FinishViewModel.
                    if (needReboot == true) {
                        return "FinishRebootPCViewModel";
                    }
                    return "FinishViewModel";
                } else {
                    return "SetupCompleteViewModel";
                }
            }
            return null;
        }
    }
}
