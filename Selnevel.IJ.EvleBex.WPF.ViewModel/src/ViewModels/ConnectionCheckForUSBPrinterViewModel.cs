namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    using System.Linq;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

    /// <summary>
    /// The connection check for USB printer screen
    /// </summary>
    public class ConnectionCheckForUSBPrinterViewModel : EvleBexViewModelBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionCheckForUSBPrinterViewModel" /> class.
        /// </summary>
        /// <param name="objectArgs">The package object from last view.</param>
        public ConnectionCheckForUSBPrinterViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.ShowContinuously, ExitButtonState.Default)
        {
            msUseCase = ExtractAppUseCase<IMSetupConnectionUseCase>();

            StartupProcess = () =>
            {
                // A supported printer is recorded only after a successful search; otherwise
                // IsDetectedSupportPrinter keeps its previous value and is returned with the
                // search result.
                var resultSearch = msUseCase.SearchTargetUsbPrinter();

                if (resultSearch == ViewProcessResult.SUCCEEDED)
                {
                    // Select the first USB connected printer if any is detected
                    if (msUseCase?.DetectedAllPrinters.Where(mp => mp.IsUsbConnected == true).Count() > 0)
                    {
                        var result = msUseCase?.DetectedAllPrinters.Where(mp => mp.IsUsbConnected == true).FirstOrDefault();
                        // Only the first USB-connected printer is considered; if it is
                        // unsupported, no target is set even when a later USB printer would be
                        // supported.
                        IsDetectedSupportPrinter = !result.IsUnsupported;
                        if (IsDetectedSupportPrinter == true)
                        {
                            msUseCase.TargetPrinter = result;
                        }
                    }
                }

                // The search result and the support flag are both returned to the startup handler.
                return new object[] { resultSearch, IsDetectedSupportPrinter };
            };

            AutoNavigateCommand = RegisterCommand(() =>
            {
                // Saving information for file save
                if (IsDetectedSupportPrinter)
                {
                    msUseCase.SaveStorageUsbPrinterForStep3();
                }

                GoToNext();
            }, nameof(AutoNavigateCommand), ViewCommandType.FlowControl);
        }

        #endregion Constructor

        #region Protected properties

        /// <summary>
        /// Gets or sets a value indicating whether a supported USB printer is detected.
        /// </summary>
        protected bool IsDetectedSupportPrinter { get; set; }

        #endregion Protected properties

        #region Public methods

        /// <summary>
        /// Process to be executed when moved to this screen
        /// </summary>
        /// <returns>Returns Task object.</returns>
        public override async System.Threading.Tasks.Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // The screen has no user interaction; it always moves on once startup completes.
            AutoNavigateCommand.Execute();
        }

        #endregion Public methods

        #region Private Props

        private readonly IMSetupConnectionUseCase msUseCase;

        #endregion Private Props
    }
}
