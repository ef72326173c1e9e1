/*
 * When the printer information step finishes, this screen picks one of several outcomes: an error
 * popup, one of three connection-confirmation popups, or automatic navigation. OnNavigatedAsync
 * and RetryStartupAsync both end in OnNavigateShowPopupIfNeeded. That method reads the last
 * activity result and the target printer's connection flags from the shared MsConnectionUsecase.
 * Each connect command writes SelectedIF into that use case before calling GoToNext.
 * PreAutoNavigateProcess passes two flags to the automatic navigation, and computing the first
 * flag can also set SelectedIF to Usb.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;
using Base = Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The View Model class for prnt-info-driverlicense screen
    /// </summary>
    public class PrinterInfoDLViewModel : PrinterInfoDLViewModelBase
    {
        #region Constructor

        /// <summary>
        /// The initial handling for view model
        /// </summary>
        /// <param name="objectArgs">Default parameter</param>
        public PrinterInfoDLViewModel(object[] objectArgs)
            : base(objectArgs, PopupType.PrinterInfoDownloadError)
        {
            // Init commands
            ShowConfirmWirelessConnectPopupCommand = RegisterCommand(() =>
            {
                // This command and the next two are executed from OnNavigateShowPopupIfNeeded.
                // Each fires when the printer is reachable through exactly one of wireless infra,
                // USB or wired LAN, and direct is unavailable.
                ShowPopupDialog(PopupType.WirelessConfirmConnectMethodSetup);
            }, nameof(ShowConfirmWirelessConnectPopupCommand), ViewCommandType.ShowSamePagePopup);

            ShowConfirmUSBConnectPopupCommand = RegisterCommand(() =>
            {
                ShowPopupDialog(PopupType.USBConfirmConnectMethodSetup);
            }, nameof(ShowConfirmUSBConnectPopupCommand), ViewCommandType.ShowSamePagePopup);

            ShowConfirmWiredConnectPopupCommand = RegisterCommand(() =>
            {
                ShowPopupDialog(PopupType.WiredConfirmConnectMethodSetup);
            }, nameof(ShowConfirmWiredConnectPopupCommand), ViewCommandType.ShowSamePagePopup);

            ConnectByWirelessCommand = RegisterCommand(() =>
            {
                // SelectedIF is written to the shared use case before GoToNext, so the chosen
                // interface is already set when navigation runs.
                MsConnectionUsecase.SelectedIF = ConnectAllIF.WifiInfra;
                GoToNext();
            }, nameof(ConnectByWirelessCommand), ViewCommandType.MoveNextPage);

            ConnectByUSBCommand = RegisterCommand(() =>
            {
                MsConnectionUsecase.SelectedIF = ConnectAllIF.Usb;
                GoToNext();
            }, nameof(ConnectByUSBCommand), ViewCommandType.MoveNextPage);

            ConnectByWiredCommand = RegisterCommand(() =>
            {
                MsConnectionUsecase.SelectedIF = ConnectAllIF.Wired;
                GoToNext();
            }, nameof(ConnectByWiredCommand), ViewCommandType.MoveNextPage);

            OtherConnectIFCommand = RegisterCommand(() =>
            {
                // Unlike the three connect commands, this one leaves SelectedIF as it was before
                // navigating.
                GoToNext();
            }, nameof(OtherConnectIFCommand), ViewCommandType.MoveNextPage);

            OpenWebManualInPopupCommand = RegisterCommand(() =>
            {
                // The second argument asks for the device ID, matching the named isNeedDeviceID
                // used by the other screens for the same call.
                MsConnectionUsecase.OpenWebViaBrowser(WebManualType.WEB_Interface, true);
            }, nameof(OpenWebManualInPopupCommand), ViewCommandType.Investigate);

            // Register PreAutoNavigateProcess
            PreAutoNavigateProcess = () =>
            {
                // Order matters here: IsUsbOnlyModelConnected runs first and may set SelectedIF to
                // Usb as a side effect. The array order [usbOnly, wifiInduction] is what the auto
                // navigation receives.
                var isUsbOnlyModelConnected = IsUsbOnlyModelConnected();
                var isNeedWifiInduction = IsNeedWifiInduction();

                return new object[] {isUsbOnlyModelConnected, isNeedWifiInduction};
            };
        }

        #endregion

        #region View Events

        /// <summary>
        /// Called each time the view is navigated
        /// </summary>
        /// <returns>Task</returns>
        public override async Task OnNavigatedAsync()
        {
            // The base navigation finishes first, because the branch below reads the result of the
            // last recorded process.
            await base.OnNavigatedAsync().ConfigureAwait(false);

            OnNavigateShowPopupIfNeeded();
        }

        /// <summary>
        /// The branch process which need to be handled on each navigation time
        /// </summary>
        public void OnNavigateShowPopupIfNeeded()
        {
            // Any result other than Success, such as a cancelled or failed download, leads to the
            // error popup instead of the interface checks.
            var isRetrySuccess = ActivityHistory.LastProcessAsClone.ProcessResult.Equals(ViewProcessResult.Success);

            if (!isRetrySuccess)
            {
                ShowErrorPopupCommand.Execute();
            }
            else if (MsConnectionUsecase.TargetPrinter.SupportIFPriorityList.Count >= 2)
            {
                // This code is reached only when the printer supports two or more interfaces. Each
                // of the three checks below needs a non-CLS printer with exactly one connection
                // flag true. If two flags are true, for example both USB and wired, no check
                // matches and control falls through to AutoNavigateCommand at the end.
                var latestWifiInfra = MsConnectionUsecase.TargetPrinter.IsWifiInfraConnected;
                var latestUsb = MsConnectionUsecase.TargetPrinter.IsUsbConnected;
                var latestWired = MsConnectionUsecase.TargetPrinter.IsWiredLanConnected;
                var latestDirect = MsConnectionUsecase.TargetPrinter.IsDirectAvailable;

                if (!MsConnectionUsecase.TargetPrinter.IsDetectedAsClsPrinter && latestWifiInfra && !latestUsb && !latestWired && !latestDirect)
                {
                    ShowConfirmWirelessConnectPopupCommand.Execute();
                    return;
                }

                if (!MsConnectionUsecase.TargetPrinter.IsDetectedAsClsPrinter && !latestWifiInfra && latestUsb && !latestWired && !latestDirect)
                {
                    // Example: with a support list of {Wireless, Usb} and only USB connected, the
                    // target is set as USB and the screen navigates on without a popup. If a third
                    // interface is supported, the count test in IsNeedWifiInduction fails and the
                    // USB confirm popup shows instead.
                    if (IsNeedWifiInduction())
                    {
                        MsConnectionUsecase.SetTargetPrinterAsUsb();
                        AutoNavigateCommand.Execute();
                        return;
                    }

                    ShowConfirmUSBConnectPopupCommand.Execute();
                    return;
                }

                if (!MsConnectionUsecase.TargetPrinter.IsDetectedAsClsPrinter && !latestWifiInfra && !latestUsb && latestWired && !latestDirect)
                {
                    ShowConfirmWiredConnectPopupCommand.Execute();
                    return;
                }
            }
            else
            {
                // Printers supporting fewer than two interfaces never get a confirmation popup and
                // always navigate automatically after a successful result.
                AutoNavigateCommand.Execute();
                return;
            }

            // This is reached by the two-or-more-interface path when none of the single-connection
            // patterns matched.
            AutoNavigateCommand.Execute();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets TargetPrinterName
        /// </summary>
        public string TargetPrinterName
        {
            get
            {
                // The getter reads through the use case each time, so it always reflects the
                // current target printer.
                return MsConnectionUsecase.TargetPrinter.DeviceID;
            }
        }

        /// <summary>
        /// Gets TargetSerialNum
        /// </summary>
        public string TargetSerialNum
        {
            get
            {
                return MsConnectionUsecase.TargetPrinter.SerialNumberForView;
            }
        }

        /// <summary>
        /// The ConnectByWirelessCommand
        /// </summary>
        public Base.CommandExecutor ConnectByWirelessCommand { get; set; }

        /// <summary>
        /// The ConnectByUSBCommand
        /// </summary>
        public Base.CommandExecutor ConnectByUSBCommand { get; set; }

        /// <summary>
        /// The ConnectByWiredCommand
        /// </summary>
        public Base.CommandExecutor ConnectByWiredCommand { get; set; }

        /// <summary>
        /// The OtherConnectIFCommand
        /// </summary>
        public Base.CommandExecutor OtherConnectIFCommand { get; set; }

        /// <summary>
        /// The OpenWebManualInPopupCommand
        /// </summary>
        public Base.CommandExecutor OpenWebManualInPopupCommand { get; set; }

        /// <summary>
        /// The ShowConfirmWirelessConnectPopupCommand
        /// </summary>
        internal Base.CommandExecutor ShowConfirmWirelessConnectPopupCommand { get; set; }

        /// <summary>
        /// The ShowConfirmUSBConnectPopupCommand
        /// </summary>
        internal Base.CommandExecutor ShowConfirmUSBConnectPopupCommand { get; set; }

        /// <summary>
        /// The ShowConfirmWiredConnectPopupCommand
        /// </summary>
        internal Base.CommandExecutor ShowConfirmWiredConnectPopupCommand { get; set; }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Called when retry button is chosen
        /// </summary>
        /// <returns>Handle result</returns>
        protected override async Task RetryStartupAsync()
        {
            // The popup is hidden before the startup process runs again. The same branch used on
            // navigation then reruns, so the retry's result decides between the popup and auto
            // navigation.
            HidePopupDialog();
            await WaitForOnNavigatedAsync(RunStartupProcessAsync()).ConfigureAwait(false);

            OnNavigateShowPopupIfNeeded();
        }

        /// <summary>
        /// To check if usb only printer is connected for USB connecting
        /// </summary>
        /// <returns>Check result</returns>
        private bool IsUsbOnlyModelConnected()
        {
            // Example: with a list of {Usb} and USB connected, the method returns true and sets
            // SelectedIF to Usb. With a list of {Usb} but USB not connected, it returns false and
            // leaves SelectedIF untouched.
            if (MsConnectionUsecase.TargetPrinter.SupportIFPriorityList.Count == 1
                && MsConnectionUsecase.TargetPrinter.SupportIFPriorityList.Contains(SupportIF.Usb)
                && MsConnectionUsecase.TargetPrinter.IsUsbConnected)
            {
                MsConnectionUsecase.SelectedIF = ConnectAllIF.Usb;
                return true;
            }

            return false;
        }

        /// <summary>
        /// To check if wifi induction is needed
        /// </summary>
        /// <returns>Check result</returns>
        private bool IsNeedWifiInduction()
        {
            // These are the same connection conditions as the USB-only branch in
            // OnNavigateShowPopupIfNeeded. The extra requirement is that the support list holds
            // exactly two entries, and they are Wireless and Usb.
            if (!MsConnectionUsecase.TargetPrinter.IsDetectedAsClsPrinter
                && !MsConnectionUsecase.TargetPrinter.IsWifiInfraConnected
                && MsConnectionUsecase.TargetPrinter.IsUsbConnected
                && !MsConnectionUsecase.TargetPrinter.IsWiredLanConnected
                && !MsConnectionUsecase.TargetPrinter.IsDirectAvailable
                && MsConnectionUsecase.TargetPrinter.SupportIFPriorityList.Count == 2 
                && MsConnectionUsecase.TargetPrinter.SupportIFPriorityList.Contains(SupportIF.Wireless)
                && MsConnectionUsecase.TargetPrinter.SupportIFPriorityList.Contains(SupportIF.Usb))
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
