/*
 * Drives the driver-install screen. On startup it runs the use case's driver install on a worker
 * task while the calling thread advances the progress bar. It then waits for the install and hands
 * back the result together with whether a printer search is needed. A PopupAndRetry result is
 * remembered in a flag. After navigation, OnNavigatedAsync uses that flag to choose between the
 * confirm popup and moving on automatically. The printer category is copied from the use case
 * once, at construction.
 */
using System;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// ドライバのインストール画面
    /// </summary>
    public sealed class DriverInstallViewModel : DriverInstallViewModelBase
    {
        /// <summary>
        /// Set by the startup process when the install result is PopupAndRetry. OnNavigatedAsync
        /// reads it later.
        /// </summary>
        private bool isPopupNeeded;
        private PrinterCategory isPrinterCategory;

        public DriverInstallViewModel(object[] objectArgs) : base(objectArgs)
        {
            this.IsPrinterCategory = this.MsUseCase.PrinterCategory;

            this.StartupProcess = () =>
            {
                bool isNeedSearch = default(bool);
                var result = ViewProcessResult.NoProblem;
                // result and isNeedSearch are written inside this task and read only after
                // installTask.Wait(), so the values read are the task's final ones.
                var installTask = Task.Run(() =>
                {
                    this.IsFinishedInstall = false;
                    result = this.MsUseCase.InstallDriver();
                    if (result == ViewProcessResult.Success)
                    {
                        // The search check is made only after a successful install, as in the
                        // use case's own install sequence. Otherwise isNeedSearch stays false.
                        isNeedSearch = this.MsUseCase.IsNeedSearchForExistenceCheck();
                    }
                    this.IsFinishedInstall = true;
                });
                // The progress countup runs on the startup thread at the same time as the install
                // task. Only the wait length differs by OS version.
                if (IsRunningOnWin7())
                {
                    //// Win7のドライバインストールは10-30秒かかるので、プログレスバーの進捗を15で止める
                    this.CountupProgress(ViewModelSettings.WaitTimeForDriverInstallProgressForWin7);
                }
                else
                {
                    // Win8以降のドライバインストールは3-10秒かかるので、プログレスバーの進捗を5で止める
                    this.CountupProgress(ViewModelSettings.WaitTimeForDriverInstallProgressForWin8Later);
                }
                // Blocks until the install task ends, so result and isNeedSearch are final. An
                // exception thrown inside the task comes out here wrapped in an
                // AggregateException.
                installTask.Wait();

                if (result == ViewProcessResult.PopupAndRetry)
                {
                    this.isPopupNeeded = true;
                }

                // Index 0 holds the ViewProcessResult and index 1 the search flag. For example, a
                // successful install that needs a search check yields { Success, true }, and a
                // failed one yields { result, false }.
                return new object[] { result, isNeedSearch };
            };
        }

        /// <summary>
        /// プリンタ属性
        /// </summary>
        public PrinterCategory IsPrinterCategory {
            get {
                return this.isPrinterCategory;
            }
            set {
                SetViewStateProperty(ref this.isPrinterCategory, value);
            }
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

        private bool IsRunningOnWin7()
        {
            // Windows 7 reports version 6.1. Any other major or minor number, such as 6.2 or 10.0,
            // gets the Win8-and-later wait.
            if (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1)
            {
                return true;
            }

            return false;
        }
    }
}
