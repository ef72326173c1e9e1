using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ICrossModel = Selnevel.IJ.Common.Utility.ICrossModel;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// ViewModel for SearchFullPrinter Page.
    /// </summary>
    public class SearchFullPrinterViewModel : ShowUnsupportMessageBoxViewModelBase
    {
        /// <summary>
        /// use as GA input. 
        /// </summary>
        public ICrossModel.IUsageInfo DetectedClsDevID { get; set; } =
            new UsageInfo(nameof(DetectedClsDevID));

        /// <summary>
        /// constructor of <see cref="SearchFullPrinterViewModel"/>
        /// </summary>
        /// <param name="objectArgs">object array.</param>
        public SearchFullPrinterViewModel(object[] objectArgs) : base(objectArgs)
        {
            // Runs when the page starts; it returns the search result and whether any supported
            // printer was found, in that order, as an object array.
            StartupProcess = () =>
            {
                using (var cancelToken = new CancellationTokenSource())
                {
                    // The search is bounded by a fixed timeout; once it elapses the token is
                    // cancelled and the search ends with whatever has been found so far.
                    cancelToken?.CancelAfter(ViewModelSettings.TimeoutForSearchAllPrinters);
                    var val = MsUseCase.SearchAllPrintersAndAps(cancelToken);

                    // True only if at least one detected printer is supported; an empty detection
                    // list gives false.
                    var isAnySupportModel = MsUseCase.DetectedAllPrinters.ToList().Exists(mp => mp.IsUnsupported == false);

                    var isDetectEp = UsageInfoCollector.ExtractUsageInfoValue("IsDetectEPPrinter");
                    // The "is true" pattern matches only a boxed true, so a null or non-bool value
                    // does not send the event.
                    if (isDetectEp is true)
                    {
                        CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_ep_printer_detect);
                    }

                    return new object[] { val, isAnySupportModel };
                }
            };

            ShowCofirmPopupCommand = RegisterCommand(
                () =>
                {
                    // Change TargetPrinter here.
                    var tp = MsUseCase.DetectedAllPrinters.FirstOrDefault(mp => mp.IsDetectedAsClsPrinter && mp.IsUnsupported == false);

                    // The target printer is recorded here before it is assigned, so a null printer
                    // is passed on as it stands when no supported printer is detected as CLS.
                    DetectedClsDevID?.UpdateByValue(tp);
                    MsUseCase.TargetPrinter = tp;

                    // The popup is shown after TargetPrinter is set, because the popup's name and
                    // serial bindings read from TargetPrinter.
                    ShowPopupDialog(PopupType.ClSConfirmConnectMethodSetup);

                    // sending the [printer_search_result] event.
                    CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_printer_search_result);
                },
                nameof(ShowCofirmPopupCommand),
                ViewCommandType.GoBackCommand);

            ConnectCommand = RegisterCommand(
                () =>
                {
                    // Connecting from the popup always fixes the interface to Wi-Fi infrastructure
                    // before moving on.
                    MsUseCase.SelectedIF = ConnectAllIF.WifiInfra;
                    GoToNext();
                },
                nameof(ConnectCommand),
                ViewCommandType.GoForwardCommand);

            OtherConnectIFInPopupCommand = RegisterCommand(
                () =>
                {
                    GoToNext();
                },
                nameof(OtherConnectIFInPopupCommand),
                ViewCommandType.GoForwardCommand);

            InnerCommandForSelectCancel = RegisterInnerCommand(
                () =>
                {
                    GoToNext();
                },
                nameof(InnerCommandForSelectCancel),
                ViewCommandType.GoForwardCommand);

            OpenWebManualInPopupCommand = RegisterCommand(
                () =>
                {
                    MsUseCase.OpenWebViaBrowser(WebManualType.WEB_Interface, true);
                },
                nameof(OpenWebManualInPopupCommand),
                ViewCommandType.AdditionalCommand);
        }

        /// <summary>
        /// Printer name which is detected as CLS printer.
        /// </summary>
        public string TargetClsPrinterName => MsUseCase.TargetPrinter?.DeviceID;

        /// <summary>
        /// Serial number of a printer which is detected as CLS printer.
        /// </summary>
        public string TargetClsSerialNum => MsUseCase.TargetPrinter?.SerialNumberForView;

        /// <summary>
        /// SSID of the access point connected before CLS.
        /// </summary>
        public string TargetSsidName => MsUseCase.CountConnectedWifiNic == 1 ? (MsUseCase.ApConnectedBeforeCls?.Ssid ?? ViewModelConstants.NoItemString) : ViewModelConstants.NoItemString;

        /// <summary>
        /// command when user click the link for open web manual in popup.
        /// </summary>
        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        /// <summary>
        /// Command executor which do the actual work of running this command.
        /// </summary>
        /// <remarks>User select cancel popup, go to next page.</remarks>
        public override CommandExecutor InnerCommandForSelectCancel { get; set; }

        /// <summary>
        /// Command executor which do the actual work of running this command.
        /// </summary>
        public CommandExecutor ConnectCommand { get; set; }

        /// <summary>
        /// Command executor which do the actual work of running this command.
        /// </summary>
        public CommandExecutor OtherConnectIFInPopupCommand { get; set; }

        /// <summary>A command that show a confirm popup and go next page.</summary>
        internal CommandExecutor ShowCofirmPopupCommand { get; set; }

        /// <inheritdoc/>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            var detectedPrinterList = MsUseCase.DetectedAllPrinters.ToList();
            // The confirm popup appears only when exactly one supported printer is detected as
            // CLS; with two or more it is unclear which to use, so the flow falls through to auto
            // navigation.
            if ((detectedPrinterList.FindAll(mp => mp.IsDetectedAsClsPrinter && mp.IsUnsupported == false).Count == 1) &&
                (MsUseCase.IsInductionToCLSBeforeSelectIF() == AppCLSInductionResult.Executable))
            {
                ShowCofirmPopupCommand.Execute();
            }
            else if (!detectedPrinterList.Exists(mp => mp.IsUnsupported == false) && detectedPrinterList.Exists(mp => mp.IsDetectedAsClsPrinter && mp.IsUnsupported))
            {
                ShowMessageBoxCommand.Execute();
            }
            else
            {
                AutoNavigateCommand.Execute();
            }
        }
    }
}
