/*
 * Queries the device error state at startup under a timeout, skipping error notification. It
 * records the current support code in CurrentErrorCode before returning the error check result,
 * and after navigation it advances on its own.
 */
using System;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// GetDeviceStatusAfterSecondCheckOnViewModel
    /// </summary>
    public class GetDeviceStatusAfterSecondCheckOnViewModel : EvleBexViewModelBase
    {
        /// <summary>
        /// MsInitialSetupUseCase
        /// </summary>
        private readonly IMSetupInitialSetupUseCase evleBexInitialSetupUseCase;

        /// <summary>
        /// Gets the CurrentErrorCode if having error.
        /// </summary>
        public string CurrentErrorCode { get; internal set; } = "NONE";

        /// <inheritdoc/>
        /// <param name="objectArgs">argument.</param>
        public GetDeviceStatusAfterSecondCheckOnViewModel(params object[] objectArgs) : base(objectArgs, Selnevel.IJ.Common.ViewModel.Properties.SkipBackState.AlwaysNormalMode)
        {
            // Cannot Back to Screen Firstly
            evleBexInitialSetupUseCase =
                this.ExtractAppUseCase<IMSetupInitialSetupUseCase>();
            StartupProcess = () =>
            {
                OnStartupCancelToken.CancelAfter(ViewModelSettings.TimeoutForIVEC);
                // Passing isSkipNotifyError as true is what separates this screen from the
                // second-check-off screen, which passes false.
                var isNotifyDeviceError = evleBexInitialSetupUseCase.IsNotifyDeviceError(isSkipNotifyError: true);

                // Get the Error Device Code
                CurrentErrorCode = evleBexInitialSetupUseCase.GetCurrentSupportCode();
                // The support code is stored before the return, so CurrentErrorCode holds it once
                // startup finishes; until then it reads "NONE".
                return isNotifyDeviceError;
            };
        }

        /// <inheritdoc/>
        public async override Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            // Base navigation finishes first, then the screen moves on without user input.
            AutoNavigateCommand.Execute();
        }
    }
}
