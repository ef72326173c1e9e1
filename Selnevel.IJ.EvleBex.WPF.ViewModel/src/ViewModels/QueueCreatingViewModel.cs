/*
 * Creates the print queue after driver install. On startup, a worker task runs the use case's
 * post-install step and then terminates the installer, while this thread advances the progress
 * bar. The thread then waits for the task and returns its result. A PopupAndRetry result sets a
 * flag, which makes OnNavigatedAsync open the confirm popup instead of advancing.
 */
using System;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// キュー作成画面
    /// </summary>
    public class QueueCreatingViewModel : DriverInstallViewModelBase
    {
        private bool isPopupNeeded;

        public QueueCreatingViewModel(object[] objectArgs) : base(objectArgs)
        {
            this.StartupProcess = () =>
            {
                // The task overwrites this value, and it is read only after Wait.
                var result = ViewProcessResult.PopupAndRetry;
                var installTask = Task.Run(() =>
                {
                    this.IsFinishedInstall = false;
                    result = this.MsUseCase.AfterInstallDriver();
                    // TerminateInstaller runs whatever AfterInstallDriver returned, and before
                    // IsFinishedInstall is set to true.
                    this.MsUseCase.TerminateInstaller();
                    this.IsFinishedInstall = true;
                });
                // キュー作成プログレスバーの進捗を25で止める
                this.CountupProgress(ViewModelSettings.WaitTimeForQueueCreatingProgress);
                // Waiting here guarantees that result holds the task's value before it is checked.
                installTask.Wait();

                if (result == ViewProcessResult.PopupAndRetry)
                {
                    this.isPopupNeeded = true;
                }

                return result;
            };
        }
        
        /// <summary>
        /// 画面遷移後に自動的に実行する処理
        /// </summary>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(continueOnCapturedContext: false);
            
            // The early return keeps the popup and auto-navigation from both firing.
            if (this.isPopupNeeded)
            {
                // OSのプロセス確認画面でキャンセルを押された場合のリカバリ
                this.ShowCofirmPopupCommand.Execute();
                return;
            }

            // 自動で 次へ
            this.AutoNavigateCommand.Execute();
        }
    }
}
