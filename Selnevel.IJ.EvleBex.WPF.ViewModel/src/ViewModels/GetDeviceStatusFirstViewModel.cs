/*
 * Device-status screen. The startup process asks the initial-setup use case whether a device error
 * must be reported, under a timeout set on the startup cancel token, and returns that answer.
 * After navigation the screen advances by itself.
 */
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// デバイス状態取得中画面
    /// </summary>
    public class GetDeviceStatusFirstViewModel : EvleBexViewModelBase
    {
        private readonly IMSetupInitialSetupUseCase evleBexInitialSetupUseCase;

        public GetDeviceStatusFirstViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.CanBeDisabled)
        {
            this.evleBexInitialSetupUseCase = this.ExtractAppUseCase<IMSetupInitialSetupUseCase>();
            this.StartupProcess = () =>
            {
                // CancelAfter schedules cancellation of the startup token once TimeoutForIVEC has
                // elapsed. It takes effect only where that token is observed.
                this.OnStartupCancelToken.CancelAfter(ViewModelSettings.TimeoutForIVEC);
                return this.evleBexInitialSetupUseCase.IsNotifyDeviceError(false);
            };
        }

        /// <summary>
        /// 画面遷移後に自動的に実行する処理
        /// </summary>
        /// <returns>Task</returns>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(continueOnCapturedContext: false);

            this.AutoNavigateCommand.Execute();
        }
    }
}
