/*
 * Interface-guide screen. Opening the web manual enables the next button, and the pre-next check
 * lets navigation proceed only when the connection use case already holds a target printer.
 * Back-button visibility is held as view state with DefaulBackButtonVisibility as the fallback
 * value. Subclasses choose whether the button appears by setting that property.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// 「インターフェイスガイドを見ながら設定を進める」初期画面（戻るボタン表示/非表示選択版）
    /// </summary>
    public class WebTRLManualViewModel : EvleBexViewModelBase
    {
        private readonly IMSetupConnectionUseCase msUseCase;

        /// <summary>
        /// The getter passes DefaulBackButtonVisibility as the fallback. That value is false unless
        /// a subclass sets it.
        /// </summary>
        private bool isBackButtonVisible = true;
        /// <summary>
        /// Starts false and becomes true only when OpenWebManualCommand runs.
        /// </summary>
        private bool isNextButtonEnable;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebTRLManualViewModel"/> class.
        /// </summary>
        public WebTRLManualViewModel(object[] objectArgs)
            : base(objectArgs, ExitButtonState.CanBeDisabled)
        {
            this.msUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();

            
            this.OpenWebManualCommand = RegisterCommand(() =>
            {
                // Set before the browser call, so next is enabled as soon as the command runs.
                this.IsNextButtonEnable = true;
                // ユーザーマニュアルを開く
                this.msUseCase.OpenWebViaBrowser(WebManualType.WEB_TUTOManual, true);
            }, nameof(this.OpenWebManualCommand), ViewCommandType.Type6);
            
            this.PreNextProcess = () =>
            {
                // 遷移時にTargetPrinter(NW)が取れているか確認する
                var isExistPrinter = this.msUseCase.TargetPrinter != null;
                // True only when the use case already holds a target printer. The value is handed
                // back as the pre-next result.
                return isExistPrinter;
            };
        }

        /// <summary>
        /// DefaulBackButtonVisibility
        /// 戻るボタン表示の既定値
        /// </summary>
        protected bool DefaulBackButtonVisibility { get; set; }

        /// <summary>
        /// Gets or sets the IsBackButtonVisible
        /// </summary>
        public bool IsBackButtonVisible
        {
            get
            {
                return GetViewStateProperty(ref this.isBackButtonVisible, this.DefaulBackButtonVisibility);
            }

            set
            {
                SetViewStateProperty(ref this.isBackButtonVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets the IsNextButtonEnable
        /// </summary>
        public bool IsNextButtonEnable
        {
            get
            {
                // Read straight from the field, unlike IsBackButtonVisible, so no view-state
                // fallback applies.
                return this.isNextButtonEnable;
            }

            set
            {
                SetViewStateProperty(ref this.isNextButtonEnable, value);
            }
        }

        /// <summary>
        /// Gets or sets the OpenWebManualCommand
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }
    }
}
