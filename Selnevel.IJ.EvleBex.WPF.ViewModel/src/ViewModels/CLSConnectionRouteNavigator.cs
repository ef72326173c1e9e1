/*
 * Routes the CLS connection screen by command. It reads the base class's LastCommand and
 * LastProcess instead of the ActivityHistory properties used elsewhere.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// CLS接続操作に関するRouteNavigator
    /// </summary>
    internal class CLSConnectionRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            switch (LastCommand.CommandName) {
                case "AutoNavigateCommand":
                    // The hard cast needs a ViewProcessResult here. Null or another type throws
                    // instead of counting as failure, unlike the Equals checks in the search
                    // navigators.
                    if ((ViewProcessResult) LastProcess.ProcessResult == ViewProcessResult.Success) {
                        return "CLSSendSettingsViewModel";
                    }
                    return "CLSFailViewModel";
                // Inner commands ignore the process result and jump straight to send-settings or
                // to failure.
                case "InnerGotoNextCommand":
                    return "CLSSendSettingsViewModel";
                case "InnerGotoClsFailCommand":
                    return "CLSFailViewModel";
                case "OtherSelectionButtonCommand":
                    return "CLSDisconnectViewModel";
                default:
                    return null;
            }
        }
    }
}
