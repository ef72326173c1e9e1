/*
 * On startup, sends the selected access point's info to the printer, then reads whether the
 * printer needs a reboot, and returns both as the startup result. Once navigation has finished, it
 * moves on to the next screen without user input.
 */
using System;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// Cls Send Settings VM
    /// </summary>
    public class CLSSendSettingsViewModel : EvleBexViewModelBase
    {
        private readonly IMSetupConnectionUseCase msUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="CLSSendSettingsViewModel" /> class.
        /// </summary>
        /// <param name="objectArgs">precondition info</param>
        public CLSSendSettingsViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Skip)
        {
            this.msUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () =>
            {
                var result = this.msUseCase.SendApInfoToPrinter();
                // Read only after SendApInfoToPrinter has returned, so the flag reflects the
                // completed send.
                var isNeedReboot = this.msUseCase.IsNeedRebootClsPrinter;

                // Unlike the other CLS screens, the startup result is an object array: the send
                // result first, the reboot flag second.
                return new object[] { result, isNeedReboot };
            };
        }

        #region VM lifecycle
        /// <summary>
        /// NavigatedToCall navigated to
        /// </summary>
        /// <returns>Task</returns>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            // Runs after the base navigation handling has finished, so the screen advances by
            // itself.
            this.AutoNavigateCommand.Execute();
        }
        #endregion
    }
}
