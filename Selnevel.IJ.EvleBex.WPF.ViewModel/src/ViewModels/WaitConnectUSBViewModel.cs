/*
 * Waits on screen until a supported printer is found over USB. StartupProcess polls the connection
 * use case every 100 ms, stores the first USB-connected supported printer as the target and stops,
 * or stops on cancellation or disposal. After a configured time on screen it offers the USB web
 * manual once, and an unsupported USB printer raises a message box. Once navigated, and unless
 * cancelled, ActionDetectedPrinter runs the overridden AutoNavigateCommand, which saves the USB
 * printer and moves on. OtherConnectIF cancels the polling and leaves by another route.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using System;
  using System.Diagnostics;
  using System.Linq;
  using System.Threading;
  using Selnevel.IJ.Common.Utility;
  using Selnevel.IJ.Common.ViewModel.Base;
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

  /// <summary>Connect to USB wait viewmodel class</summary>
  public class WaitConnectUSBViewModel : ShowUnsupportMessageBoxViewModelBase
  {
    /// <summary>
    /// Measures time on screen from startup; stopped on navigation or when the user picks another
    /// connection.
    /// </summary>
    private readonly Stopwatch processingViewTimer;

    /// <summary>
    /// Stays true until the timed manual dialog has been shown or the user has opened the manual
    /// directly.
    /// </summary>
    private bool isNeedShowWebDlg;

    /// <summary>Initializes a new instance of the <see cref="WaitConnectUSBViewModel" /> class.</summary>
    /// <param name="objectArgs">The object argument</param>
    public WaitConnectUSBViewModel(object[] objectArgs) : base(objectArgs)
    {
      this.processingViewTimer = new Stopwatch();
      this.isNeedShowWebDlg = true;

      this.StartupProcess = () =>
      {
        var res = ViewProcessResult.Failure;
        this.processingViewTimer.Start();

        while (true)
        {
          // While a message box is open no search runs, but the cancellation check and 100 ms
          // sleep below still do.
          if (this.IsMessageboxShow == false)
          {
            // Offers the manual at most once per screen instance, after the stopwatch passes the
            // configured threshold.
            if (this.isNeedShowWebDlg == true && this.processingViewTimer.ElapsedMilliseconds > ViewModelSettings.TimerForUSBConnectManualDlg)
            {
              this.isNeedShowWebDlg = false;
              this.ShowWebManualMessageBoxCommand.Execute();
            }

            var searchResult = this.MsUseCase.SearchTargetUsbPrinter();
            #region check USB printer Detect result

            if (searchResult == ViewProcessResult.Success)
            {
              // Only the first USB-connected printer in the detected list is examined.
              if (this.MsUseCase?.DetectedAllPrinters.Where(mp => mp.IsUsbConnected)?.Count() > 0)
              {
                var printer = this.MsUseCase?.DetectedAllPrinters.Where(mp => mp.IsUsbConnected)?.FirstOrDefault();

                if (printer.IsUnsupported == false)
                {
                  // Storing the target ends the loop; PreNextProcess later treats a non-null
                  // target as ready.
                  this.MsUseCase.TargetPrinter = printer;
                  break;
                }
                else if (printer.IsUsbConnected == true && this.IsShowWebDlg == false)
                {
                  this.ShowMessageBoxCommand.Execute();
                }
              }
            }
            #endregion check USB printer Detect result

          }

          // Checked on every pass, including while a box is shown, so cancelling ends the loop
          // within about 100 ms.
          if (this.IsStartupCancelledOrDisposed())
          {
            break;
          }

          Thread.Sleep(100);
        }

        // Reads a usage flag by key and, when it is true, sends a detection analytics event.
        var isDetectEpPrinter = (bool?)UsageInfoCollector.ExtractUsageInfoValue("IsDetectEPPrinter");
        if (isDetectEpPrinter == true)
        {
          CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_ep_printer_detect);
        }

        return res;
      };

      this.ShowWebManualMessageBoxCommand = this.RegisterInnerCommand(
        () =>
        {
          // The flag stays set while the box is open, so the polling loop suppresses the
          // unsupported-printer box meanwhile.
          this.IsShowWebDlg = true;
          this.ShowMessageBox(MessageBoxType.RecommendOpenUSBWebManual);
          this.IsShowWebDlg = false;
        },
        "ShowWebManualMessageBoxCommand",
        ViewCommandType.OnlyOnce);

      this.OtherConnectIFCommand = this.RegisterCommand(
        () =>
        {
          this.processingViewTimer.Stop();
          // Stops the polling loop before leaving for another connection type.
          this.OnStartupCancelToken?.Cancel();
          this.GoToNext(this.PreNextProcess, null, this.OnPreNextCancelToken);
        },
        "OtherConnectIFCommand",
        ViewCommandType.Normal);
      this.OpenWebManualCommand = this.RegisterCommand(
        () =>
        {
          this.MsUseCase.OpenWebViaBrowser(WebManualType.WEB_USBConnection, true);
          // Opening the manual directly cancels the timed suggestion to open it.
          this.isNeedShowWebDlg = false;
        },
        "OpenWebManualCommand",
        ViewCommandType.Request);
      // Empty body; registered only to exist under this name with NonBreakActivityCntrol.
      this.InnerCommandForSelectCancel = this.RegisterInnerCommand(() => { }, "InnerCommandForSelectCancel", ViewCommandType.NonBreakActivityCntrol);
      this.InnerMessageBoxYesCommand = this.RegisterInnerCommand(
        () =>
        {
          this.MsUseCase.OpenWebViaBrowser(WebManualType.WEB_USBConnection, true);
        },
        "InnerMessageBoxYesCommand",
        ViewCommandType.Request);

      // Allows moving next only when a target printer has been stored.
      this.PreNextProcess = () =>
      {
        return this.MsUseCase.TargetPrinter != null;
      };

      this.ActionDetectedPrinter = () =>
      {
        this.AutoNavigateCommand.Execute();
      };

      //Overwrite next process.
      this.AutoNavigateCommand = this.RegisterCommand(
        () =>
        {
          // Saves the detected USB printer before navigation.
          this.MsUseCase.SaveStorageUsbPrinterForStep3();
          this.GoToNext();
        },
        "AutoNavigateCommand",
        ViewCommandType.Normal);
    }

    #region Property

    /// <summary>
    /// <para>Gets or sets other connect IF command.</para>
    /// </summary>
    public CommandExecutor OtherConnectIFCommand { get; set; }

    /// <summary>
    /// <para>Gets or sets open web manual command.</para>
    /// </summary>
    public CommandExecutor OpenWebManualCommand { get; set; }

    /// <summary>
    /// <para>Gets or sets show web ump message box command.</para>
    /// </summary>
    public CommandExecutor ShowWebManualMessageBoxCommand { get; private set; }

    /// <summary>
    /// <para>Gets or sets value of InnerCommandForSelectCancel.</para>
    /// </summary>
    public override CommandExecutor InnerCommandForSelectCancel { get; set; }

    /// <summary>
    /// <para>Gets or sets action.</para>
    /// </summary>
    public Action ActionDetectedPrinter { get; set; }

    /// <summary>Gets or sets a value indicating whether Is ShowWebDlg Already ShowDlg?</summary>
    internal bool IsShowWebDlg { get; set; }

    #endregion  Property

    #region intput auto comande at viewmodel activated async

    /// <summary>
    /// On navigated async.
    /// </summary>
    /// <returns>async info.</returns>
    public override async System.Threading.Tasks.Task OnNavigatedAsync()
    {
      await base.OnNavigatedAsync().ConfigureAwait(false);

      // Freezes the timer now that polling has ended.
      this.processingViewTimer.Stop();
      // A cancelled or disposed startup does not auto-navigate.
      if (this.IsStartupCancelledOrDisposed() == false)
      {
        this.ActionDetectedPrinter?.Invoke();
      }
    }

    #endregion intput auto comande at viewmodel activated async
  }
}
