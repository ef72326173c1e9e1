/*
 * Final screen for a setup that needs no restart. Building it sends the setup-success analytics
 * event. Its one command creates all shortcuts, runs the closing website step and closes the
 * window, in that order.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// 終了画面
    /// </summary>
    public class FinishViewModel : EvleBexViewModelBase
    {
        private readonly IMSetupAddonPreparationUseCase msUseCase;

        public FinishViewModel(object[] objectArgs) : base(objectArgs)
        {
            this.msUseCase = this.ExtractAppUseCase<IMSetupAddonPreparationUseCase>();
            // Sent on each construction, before the command is even registered.
            CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_setupsuccess);
            this.GotoWebsiteCommand = RegisterCommand(() =>
            {
                this.msUseCase.CreateAllShortcut();
                // Web遷移先を実行する
                this.msUseCase.ExecuteEndWebsite();
                // Web遷移
                this.CloseWindow();
            }, nameof(this.GotoWebsiteCommand), ViewCommandType.Type7);
        }


        /// <summary>
        /// Gets or sets the GotoWebsiteCommand
        /// </summary>
        public CommandExecutor GotoWebsiteCommand { get; set; }
    }
}
