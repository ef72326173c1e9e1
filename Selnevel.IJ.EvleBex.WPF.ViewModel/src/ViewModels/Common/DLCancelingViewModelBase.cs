using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

using System.ComponentModel;
using static Selnevel.IJ.Common.ViewModel.Properties.SkipBackState;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common
{
    /// <summary>
    /// Manualセットアップのオンラインプロセス中止画面ベースVM
    /// </summary>
    public abstract class DLCancelingViewModelBase : EvleBexViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DLCancelingViewModelBase"/> class.
        /// </summary>
        /// <param name="objectArgs">コンストラクター引数</param>
        public DLCancelingViewModelBase(object[] objectArgs)
            : base(objectArgs, skipBackState: SkipBackState.BackToTop)
        {
            this.OnlineProcessUseCase = this.ExtractAppUseCase<IMSetupOnlineProcessUseCase>();
            this.BackToTopCommand = this.RegisterCommand(
                () =>
                {
                    this.BackToTop();
                },
                nameof(this.BackToTopCommand),
                ViewCommandType.BackToTopCommand);

            this.ExitSetupCommand = this.RegisterCommand(
                () =>
                {
                    this.CloseWindow();
                },
                nameof(this.ExitSetupCommand),
                ViewCommandType.CloseWindowCommand);

            this.RetryCommand = this.RegisterCommand(
                () =>
                {
                    this.GoToNext();
                },
                nameof(this.RetryCommand),
                ViewCommandType.GoToNextCommand);

            this.StartupProcess = () =>
            {
                // The handler is subscribed before IsProcessing is read, so a finish that happens
                // between the two steps still raises the popup instead of being missed. In that
                // race, the popup can be shown twice.
                this.OnlineProcessUseCase.PropertyChanged += this.OnlineProcessPropertyChanged;
                if (!this.OnlineProcessUseCase.IsProcessing)
                {
                    this.ShowCanceledPopupCommand.Execute();
                }

                // Startup always reports success. The popup is driven either by the immediate
                // check or by the property-change event.
                return true;
            };
        }

        /// <summary>
        /// Gets or sets the BackToTop command.
        /// </summary>
        /// <value>BackToTop command</value>
        public CommandExecutor BackToTopCommand { get; set; }

        /// <summary>
        /// Gets or sets the ExitSetup command.
        /// </summary>
        /// <value>ExitSetup command</value>
        public CommandExecutor ExitSetupCommand { get; set; }

        /// <summary>
        /// Gets or sets the Retry command.
        /// </summary>
        /// <value>Retry command</value>
        public CommandExecutor RetryCommand { get; set; }

        /// <summary>
        /// Gets or sets the ShowCanceledPopup command.
        /// </summary>
        /// <value>ShowCanceledPopup command</value>
        internal CommandExecutor ShowCanceledPopupCommand { get; set; }

        /// <summary>
        /// Gets オンラインプロセスとのやり取りを行うアプケーションロジック処理
        /// </summary>
        /// <value>MSetupオンラインプロセスアプケーションロジック処理</value>
        protected IMSetupOnlineProcessUseCase OnlineProcessUseCase { get; }

        /// <summary>
        /// ダウンロードインストル処理の終了を検知した場合、
        /// 中止(キャンセル)ポップアップを表示する。
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> e</param>
        internal void OnlineProcessPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsProcessing notifications from an IMSetupOnlineProcessUseCase sender are acted
            // on. Other properties and other senders are ignored.
            var appUseCase = sender as IMSetupOnlineProcessUseCase;

            // オンラインセットアップの処理状態
            if (appUseCase != null && e.PropertyName == nameof(appUseCase.IsProcessing))
            {
                // 処理が完了した場合はポップアップを表示する。
                if (!appUseCase.IsProcessing)
                {
                    // The popup is shown on the transition to not processing, which means the
                    // canceled download has actually stopped.
                    this.ShowCanceledPopupCommand.Execute();
                }
            }
        }
    }
}
