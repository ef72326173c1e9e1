using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// ViewModel for SearchPrinterWithIPAddressSuccess Page.
    /// </summary>
    public class SearchPrinterWithIPAddressSuccessViewModel : ConnectionSuccessViewModelBase
    {
        /// <summary>
        /// constructor of <see cref="SearchPrinterWithIPAddressSuccessViewModel"/>
        /// </summary>
        /// <param name="objectArgs">object array.</param>
        public SearchPrinterWithIPAddressSuccessViewModel(object[] objectArgs) : base(objectArgs)
        {
        }
    }

    /// <summary>
    /// ViewModel for SearchPrinterWithIPAddress Page.
    /// </summary>
    public class SearchPrinterWithIPAddressViewModel : EvleBexViewModelBase
    {
        private readonly IMSetupConnectionUseCase msUseCase;

        private readonly IMSetupIPSearchInfo msIPSearch;

        /// <summary>
        /// render control. 
        /// </summary>
        public ObservableCollection<IMSetupPrinter> SearchededPrinters { get; internal set; } = new
            ObservableCollection<IMSetupPrinter>();

        /// <summary>
        /// constructor of <see cref="SearchPrinterWithIPAddressViewModel"/>
        /// </summary>
        /// <param name="objectArgs">object array.</param>
        public SearchPrinterWithIPAddressViewModel(object[] objectArgs) : base(objectArgs, skipBackState: SkipBackState.ShowCurrentExecutableState)
        {
            msUseCase = ExtractAppUseCase<IMSetupConnectionUseCase>();

            msIPSearch = msUseCase.IPSearchInfo;

            StartupProcess = () =>
            {
                var val = msUseCase.SearchTargetPrinterByIpAddress(msIPSearch);

                // Only the first detected printer is examined; a null list or an empty list both
                // leave both flags false.
                var temp = msUseCase.DetectedAllPrinters?.ToList().FirstOrDefault();

                if ((val == ViewProcessResult.Completed) &&
                temp != null)
                {
                    // An unsupported printer never becomes the target printer, even when the
                    // search completed.
                    if (temp.IsUnsupported)
                    {
                        IsUnsupportPrinterDetected = true;
                    }
                    else
                    {
                        IsSupportPrinterDetected = true;
                        msUseCase.TargetPrinter = temp;
                    }
                }

                return val;
            };

            OpenWebManualCommand = RegisterCommand(
                () =>
                {
                    msUseCase.OpenWebViaBrowser(WebManualType.WEB_IPSearchError, isNeedDeviceID: true);
                },
                nameof(OpenWebManualCommand),
                ViewCommandType.AdditionalCommand);

            SearchAgainCommand = RegisterCommand(
                () =>
                {
                    GoToNext();
                },
                nameof(SearchAgainCommand),
                ViewCommandType.GoForwardCommand);

            ShowPopupCommand = RegisterInnerCommand(
                () =>
                {
                    ShowPopupDialog(PopupType.SearchWithIPFail);
                },
                nameof(ShowPopupCommand),
                ViewCommandType.GoBackCommand);

            ShowPopupCommandUnsupported = RegisterInnerCommand(
                () =>
                {
                    ShowPopupDialog(PopupType.SearchWithIPFail_UnsupportDevice);
                },
                nameof(ShowPopupCommandUnsupported),
                ViewCommandType.GoBackCommand);

            // The base auto-navigate command is replaced so that the printer found by IP search is
            // saved before the page moves forward.
            AutoNavigateCommand = RegisterCommand(
                () =>
                {
                    msUseCase.SaveStorageIPSearchPrinterForStep3();
                    GoToNext();
                },
                nameof(AutoNavigateCommand),
                ViewCommandType.GoForwardCommand);
        }
    
        /// <summary>A command that show a popup and go next page.</summary>
        public CommandExecutor ShowPopupCommand { get; set; }

        /// <summary>A command that show a popup and go next page.</summary>
        public CommandExecutor ShowPopupCommandUnsupported { get; set; }

        /// <summary>
        /// command when user click the link for open web manual in popup.
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }

        /// <summary>
        /// Command executor which do the actual work of running this command.
        /// </summary>
        public CommandExecutor SearchAgainCommand { get; set; }

        /// <summary>
        /// This prop is true when support printer is detected.
        /// </summary>
        public bool IsSupportPrinterDetected { get; set; }

        /// <summary>
        /// This prop is true when unsupport printer is detected.
        /// </summary>
        public bool IsUnsupportPrinterDetected { get; set; }

        /// <inheritdoc />
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // The unsupported check comes first, but the two flags are set in separate branches,
            // so at most one of them is true after a single startup.
            if (IsUnsupportPrinterDetected)
            {
                ShowPopupCommandUnsupported.Execute();
            }
            else if (IsSupportPrinterDetected)
            {
                AutoNavigateCommand.Execute();
            }
            else
            {
                // Reached when the search failed or found nothing, and the generic IP search
                // failure popup is shown.
                ShowPopupCommand.Execute();
            }
        }
    }
}
