using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// Cls Fail VM
    /// </summary>
    public class CLSFailViewModel : EvleBexViewModelBase
    {
        private readonly IMSetupConnectionUseCase msUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="CLSFailViewModel" /> class.
        /// </summary>
        /// <param name="objectArgs">precondition info</param>
        public CLSFailViewModel(object[] objectArgs) : base(objectArgs, ExitButtonState.CanNotClose)
        {
            this.msUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () =>
            {
                // The failure is recorded on the target before the screen is shown, regardless of
                // which button the user presses later.
                this.msUseCase.SetClsSuccessOrFailureToTarget(false);
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_cls_failed);
                return ViewProcessResult.AcceptContinue;
            };

            this.OtherConnectIFCommand = this.RegisterCommand(() => this.GoToNext(), nameof(OtherConnectIFCommand), ViewCommandType.Next);

            this.NextButtonCommand = this.RegisterCommand(() =>
            {
                // During an initial setup reached through CLS, Next leads to the web-manual prompt
                // instead of the next screen.
                if (this.msUseCase.IsInitSetupStateViaCLSConnection)
                {
                    this.InnerShowMessageBoxCommand.Execute();
                }
                else
                {
                    this.InnerGotoNextCommand.Execute();
                }
            }, nameof(NextButtonCommand), ViewCommandType.Next);

            this.InnerShowMessageBoxCommand = this.RegisterInnerCommand(() => this.ShowMessageBox(MessageBoxType.InductWebManualAfterCLSFail), nameof(InnerShowMessageBoxCommand), ViewCommandType.ShowPopup);
            this.InnerMessageBoxOkCommand = this.RegisterInnerCommand(() =>
            {
                this.msUseCase.OpenWebViaBrowser(WebManualType.WEB_WebGSAfterCLSFail, false);
                // After opening the web manual the setup window is closed.
                this.CloseWindow();
            }, nameof(InnerMessageBoxOkCommand), ViewCommandType.MessageBoxOk);
        }

        /// <summary>
        /// Gets or sets Command for going to Select SSID Connection
        /// </summary>
        public CommandExecutor OtherConnectIFCommand { get; set; }

        /// <summary>
        /// Gets or sets Command for next button
        /// </summary>
        public CommandExecutor NextButtonCommand { get; set; }

        /// <summary>
        /// Gets or sets Command for opening Message Box
        /// </summary>
        public CommandExecutor InnerShowMessageBoxCommand { get; set; }
    }
}
