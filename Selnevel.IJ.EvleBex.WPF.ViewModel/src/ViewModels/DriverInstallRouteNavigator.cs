/*
 * Routes the end of driver installation. Going back to the top returns to the welcome screen,
 * while an automatic move reads the StartupProcess result array.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// ドライバインストールからのRouteNavigator
    /// </summary>
    internal class DriverInstallRouteNavigator : RouteNavigatorBase {
        /// <summary>
        /// 次の画面名を取得する
        /// </summary>
        /// <returns></returns>
        internal override string GetNextViewModelName() {
            string command = ActivityHistory.LastCommandAsClone.CommandName;
            // Looked up before the switch, so a missing StartupProcess entry throws even for
            // BackToTopCommand.
            ViewProcess startupProcess =
                ActivityHistory.LastProcessListAsClone.First(vp => vp.ProcessName == "StartupProcess");
            switch (command) {
                case "BackToTopCommand":
                    return "WelcomeViewModel";
                case "AutoNavigateCommand":
                    object[] processResults = startupProcess.ProcessResult as object[];
                    // Success and true must both appear somewhere in the array, as in the USB
                    // search rule. A non-array result makes this line throw.
                    if (processResults.Contains(ViewProcessResult.Success) && processResults.Contains(true)) {
                        return "SearchPrinterAfterDriverInstallViewModel";
                    }
                    return "QueueCreatingViewModel";
                default:
                    return null;
            }
        }
    }
}
