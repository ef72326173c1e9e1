/*
 * Abstract base for screens that steer the user toward a setup guide. It takes the connection use
 * case from its arguments and registers five commands: back to top; next, which opens a
 * network-setup confirmation popup; a move to another connection interface, guarded by a
 * target-printer check; a troubleshooting message box; and that box's OK action.
 * ShowMessageBoxCommand and InnerMessageBoxOkCommand work as a pair: the first shows the box, and
 * the second opens the network trouble guide in the browser and closes the window.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// 印刷しない人向けInductionToTRLViewModel実装
    /// </summary>
    public abstract class InductionToTRLViewModelBase : EvleBexViewModelBase
    {
        public InductionToTRLViewModelBase(object[] objectArgs) : 
            base(objectArgs, ExitButtonState.CanBeDisabled)
        {
            this.MsUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();

            this.BackToTopCommand = RegisterCommand(
                () => BackToTop(),
                nameof(this.BackToTopCommand),
                ViewCommandType.Type3);

            this.NextButtonCommand = RegisterCommand(() =>
            {
                this.ShowPopupDialog(PopupType.ConfirmNWSetup);
            }, nameof(this.NextButtonCommand), ViewCommandType.Type4);

            this.OtherConnectIFCommand = RegisterCommand(() =>
            {
                // PreNextProcessForInductionToTRL is passed as the pre-next step along with
                // OnPreNextCancelToken. Its bool result tells whether a target printer is known.
                GoToNext(PreNextProcessForInductionToTRL, null, OnPreNextCancelToken);
            }, nameof(this.OtherConnectIFCommand), ViewCommandType.Type2);

            this.ShowMessageBoxCommand = RegisterCommand(() =>
            {
                // The analytics event is sent before the message box appears.
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_popupview);
                this.ShowMessageBox(MessageBoxType.NetworkTroubleShootGuide);
            }, nameof(this.ShowMessageBoxCommand), ViewCommandType.Type4);

            this.InnerMessageBoxOkCommand = RegisterInnerCommand(() =>
            {
                // ネットワーク接続ガイドを開きます
                this.MsUseCase.OpenWebViaBrowser(WebManualType.WEB_NWTrouble, true);
                // 画面を閉じます
                this.CloseWindow();
            },
            nameof(this.InnerMessageBoxOkCommand),
            ViewCommandType.Type10);
        }

        /// <summary>
        /// 次へ遷移する前の処理
        /// </summary>
        /// <returns>プリンタの情報が取得できている場合True。それ以外はFalse</returns>
        public object PreNextProcessForInductionToTRL()
        {
            // Returns a boxed bool that is true only when the connection use case already holds a
            // target printer.
            return this.MsUseCase.TargetPrinter != null;
        }

        /// <summary>
        /// Gets or sets the NextButtonCommand
        /// </summary>
        public CommandExecutor NextButtonCommand { get; set; }

        /// <summary>
        /// Gets or sets the BackToTopCommand
        /// </summary>
        public CommandExecutor BackToTopCommand { get; set; }

        /// <summary>
        /// Gets or sets the OtherConnectIFCommand
        /// </summary>
        public CommandExecutor OtherConnectIFCommand { get; set; }

        /// <summary>
        /// Gets or sets the ShowMessageBoxCommand
        /// </summary>
        public CommandExecutor ShowMessageBoxCommand { get; set; }

        /// <summary>
        /// Get EvleBex Module
        /// </summary>
        protected IMSetupConnectionUseCase MsUseCase { get; }
    }
}
