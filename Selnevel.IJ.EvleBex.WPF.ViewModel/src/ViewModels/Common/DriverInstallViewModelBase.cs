/*
 * Base for driver-install screens, holding the driver-setup and add-on use cases, a Progress value
 * kept within 0 to 100, and commands that stop the installer before leaving. CountupProgress
 * drives a simulated progress bar on the calling thread until other code sets IsFinishedInstall.
 * It then runs the bar up to 100 and pauses for WaitTimeForEndProgress.
 */
using System.Threading;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Properties;
using static Selnevel.IJ.EvleBex.WPF.ViewModel.Properties.PopupType;
using static Selnevel.IJ.Common.ViewModel.Properties.SkipBackState;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common
{
    /// <summary>
    /// ドライバインストールのためのベースViewModel
    /// </summary>
    public abstract class DriverInstallViewModelBase : EvleBexViewModelBase
    {
        /// <summary>
        /// プログレス
        /// </summary>
        private int progress;

        /// <summary>
        /// インストール完了フラグ
        /// </summary>
        internal bool IsFinishedInstall { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DriverInstallViewModelBase"/> class.
        /// </summary>
        /// <param name="objectArgs">コンストラクター引数</param>
        public DriverInstallViewModelBase(object[] objectArgs)
            : base(objectArgs, skipBackState: SkipBackState.BackToTop)
        {
            // アプリケーションロジックを割り当てる
            this.MsUseCase = this.ExtractAppUseCase<IMSetupDriverSetupUseCase>();
            this.MsAddonUseCase = this.ExtractAppUseCase<IMSetupAddonPreparationUseCase>();

            // ドライバインストール透過中の中止ポップアップボタン実行コマンド
            this.ShowCofirmPopupCommand = this.RegisterCommand(
                () =>
                {
                    this.ShowPopupDialog(InstallError);
                },
                nameof(this.ShowCofirmPopupCommand),
                ViewCommandType.ShowPopupCommand);

            // 「キャンセル」を押したときの動作（デバイス構成ダイアログの遷移元とは異なり、インストーラーを終了させる）
            this.BackToTopCommand = this.RegisterCommand(
                () =>
                {
                    // The installer is terminated before BackToTop so that leaving the screen does
                    // not leave it running; CloseWindowCommand below keeps the same order before
                    // closing the window.
                    this.MsUseCase.TerminateInstaller();
                    this.BackToTop();
                },
                nameof(this.BackToTopCommand),
                ViewCommandType.BackToTopCommand);

            // エラー画面からこの画面に遷移して来た場合に閉じるボタンを表示するためのコマンド
            this.CloseWindowCommand = this.RegisterCommand(
                () =>
                {
                    this.MsUseCase.TerminateInstaller();
                    this.CloseWindow();
                },
                nameof(this.CloseWindowCommand),
                ViewCommandType.CloseWindowCommand);
        }

        /// <summary>
        /// Gets or sets an プログレス.
        /// </summary>
        /// <value>プログレス</value>
        public int Progress
        {
            get
            {
                // Reads the stored view-state value, passing 0 as the default.
                return this.GetViewStateProperty(ref this.progress, 0);
            }

            set
            {
                // 範囲外の値だった場合は0～100に丸める
                int pro = 0;
                // Clamps the incoming value: -5 becomes 0, 42 stays 42, and 100 or 130 becomes
                // 100, so callers may add past the end without checking.
                if (value < 0)
                {
                    pro = 0;
                }
                else if (value < 100)
                {
                    pro = value;
                }
                else
                {
                    pro = 100;
                }

                this.SetViewStateProperty(ref this.progress, pro);
            }
        }

        /// <summary>
        /// Gets or sets BackToTop コマンド
        /// </summary>
        public CommandExecutor BackToTopCommand { get; set; }

        /// <summary>
        /// Gets or sets CloseWindow コマンド
        /// </summary>
        public CommandExecutor CloseWindowCommand { get; set; }

        /// <summary>
        /// Gets 中止ポップアップボタン実行コマンド
        /// </summary>
        public CommandExecutor ShowCofirmPopupCommand { get; protected set; }

        /// <summary>
        /// Gets a メインプリンタ登録アプリケーションロジック
        /// </summary>
        protected IMSetupDriverSetupUseCase MsUseCase { get; }

        /// <summary>
        /// Gets a アドオンアプリケーションロジック
        /// </summary>
        protected IMSetupAddonPreparationUseCase MsAddonUseCase { get; }

        /// <summary>
        /// インストール完了まで時間徐々にカウントアップしていく処理
        /// </summary>
        /// <param name="maxMillisec">プログレス表示時間　Msec</param>
        internal void CountupProgress(int maxMillisec)
        {
            // prm チェック
            if (maxMillisec <= 0)
            {
                // A zero or negative duration leaves Progress untouched and returns at once,
                // without waiting for IsFinishedInstall.
                return;
            }

            // インストール実行中にプログレスバーを表示する
            int whlie = 0;
            // Spreads about 95 one-percent steps over the given duration: 180000 ms gives 1894 ms
            // per step.
            int time = maxMillisec / 95;

            // プログレス値を初期化する
            this.Progress = 0;
            // Ends only when IsFinishedInstall is set elsewhere, so it blocks the caller for as
            // long as the install runs; Progress stops rising once it reaches 96, but the loop
            // keeps sleeping.
            while (!this.IsFinishedInstall)
            {
                // プログレス１％ずつ増やしていく
                if (Progress <= 95)
                {
                    this.Progress++;
                }

                whlie += time;
                Thread.Sleep(time);
            }

            // インストール完了したら100%まで表示させる
            while (this.Progress < 100)
            {
                // Finishing ramp, traced: from 96 the next step gives 106, which the setter clamps
                // to 100, so there is one 50 ms step; from 40 it takes six steps, 50 through 100.
                this.Progress += 10;
                Thread.Sleep(50);
            }

            // 完了手前で少し時間を作る
            Thread.Sleep(ViewModelSettings.WaitTimeForEndProgress);
        }
    }
}
