/*
 * Queries the device error state at startup under a timeout, without skipping error notification.
 * After navigation, a true last process result shows the re-detection error message box through
 * ShowMessageBoxCommand; any other result auto-navigates. The inner command registered here
 * advances with GoToNext.
 */
using System;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using static Selnevel.IJ.EvleBex.WPF.ViewModel.Properties.MessageBoxType;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// GetDeviceStatusAfterSecondCheckOffViewModel
    /// </summary>
    public class GetDeviceStatusAfterSecondCheckOffViewModel : EvleBexViewModelBase
    {
        /// <summary>
        /// MsInitialSetupUseCase
        /// </summary>
        private readonly IMSetupInitialSetupUseCase evleBexInitialSetupUseCase;

        /// <inheritdoc/>
        /// <param name="objectArgs">argument.</param>
        public GetDeviceStatusAfterSecondCheckOffViewModel(params object[] objectArgs) : base(objectArgs, Selnevel.IJ.Common.ViewModel.Properties.SkipBackState.AlwaysNormalMode)
        {
            // Cannot Back to Screen Firstly
            evleBexInitialSetupUseCase =
                this.ExtractAppUseCase<IMSetupInitialSetupUseCase>();
            StartupProcess = () =>
            {
                // The timeout is armed before the device query, so the query runs under the
                // TimeoutForIVEC limit from ViewModelSettings.
                OnStartupCancelToken.CancelAfter(ViewModelSettings.TimeoutForIVEC);
                // Unlike the second-check-on screen, which passes true, error notification is not
                // skipped here; the returned bool is the startup result.
                return evleBexInitialSetupUseCase.IsNotifyDeviceError(isSkipNotifyError: false);
            };

            ShowMessageBoxCommand = this.RegisterCommand(
                () =>
                {
                    // ReDetectionDeviceError comes from the static MessageBoxType import.
                    this.ShowMessageBox(ReDetectionDeviceError);
                },
                nameof(ShowMessageBoxCommand),
                Selnevel.IJ.Common.ViewModel.Properties.ViewCommandType.Sync);
            // This inner command only advances with GoToNext; the property it fills is inherited,
            // not declared here.
            this.InnerMessageBoxOkCommand = this.RegisterInnerCommand(
                () =>
                {
                    this.GoToNext();
                },
                nameof(this.InnerMessageBoxOkCommand),
                Selnevel.IJ.Common.ViewModel.Properties.ViewCommandType.FreeTask);
        }

        /// <summary>
        /// Gets ShowMessageBoxCommand.
        /// </summary>
        public CommandExecutor ShowMessageBoxCommand { get; set; }

        /// <inheritdoc/>
        public async override Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // Show ShowMessageBoxControl once it is after checked, even second check is not on.
            // Basic error also reaches here because it shoud be repairable.
            // So its a unique issue for Basic error.
            if (ActivityHistory.LastProcessAsClone.ProcessResult.Equals(true))
            {
                // The return stops the auto-navigation below, so only the message box path runs.
                ShowMessageBoxCommand.Execute();
                return;
            }

            // Reached when the last result is false or any value other than a boxed true, since
            // Equals(true) matches nothing else.
            AutoNavigateCommand.Execute();
        }
    }
}
