using System;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Base = Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common
{
    /// <summary>
    /// The Base View Model class for prnt-wifi-other-search and prnt-wifi-other-search-wirelessdirect screen
    /// </summary>
    public abstract class SelectIFForWirelessViewModelBase : EvleBexViewModelBase
    {
        #region Private Members

        /// <summary>
        /// The member of MsConnectionUsecase
        /// </summary>
        private readonly IMSetupConnectionUseCase msUseCase;

        /// <summary>
        /// The wifi IF value user selected
        /// </summary>
        private ConnectWifiIF selectedWifiIF;

        #endregion

        /// <summary>
        /// Initializes a new instance of the SelectIFForWirelessViewModelBase class.
        /// </summary>
        /// <param name="objectArgs">Default parameter</param>
        public SelectIFForWirelessViewModelBase(object[] objectArgs)
            : base(objectArgs, ExitButtonState.NoCancel)
        {
            // Get use case from constructor parameter
            msUseCase = ExtractAppUseCase<IMSetupConnectionUseCase>();

            // To register NextButtonCommand
            NextButtonCommand = RegisterCommand(() =>
            {
                // Wireless Direct skips the adapter check because the path below needs a connected
                // wireless or wired adapter, and Direct does not.
                if (SelectedWifiIF == ConnectWifiIF.Direct)
                {
                    msUseCase.SelectedIF = ConnectAllIF.WifiDirect;
                    InnerGotoNextCommand.Execute();
                }
                else
                {
                    // The preparing state is entered before the adapter check so the user cannot
                    // trigger navigation twice while it runs.
                    PrepareForNavigate();

                    // Check nic state
                    msUseCase.CheckNicState();

                    // Check both wifi nic is disable
                    if (msUseCase.LatestWifiNicState != WifiNicState.Connected
                        && msUseCase.LatestWiredNicState != WiredNicState.Connected)
                    {
                        // The preparing state must be ended before the popup, otherwise the page
                        // stays locked behind the dialog.
                        StopPreparingNavigate();
                        ShowPopupCommand.Execute();
                    }
                    else
                    {
                        // SelectedIF is set before navigating so that the pre-next process and the
                        // next page see WifiInfra.
                        msUseCase.SelectedIF = ConnectAllIF.WifiInfra;
                        SelectInfraInnerCommand.Execute();
                    }
                }
            }, nameof(NextButtonCommand), ViewCommandType.MoveNextPage);

            // To register ShowErrorPopup
            ShowPopupCommand = RegisterInnerCommand(() =>
            {
                ShowPopupDialog(PopupType.NicDiable);
            }, nameof(ShowPopupCommand), ViewCommandType.ShowSamePagePopup);

            //  To register CloseErrorPopup
            ClosePopupCommand = RegisterCommand(() =>
            {
                HidePopupDialog();
            }, nameof(ClosePopupCommand), ViewCommandType.ClosePopup);

            // Register inner command 'SelectInfraInnerCommand'
            SelectInfraInnerCommand = RegisterInnerCommand(
                () => GoToNext(PreNextProcessForSelectInfra, null, OnPreNextCancelToken),
                nameof(SelectInfraInnerCommand),
                ViewCommandType.MoveNextPage);

            // To register OpenWebManualCommand
            OpenWebManualCommand = RegisterCommand(() =>
            {
                msUseCase.OpenWebViaBrowser(WebManualType.WEB_Interface, isNeedDeviceID: true);
            }, nameof(OpenWebManualCommand), ViewCommandType.Investigate);
        }

        /// <summary>
        /// Gets or sets SelectedWifiIF
        /// </summary>
        public ConnectWifiIF SelectedWifiIF
        {
            get
            {
                // Empty is returned when no value is stored, which the derived constructors use to
                // detect a first visit.
                return GetViewStateProperty(ref selectedWifiIF, ConnectWifiIF.Empty);
            }

            set
            {
                SetViewStateProperty(ref selectedWifiIF, value);
            }
        }

        /// <summary>
        /// Gets or sets NextButtonCommand
        /// </summary>
        public Base.CommandExecutor NextButtonCommand { get; set; }

        /// <summary>
        /// Gets or sets ShowPopupCommand
        /// </summary>
        public Base.CommandExecutor ShowPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets OpenWebManualCommand
        /// </summary>
        public Base.CommandExecutor OpenWebManualCommand { get; set; }

        /// <summary>
        ///  Gets or sets ClosePopupCommand
        /// </summary>
        public Base.CommandExecutor ClosePopupCommand { get; set; }

        /// <summary>
        /// Gets the SelectInfraInnerCommand command
        /// </summary>
        public Base.CommandExecutor SelectInfraInnerCommand { get; private set; }

        #region Pre Invoke Processes

        /// <summary>
        /// Check the GoNext when to set TargetPrinter
        /// </summary>
        /// <returns>Array holding whether the target printer is connected by wifi infra, null if there is no target printer</returns>
        public object PreNextProcessForSelectInfra()
        {
            // Check printer is infra succeed before
            return new object[] { msUseCase.TargetPrinter?.IsWifiInfraConnected };
        }
        #endregion
    }
}
