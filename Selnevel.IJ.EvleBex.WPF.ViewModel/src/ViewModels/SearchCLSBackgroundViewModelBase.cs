using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// SearchCLSBackgroundViewModelBase.
    /// </summary>
    public abstract class SearchCLSBackgroundViewModelBase : EvleBexViewModelBase
    {
        /// <summary>
        /// Gets or sets a value indicating whether alternativeMethodCommand is executed.
        /// </summary>
        public bool IsExecuteAlternativeMethodCommand { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether message box is show.
        /// </summary>
        public bool IsMessageboxShow { get; set; }

        /// <summary>
        /// Gets or sets the alternative method command.
        /// </summary>
        public CommandExecutor AlternativeMethodCommand { get; set; }

        /// <summary>
        /// Gets the detected cls printer name property.
        /// </summary>
        public string TargetClsPrinterName => this.DetectedClsPrinter.DeviceID;

        /// <summary>
        /// Gets the detected cls printer serial number property.
        /// </summary>
        public string TargetClsSerialNum => this.DetectedClsPrinter.SerialNumberForView;

        /// <summary>
        /// Gets the target ssid name.
        /// </summary>
        public string TargetSsidName
        {
            get
            {
                // The SSID is shown only when exactly one Wi-Fi adapter is connected; with none or
                // several it cannot be told which network the printer joined, so the placeholder
                // text is returned.
                if (this.MsUseCase.CountConnectedWifiNic != 1)
                {
                    return ViewModelConstants.NoItemString;
                }

                // Check for null and return default message if null.
                return this.MsUseCase.ApConnectedBeforeCls?.Ssid ?? ViewModelConstants.NoItemString;
            }
        }

        /// <summary>
        /// Gets the detected cls printer property.
        /// </summary>
        public IMSetupPrinter DetectedClsPrinter { get; protected set; }

        /// <summary>
        /// Gets or sets the set target and connect command.
        /// </summary>
        public CommandExecutor SetTargetAndConnectCommand { get; set; }

        /// <summary>
        /// Gets or sets the connect command.
        /// </summary>
        public CommandExecutor ConnectCommand { get; set; }

        /// <summary>
        /// Gets or sets the connect other printer command.
        /// </summary>
        public CommandExecutor ConnectOtherPrinterCommand { get; set; }

        /// <summary>
        /// Gets or sets the other connect I/F command.
        /// </summary>
        public CommandExecutor OtherConnectIFCommand { get; set; }

        /// <summary>
        /// Gets or sets the open Web manual in popup.
        /// </summary>
        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets the show cofirm popup command.
        /// </summary>
        internal CommandExecutor ShowCofirmPopupCommand { get; set; }

        /// <summary>
        /// Gets the use case.
        /// </summary>
        protected IMSetupConnectionUseCase MsUseCase { get; }

        /// <summary>
        /// Gets a value indicating whether cls printer supported.
        /// </summary>
        private bool IsDetectedSupportClsPrinter
        {
            // A printer counts as detected only while the last search returned a non-null printer;
            // each search pass overwrites it, so a failed pass clears it.
            get { return this.DetectedClsPrinter != null; }
        }

        /// <summary>
        /// SearchCLSBackgroundViewModelBase construnctor.
        /// </summary>
        /// <param name="objectArgs">The arguments.</param>
        /// <param name="caller">Name of the caller.</param>
        public SearchCLSBackgroundViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null)
            : base(objectArgs, SkipBackState.In, caller)
        {
            this.MsUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();

            // The popup type is fixed once at construction: with no target printer yet the
            // explicit confirmation variant is used, otherwise the ordinary one. Setting a target
            // later does not change it.
            var confirmPopupType = this.MsUseCase.TargetPrinter == null
                ? PopupType.ConfirmExplicitlyPKConnectionWIFI2ndPrinter : PopupType.ConfirmPKConnectionWIFI2ndPrinter;

            // Create command for show target printed info popup.
            this.ShowCofirmPopupCommand = this.RegisterCommand(
                () =>
                {
                    // Only an existing target printer is refreshed with the detected printer's
                    // cloud data; when either is null nothing is updated and the popup still
                    // opens.
                    this.MsUseCase.TargetPrinter?.Update(this.DetectedClsPrinter?.ClsPrinter);
                    this.ShowPopupDialog(confirmPopupType);
                },
                nameof(this.ShowCofirmPopupCommand),
                ViewCommandType.Inner);

            // Create command for page select use case and go to next page with KeepState = True.
            this.SetTargetAndConnectCommand = this.RegisterCommand(
                () =>
                {
                    // Create a target printer to search again and Connect again.
                    this.MsUseCase.TargetPrinter = this.DetectedClsPrinter;

                    // Go to PK connection print BJ.
                    this.GoToNext();
                },
                nameof(this.SetTargetAndConnectCommand),
                ViewCommandType.Normal);

            // Create command for connect command.
            this.ConnectCommand = this.RegisterCommand(
                () =>
                {
                    // Go to PK connection support.
                    this.GoToNext();
                },
                nameof(this.ConnectCommand),
                ViewCommandType.Normal);

            // Create command for connect other printer command.
            this.ConnectOtherPrinterCommand = this.RegisterCommand(
                () =>
                {
                    // Go to connect by search Printer By Bonjor.
                    this.MsUseCase.SetIgnorePrinters(this.DetectedClsPrinter);
                    // The detected printer is put on the ignore list before moving on, so the next
                    // search does not offer the same printer again.
                    this.GoToNext();
                },
                nameof(this.ConnectOtherPrinterCommand),
                ViewCommandType.Normal);

            // Create command for other connect I/F command.
            this.OtherConnectIFCommand = this.RegisterCommand(
                () =>
                {
                    // Go to Type Page select Screen.
                    this.GoToNext();
                },
                nameof(this.OtherConnectIFCommand),
                ViewCommandType.Normal);

            // Create command for alternativeMethodCommand.
            this.AlternativeMethodCommand = this.RegisterCommand(
                () =>
                {
                    // Cancelling the startup token stops the background search loop; the flag set
                    // next tells OnNavigatedAsync that the cancel came from this command and not
                    // from Back.
                    this.OnStartupCancelToken?.Cancel();
                    this.IsExecuteAlternativeMethodCommand = true;
                },
                nameof(this.AlternativeMethodCommand),
                ViewCommandType.Normal);

            // Create command for open manual in popup command.
            this.OpenWebManualInPopupCommand = this.RegisterCommand(
                () => this.MsUseCase.OpenWebViaBrowser(WebManualType.WEB_Interface, true, true),
                nameof(this.OpenWebManualInPopupCommand),
                ViewCommandType.Popup);

            // Create clear procedure for PreBack .
            this.PreBackProcess = () =>
            {
                // Cancel Search Cls Printer.
                this.OnStartupCancelToken?.Cancel();

                // Update the result.
                return ViewProcessResult.Cancelled;
            };
        }

        /// <inheritdoc />
        public override async Task OnNavigatedAsync()
        {
            // Runs after the base navigation logic, which finishes the startup process, so the
            // detected printer and the cancel state are already final here.
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // A search that was not cancelled may still have found nothing, in which case the page
            // simply stays put with no popup.
            if (!this.IsStartupCancelledOrDisposed())
            {
                if (this.IsDetectedSupportClsPrinter)
                {
                    // if cloud searching Cls printer supported, then show cofirm popup.
                    this.ShowCofirmPopupCommand.Execute();
                }
            }
            else if (this.IsExecuteAlternativeMethodCommand)
            {
                // Go to next when when AlternativeMethodCommand is executed.
                this.AutoNavigateCommand.Execute();
            }
        }

        /// <summary>
        /// Detect Specific Cls Printer
        /// <returns>ViewProcessResult</returns>
        /// </summary>
        protected ViewProcessResult DetectSpecificClsPrinter()
        {
            // Loop for Detect only SupportClsPrinter for inductionToCLS.
            while (true)
            {
                // Execute BJSearching SupportClsPrinter
                this.DetectedClsPrinter = this.MsUseCase.DetectSpecificClsPrinter(this.OnStartupCancelToken);

                // expected Detecting IsDetectedSupportClsPrinter == true and IsInductionToCLSAfterSelectIF == true
                if (this.IsDetectedSupportClsPrinter && this.MsUseCase.IsInductionToCLSAfterSelectIF())
                {
                    // Both conditions must hold together; a detected printer alone keeps the loop
                    // polling until the use case also allows the cloud induction.
                    break;
                }

                // If Startup Cancelled Or Disposed
                if (this.IsStartupCancelledOrDisposed())
                {
                    // Cancellation is checked only after a search pass, so a cancel lands at the
                    // latest one pass plus the one-second pause later.
                    return ViewProcessResult.Cancelled;
                }

                // Sleep 1000 milliseconds
                Thread.Sleep(1000);
            }

            // After leaving the loop through the break the printer is never null, so this returns
            // Succeeded on that path.
            return this.DetectedClsPrinter == null ? ViewProcessResult.Error : ViewProcessResult.Succeeded;
        }
    }
}
