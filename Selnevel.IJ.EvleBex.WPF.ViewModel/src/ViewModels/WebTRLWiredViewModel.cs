/*
 * Wired-LAN setup guide screen. Opening the wired tutorial enables the next button. The pre-next
 * check lets navigation proceed only when the connection use case already holds a target printer.
 * The screen mirrors WebTRLManualViewModel but keeps no back-button state.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// 有線LANでの初期設定方法ガイド
    /// </summary>
    public class WebTRLWiredViewModel : EvleBexViewModelBase
    {
        private readonly IMSetupConnectionUseCase msUseCase;
        /// <summary>
        /// Starts false and becomes true once OpenWebManualCommand has run.
        /// </summary>
        private bool isNextButtonEnable;
        public WebTRLWiredViewModel(object[] objectArgs) : base(objectArgs, ExitButtonState.CanBeDisabled)
        {
            this.msUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            
            this.OpenWebManualCommand = RegisterCommand(() =>
            {
                // Set before the browser call, so next is enabled as soon as the command runs.
                IsNextButtonEnable = true;
                // ユーザーマニュアルを開く
                this.msUseCase.OpenWebViaBrowser(WebManualType.WEB_TUTOWired, true);
            }, nameof(this.OpenWebManualCommand), ViewCommandType.Type6);

            this.PreNextProcess = () =>
            {

                // 遷移時にTargetPrinter(NW)が取れているか確認する
                var isExistPrinter = this.msUseCase.TargetPrinter != null;

                // True only when a target printer is already known. The value is returned as the
                // pre-next result.
                return isExistPrinter;
            };
        }
        /// <summary>
        /// Gets or sets the OpenWebManualCommand
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }

        /// <summary>
        /// Gets or sets the IsNextButtonEnable
        /// </summary>
        public bool IsNextButtonEnable
        {
            get
            {
                return this.isNextButtonEnable;
            }

            set
            {
                SetViewStateProperty(ref this.isNextButtonEnable, value);
            }
        }
    }
}
