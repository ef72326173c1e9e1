/*
 * Routes from the driver install screen using the last command and the result of the
 * StartupProcess entry in the last process list. BackToTopCommand returns to the welcome screen.
 * AutoNavigateCommand inspects the startup result array to choose between the post-install printer
 * search and queue creation. Any other command gives null.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// ドライバインストール画面からのルート
    /// </summary>
    public class DriverInstallRouteNavigator : RouteNavigatorBase
    {
        /// <inheritdoc/>
        public override string GetNextViewModelName()
        {
            ViewCommand lastCommand = ActivityHistory.LastCommandAsClone;
            // First runs before the switch, so even BackToTopCommand needs a StartupProcess entry
            // in the list; without one it throws InvalidOperationException.
            ViewProcess startupProcess = ActivityHistory.LastProcessListAsClone.First(vp => vp.ProcessName == ViewModelProcessNameTypes.StartupProcess);         

            switch (lastCommand.CommandName)
            {
                case ViewModelCommandNameTypes.BackToTopCommand:
                    return ViewModelNameTypes.WelcomeViewModel;
                case ViewModelCommandNameTypes.AutoNavigateCommand:
                    // レジストリ確認による正常確認エリアへの遷移用処理
                    var startupProcessResult = startupProcess.ProcessResult as object[];
                    // The result must be an object[], because the as cast yields null and Contains
                    // would then throw. Contains uses object equality, so position is irrelevant.
                    // For example, {CONTINUE, true} gives the printer search, while {CONTINUE,
                    // false} gives queue creation.
                    if (startupProcessResult.Contains(ViewProcessResult.CONTINUE) &&
                        startupProcessResult.Contains(true))
                    {
                        // 処理結果がCONTINU（正常完了）の場合は、UC導入成功をSearchPrinterAfterDriverInstallViewModelに表示するための値を渡す
                        return ViewModelNameTypes.SearchPrinterAfterDriverInstallViewModel;
                    }
                    else
                    {
                        return ViewModelNameTypes.QueueCreatingViewModel;
                    }
            }
            return null;
        }
    }
}
