using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Base = Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The View Model class for web-tru-start screen
    /// </summary>
    public class WirelessRouterCheckViewModel : EvleBexViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the WirelessRouterCheckViewModel class.
        /// </summary>
        /// <param name="objectArgs">Default parameter</param>
        public WirelessRouterCheckViewModel(object[] objectArgs)
            : base(objectArgs, ExitButtonState.NoCancel)
        {
            MsUseCase = ExtractAppUseCase<IMSetupConnectionUseCase>();

            ContinueCommand = RegisterCommand(() =>
            {
                // IsClsSuccess != false lets a null result pass, so only an explicit CLS failure
                // skips the popup; a null printer never shows it.
                if(MsUseCase.TargetPrinter?.IsDetectedAsClsPrinter == true
                    && MsUseCase.TargetPrinter?.IsClsSuccess != false
                    && MsUseCase.IsInductionToCLSAfterSelectIF() == AppCLSInductionResult.Executable)
                {
                    ShowPopupCommand.Execute();
                }
                else
                {
                    GoToNext(PreNextProcessForContinue, null, OnPreNextCancelToken);
                }
            }, nameof(ContinueCommand), ViewCommandType.MoveNextPage);

            OtherConnectIFCommand = RegisterCommand(() =>
            {
                GoToNext(PreNextProcessForOtherConnectIF, null, OnPreNextCancelToken);
            }, nameof(OtherConnectIFCommand), ViewCommandType.MoveNextPage);

            ShowPopupCommand = RegisterInnerCommand(() =>
            {
                var targetPrinter = MsUseCase.TargetPrinter;
                // These values are read just before the popup opens so it shows the current target
                // printer, and they are null when there is none.
                TargetClsPrinterName = targetPrinter?.DeviceID;
                TargetClsSerialNum = targetPrinter?.SerialNumberForView;
                // The SSID from before CLS is shown only when exactly one wireless adapter is
                // connected; with none or several it is unclear which network applies.
                if(MsUseCase.CountConnectedWifiNic == 1)
                {
                    TargetSsidName = MsUseCase.ApConnectedBeforeCls?.Ssid ?? ViewModelConstants.NoItemString;
                }
                else
                {
                    TargetSsidName = ViewModelConstants.NoItemString;
                }

                ShowPopupDialog(PopupType.ClSConfirmConnectContinueSetup);
            }, nameof(ShowPopupCommand), ViewCommandType.ShowSamePagePopup);

            OpenWebManualInPopupCommand = RegisterCommand(() =>
            {
                MsUseCase.OpenWebViaBrowser(WebManualType.WEB_Interface, isNeedDeviceID: true);
            }, nameof(OpenWebManualInPopupCommand), ViewCommandType.Investigate);

            ConnectCommand = RegisterCommand(() =>
            {
                GoToNext();
            }, nameof(ConnectCommand), ViewCommandType.MoveNextPage);

            OtherConnectIFInPopupCommand = RegisterCommand(() =>
            {
                GoToNext();
            }, nameof(OtherConnectIFInPopupCommand), ViewCommandType.MoveNextPage);
        }

        /// <summary>
        /// Gets TargetClsPrinterName
        /// </summary>
        public string TargetClsPrinterName { get; private set; }

        /// <summary>
        /// Gets TargetClsSerialNum
        /// </summary>
        public string TargetClsSerialNum { get; private set; }

        /// <summary>
        /// Gets TargetSsidName
        /// </summary>
        public string TargetSsidName { get; private set; }

        /// <summary>
        /// Gets or sets the ContinueCommand
        /// </summary>
        public Base.CommandExecutor ContinueCommand { get; set; }

        /// <summary>
        /// Gets or sets the OtherConnectIFCommand
        /// </summary>
        public Base.CommandExecutor OtherConnectIFCommand { get; set; }

        /// <summary>
        /// Gets or sets the ShowPopupCommand
        /// </summary>
        public Base.CommandExecutor ShowPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets the OpenWebManualInPopupCommand
        /// </summary>
        public Base.CommandExecutor OpenWebManualInPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets the ConnectCommand
        /// </summary>
        public Base.CommandExecutor ConnectCommand { get; set; }

        /// <summary>
        /// Gets or sets the OtherConnectIFInPopupCommand
        /// </summary>
        public Base.CommandExecutor OtherConnectIFInPopupCommand { get; set; }

        /// <summary>
        /// The Process For Next Command.
        /// </summary>
        /// <returns>To array as a result, return array of results.
        /// null if there is no data that need to be passed</returns>
        public object PreNextProcessForContinue()
        {
            // The next page reads these results by position: CLS induction, location service
            // denial, then admin account.
            return new object[] { MsUseCase.IsInductionToCLSAfterSelectIF(), MsUseCase.IsDeniedLocationService(), MsUseCase.IsAdminAccount() };
        }

        /// <summary>
        /// The Process For Next Command.
        /// </summary>
        /// <returns>Whether a target printer exists</returns>
        public object PreNextProcessForOtherConnectIF()
        {
            // Tells the next page whether a printer was already found, so it can choose its route.
            return MsUseCase.TargetPrinter != null;
        }

        /// <summary>
        /// Gets MsUseCase, a MS Connection AppUseCase
        /// </summary>
        protected IMSetupConnectionUseCase MsUseCase { get; }
    }
}
