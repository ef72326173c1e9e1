/*
 * Chooses the screen after EISR runs from a three-slot result array: EISR result, subscription
 * state and reboot need. The state and reboot rules match the subscription check, but there is no
 * driver branch.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// SFP_EISRインストール画面から、成功センターに行くRouteNavigator
    /// </summary>
    internal class ExecuteEISRRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            if (ActivityHistory.LastCommandAsClone.CommandName == "AutoNavigateCommand") {
                // A non-array result leaves every slot null, so the state test fails and the route
                // is SetupCompleteViewModel. A short array throws.
                object[] processResult = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
                ViewProcessResult? eisrResult = (ViewProcessResult?) processResult?[0];
                SubScriptionState? subScriptionState = (SubScriptionState?) processResult?[1];
                bool? needReboot = (bool?) processResult?[2];

                if (subScriptionState.Equals(SubScriptionState.SUB_SUPPORT_INACTIVE) ||
                    subScriptionState.Equals(SubScriptionState.SUB_SUPPORT_UNKNOWN)) {
                    // For example, an inactive state with reboot true gives
                    // FinishRebootPCViewModel, while false or null gives FinishViewModel.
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
