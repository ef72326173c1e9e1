namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

    /// <summary>
    /// The base class of screen to show the list of search results
    /// </summary>
    public abstract class SearchPrinterSuccessViewModelBase : EvleBexViewModelBase
    {
        private IMSetupPrinter selectedPrinter = null;

        #region Public properties

        /// <summary>
        /// Gets the list of search results
        /// </summary>
        public ObservableCollection<IMSetupPrinter> ListedPrinters { get; internal set; } = new ObservableCollection<IMSetupPrinter>();

        /// <summary>
        /// Gets or sets the IMSetup printer
        /// </summary>
        public IMSetupPrinter SelectedPrinter
        {
            get
            {
                // Falls back to the first listed printer when no view state is stored, so
                // SelectedPrinter is null only for an empty list.
                return GetViewStateProperty(ref selectedPrinter, ListedPrinters?.FirstOrDefault());
            }

            set
            {
                SetViewStateProperty(ref selectedPrinter, value);
            }
        }

        /// <summary>
        /// Gets or sets the command executor
        /// </summary>
        public CommandExecutor NextButtonCommand { get; set; }

        /// <summary>
        /// Gets or sets the command executor
        /// </summary>
        public CommandExecutor OtherPrinterCommand { get; set; }

        /// <summary>
        /// Gets or sets the command executor
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }

        #endregion
        #region Protected props

        protected IMSetupConnectionUseCase MsUseCase { get; }

        #endregion Protected props

        #region Constructor

        /// <summary>
        /// Initializes an instance of the <see cref="SearchPrinterSuccessViewModelBase" /> class.
        /// </summary>
        /// <param name="objectArgs">The delivery object.</param>
        public SearchPrinterSuccessViewModelBase(object[] objectArgs) : base(objectArgs, ExitButtonState.EvleBexCancelTitle)
        {
            MsUseCase = ExtractAppUseCase<IMSetupConnectionUseCase>();

            // Unsupported printers never appear in the list; the list stays empty when the use
            // case is missing.
            var detectPrinters = MsUseCase?.DetectedAllPrinters.ToList().FindAll(mp => !mp.IsUnsupported);
            if(detectPrinters != null)
            {
                // Printers that have a ClsPrinter come first, so the default selection, which is
                // the first entry, prefers them.
                ListedPrinters = new ObservableCollection<IMSetupPrinter>(
                detectPrinters.OrderByDescending(x => x.ClsPrinter != null));
            }
            OtherPrinterCommand = RegisterCommand(() =>
            {
                // Every listed printer, the selected one included, is excluded from later searches
                // before moving on, so a new search looks only for other printers.
                IgnorePrinters(true);
                GoToNext();
            }, nameof(OtherPrinterCommand), ViewCommandType.FlowControl);

            OpenWebManualCommand = RegisterCommand(() =>
            {
                MsUseCase.OpenWebViaBrowser(WebManualType.WEB_SerialNumber, true);
            }, nameof(OpenWebManualCommand), ViewCommandType.Fire);
        }

        #endregion Constructor

        #region Protected methods

        /// <summary>
        /// The target of regenerating is excluded from printer candidates according to the conditions
        /// </summary>
        /// <param name="isContainedSelectedPrinter">If it is True, even the selected printer is included in the target of excluding</param>
        protected void IgnorePrinters(bool isContainedSelectedPrinter)
        {
            foreach (var printer in ListedPrinters)
            {
                // With false, every listed printer except the current selection is excluded.
                if (isContainedSelectedPrinter || printer != SelectedPrinter)
                {
                    MsUseCase.SetIgnorePrinters(printer);
                }
            }
        }

        #endregion Protected methods
    }
}
