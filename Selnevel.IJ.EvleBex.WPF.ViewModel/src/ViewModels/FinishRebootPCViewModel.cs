/*
 * Final screen for a setup that needs a restart. Building it sends a setup-success analytics
 * event. Both of its commands first create all shortcuts. One then closes and reboots; the other
 * opens the closing website and closes the window without restarting.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// 終了画面(再起動が必要な場合)
    /// </summary>
    public class FinishRebootPCViewModel : EvleBexViewModelBase
    {
        private readonly IMSetupAddonPreparationUseCase msUseCase;

        public FinishRebootPCViewModel(object[] objectArgs) : base(objectArgs)
        {
            this.msUseCase = this.ExtractAppUseCase<IMSetupAddonPreparationUseCase>();
            // Sent from the constructor, so each creation of this screen sends the event once,
            // before any button is pressed.
            CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_setupsuccess);

            this.RestartNowCommand = RegisterCommand(() =>
            {
                // Shortcuts are created first in both commands, so they exist whichever button the
                // user picks.
                this.msUseCase.CreateAllShortcut();
                // 今すぐ再起動
                this.CloseWindowAndReboot();
            }, nameof(this.RestartNowCommand), ViewCommandType.Type9);

            this.LaterCommand = RegisterCommand(() =>
            {
                // Unlike RestartNowCommand, this path also runs the end website step before
                // closing, and it does not reboot.
                this.msUseCase.CreateAllShortcut();
                // Web遷移先を実行する
                this.msUseCase.ExecuteEndWebsite();
                // あとで再起動
                this.CloseWindow();
            }, nameof(this.LaterCommand), ViewCommandType.Type7);
        }

        /// <summary>
        /// Gets or sets the RestartNowCommand
        /// </summary>
        public CommandExecutor RestartNowCommand { get; set; }

        /// <summary>
        /// Gets or sets the LaterCommand
        /// </summary>
        public CommandExecutor LaterCommand { get; set; }
    }
}
