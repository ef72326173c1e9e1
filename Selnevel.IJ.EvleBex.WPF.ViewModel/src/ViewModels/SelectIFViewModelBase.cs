namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

    /// <summary>
    /// Base for the network interface selection screen; derived classes supply the pre-next process
    /// run before either interface choice navigates.
    /// </summary>
    public abstract class SelectIFViewModelBase : EvleBexViewModelBase
    {
        #region Private props

        private ConnectIF selectedIF;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the selected interface
        /// </summary>
        public ConnectIF SelectedIF
        {
            get
            {
                // Defaults to ConnectIF.Empty when no view state exists, so nothing is
                // preselected.
                return GetViewStateProperty(ref selectedIF, ConnectIF.Empty, nameof(SelectedIF));
            }

            set
            {
                SetViewStateProperty<ConnectIF>(ref selectedIF, value);
            }
        }

        /// <summary>
        /// Gets or sets the command of next button click.
        /// </summary>
        public CommandExecutor NextButtonCommand { get; set; }

        /// <summary>
        /// Gets or sets the command of selecting Wifi.
        /// </summary>
        public CommandExecutor SelectWifiIfInnerCommand { get; set; }

        /// <summary>
        /// Gets or sets the command of selecting Wired.
        /// </summary>
        public CommandExecutor SelectWiredIfInnerCommand { get; set; }

        /// <summary>
        /// Gets or sets the command of showing popup.
        /// </summary>
        public CommandExecutor ShowPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets the command of opening WebManual.
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }

        /// <summary>
        /// Gets or sets the command of close popup.
        /// </summary>
        public CommandExecutor ClosePopupCommand { get; set; }

        #endregion

        #region Protected props

        protected IMSetupConnectionUseCase MsUseCase { get; }

        #endregion Protected props

        #region Constructor

        /// <summary>
        /// Initializes an instance of the <see cref="SelectIFViewModelBase" /> class.
        /// </summary>
        /// <param name="objectArgs">The delivery object.</param>
        public SelectIFViewModelBase(object[] objectArgs) : 
            base(objectArgs, ExitButtonState.EvleBexCancelTitle)
        {
            MsUseCase = ExtractAppUseCase<IMSetupConnectionUseCase>();
            ShowPopupCommand = RegisterInnerCommand(() =>
            {
                // Opens the popup shown for a disabled network adapter; ClosePopupCommand hides
                // it.
                ShowPopupDialog(PopupType.NicDiable);
            }, nameof(ShowPopupCommand), ViewCommandType.Sync);
            ClosePopupCommand = RegisterCommand(() =>
            {
                HidePopupDialog();
            }, nameof(ClosePopupCommand), ViewCommandType.Async);
            SelectWifiIfInnerCommand = RegisterInnerCommand(() =>
            {
                // Wi-Fi and wired share the same pre-next process; the chosen interface is
                // expected to be in SelectedIF already, because this command passes nothing
                // itself.
                GoToNext(PreNextProcessForSelectNWIF, null, OnPreNextCancelToken);
            }, nameof(SelectWifiIfInnerCommand), ViewCommandType.FlowControl);

            SelectWiredIfInnerCommand = RegisterInnerCommand(() =>
            {
                GoToNext(PreNextProcessForSelectNWIF, null, OnPreNextCancelToken);
            }, nameof(SelectWiredIfInnerCommand), ViewCommandType.FlowControl);
            
            OpenWebManualCommand = RegisterCommand(() =>
            {
                MsUseCase.OpenWebViaBrowser(WebManualType.WEB_Interface, true);
            }, nameof(OpenWebManualCommand), ViewCommandType.Fire);
        }

        #endregion Constructor

        #region Public methods

        /// <summary>
        /// Pre Process for selecting Interface screen.
        /// </summary>
        /// <returns>result object.</returns>
        public abstract object PreNextProcessForSelectNWIF();

        #endregion
    }
}
