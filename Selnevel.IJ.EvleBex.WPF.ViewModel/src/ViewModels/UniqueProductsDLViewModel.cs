/*
 * Drives a download screen whose progress bar follows the online use case. StartupProcess clears
 * the bar, subscribes to the use case's PropertyChanged, runs the download, and on success fills
 * the bar and holds it for two seconds before unsubscribing. The first nonzero total size switches
 * the bar from marquee to a determinate bar scaled so a complete download reads 95%, and later
 * downloaded-size events move the numerator. WaitProgressBarUIChange spaces these visible changes
 * at least one second apart through changeUITime. After navigation or a retry, ExecuteCommand
 * either moves on or shows the error popup.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using System;
  using System.ComponentModel;
  using System.Threading;
  using Selnevel.IJ.Common.Utility;
  using Selnevel.IJ.Common.ViewModel.Activity;
  using Selnevel.IJ.Common.ViewModel.Base;
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

  /// <summary>
  /// UniqueProductsDL Viewmodel.
  /// </summary>
  public sealed class UniqueProductsDLViewModel : DownloadViewModelBase
  {
    /// <summary>
    /// Moment of the last visible bar change, read by WaitProgressBarUIChange to pace the next one.
    /// </summary>
    private DateTime changeUITime;
    /// <summary>
    /// Scaled total, not the raw total: see TotalDownloadSizePropertyChangedProcess.
    /// </summary>
    private ulong progressBarDenominatorFor95Parcent;
    private ulong progressBarNumerator;
    private CommandExecutor cancelCommand;
    private bool isMarquee = true;

    /// <summary>
    /// Initializes a new instance of the <see cref="UniqueProductsDLViewModel" /> class.
    /// </summary>
    /// <param name="objectArgs">array of object.</param>
    public UniqueProductsDLViewModel(object[] objectArgs) : base(objectArgs, PopupType.UniqueDownloadError)
    {
      // Without the use case neither startup nor cancel hooks are set; CancelCommand still
      // tolerates it through the null-conditional check.
      if (this.MsOnlineProcessUseCase != null)
      {
        this.StartupProcess = () =>
        {
          // A retry reruns this same delegate, so the bar must return to marquee with zero values
          // first.
          this.ResetProperty();
          this.changeUITime = DateTime.Now;
          // Subscribing before the download starts lets size events raised during it reach the
          // handlers; the matching unsubscribe below runs on each completed pass, so repeated
          // retries do not stack handlers.
          this.MsOnlineProcessUseCase.PropertyChanged += this.EvleBexOnlineProcessUseCase_PropertyChanged;
          var res = this.MsOnlineProcessUseCase.ExecuteModelLatestDLProcess();

          if (res.Equals(ViewProcessResult.Success))
          {
            // Lets the last numerator change stay visible for up to a second before the bar jumps
            // to full.
            this.WaitProgressBarUIChange();
            // Setting numerator equal to denominator shows 100%, covering the 5% the scaled
            // denominator held back.
            this.ProgressBarNumerator = this.ProgressBarDenominatorFor95Parcent;
            Thread.Sleep(2000);
          }

          this.MsOnlineProcessUseCase.PropertyChanged -= this.EvleBexOnlineProcessUseCase_PropertyChanged;
          return res;
        };

        // Forwards a startup cancellation to the use case so its running download stops.
        this.CancelStartupProcess = () =>
        {
          this.MsOnlineProcessUseCase.CancelProcess();
        };
      }

      this.CancelCommand = this.RegisterCommand(() =>
      {
        // Cancellation is only requested while the use case reports work in progress; otherwise
        // the command does nothing.
        if (this.MsOnlineProcessUseCase?.IsProcessing == true)
        {
          this.OnStartupCancelToken?.Cancel();
        }
      },
      "CancelCommand",
        ViewCommandType.Normal);
    }

    #region Property

    /// <summary>
    /// Gets or sets a value indicating whether to marquee
    /// </summary>
    public bool IsMarquee
    {
      get
      {
        return this.isMarquee;
      }

      set
      {
        this.SetProperty(ref this.isMarquee, value);
      }
    }

    /// <summary>
    /// Gets or sets value of download size
    /// </summary>
    public ulong ProgressBarNumerator
    {
      get
      {
        return this.progressBarNumerator;
      }

      set
      {
        this.SetProperty(ref this.progressBarNumerator, value);
      }
    }

    /// <summary>
    /// Gets or sets a value of total downloadSize
    /// </summary>
    public ulong ProgressBarDenominatorFor95Parcent
    {
      get
      {
        return this.progressBarDenominatorFor95Parcent;
      }

      set
      {
        this.SetProperty(ref this.progressBarDenominatorFor95Parcent, value);
      }
    }

    /// <summary>
    /// <para>Gets or sets value of command</para>
    /// </summary>
    public CommandExecutor CancelCommand
    {
      get
      {
        return this.cancelCommand;
      }

      set
      {
        this.SetProperty(ref this.cancelCommand, value);
      }
    }
    #endregion Property

    #region async/await処理

    /// <summary>
    /// On navigated async.
    /// </summary>
    /// <returns>async info.</returns>
    public override async System.Threading.Tasks.Task OnNavigatedAsync()
    {
      await base.OnNavigatedAsync().ConfigureAwait(false);

      // Decides the next step once the startup process has finished and the base navigation is
      // done.
      this.ExecuteCommand();
    }

    /// <summary>
    /// Retry startup async.
    /// </summary>
    /// <returns>async info.</returns>
    protected override async System.Threading.Tasks.Task RetryStartupAsync()
    {
      // Hides the error popup before the download is rerun.
      base.HidePopupDialog();

      // Reruns StartupProcess through the base and awaits it, then applies the same outcome
      // decision as after first navigation.
      await WaitForOnNavigatedAsync(base.RunStartupProcessAsync()).ConfigureAwait(false);

      this.ExecuteCommand();
    }
    #endregion async/await処理
    /// <summary>
    /// <para>execute command.</para>
    /// </summary>
    private void ExecuteCommand()
    {
      // A cancelled download navigates on rather than showing the error popup, even if the
      // recorded result is a failure.
      if (this.OnStartupCancelToken?.IsCancellationRequested == true)
      {
        this.AutoNavigateCommand.Execute();
      }
      else if (ActivityHistory.LastProcessAsClone.ProcessResult.Equals(ViewProcessResult.Failure))
      {
        // Shows the popup type given to the base constructor, UniqueDownloadError.
        this.ShowErrorPopupCommand.Execute();
      }
      else
      {
        this.AutoNavigateCommand.Execute();
      }
    }

    /// <summary>
    /// PropertyChanged event delegate for EvleBexOnlineProcessUseCase.
    /// </summary>
    /// <param name="sender">sender.</param>
    /// <param name="e">event arguments.</param>
    private void EvleBexOnlineProcessUseCase_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Events from any sender other than the online use case, and any other property names, are
      // ignored.
      var msUseCase = sender as IMSetupOnlineProcessUseCase;
      if (msUseCase != null)
      {
        switch (e.PropertyName)
        {
          case nameof(msUseCase.TotalDownloadSize):
            this.TotalDownloadSizePropertyChangedProcess(msUseCase.TotalDownloadSize);
            break;
          case nameof(msUseCase.AlreadyDownloadedSize):
            this.AlreadyDownloadedSizePropertyChangedProcess(msUseCase.AlreadyDownloadedSize);
            break;
        }
      }
    }

    /// <summary>
    /// TotalDownloadSize PropertyChanged process
    /// </summary>
    /// <param name="totalDownloadSize">change value from usecase object.</param>
    private void TotalDownloadSizePropertyChangedProcess(ulong totalDownloadSize)
    {
      // A zero total is skipped, so the bar stays in marquee mode.
      if (totalDownloadSize == 0)
      {
        return;
      }

      this.WaitProgressBarUIChange();

      // Example: a total of 950 gives 950 * 100 / 95 = 1000, so 950 downloaded shows 95%; a total
      // of 1000 gives 100000 / 95 = 1052 after integer division.
      this.ProgressBarDenominatorFor95Parcent = totalDownloadSize * 100 / 95;
      this.IsMarquee = false;
      this.changeUITime = DateTime.Now;
    }

    /// <summary>
    /// AlreadyDownloadedSize PropertyChanged process.
    /// </summary>
    /// <param name="alreadyDownloadedSize">change value from usecase object.</param>
    private void AlreadyDownloadedSizePropertyChangedProcess(ulong alreadyDownloadedSize)
    {
      // Progress is ignored until a total has switched off marquee, so the numerator never moves
      // against a zero denominator.
      if (this.IsMarquee)
      {
        return;
      }

      this.WaitProgressBarUIChange();

      this.ProgressBarNumerator = alreadyDownloadedSize;
      this.changeUITime = DateTime.Now;
    }

    /// <summary>
    /// ProgressBar's Style change wait function.
    /// </summary>
    private void WaitProgressBarUIChange()
    {
      var spanMilliseconds = (DateTime.Now - this.changeUITime).TotalMilliseconds;
      // Example: 300 ms since the last change sleeps 700 ms; 1000 ms or more, or a negative span
      // from a clock change, does not wait.
      if (spanMilliseconds >= 0 && spanMilliseconds < 1000)
      {
        Thread.Sleep(1000 - Convert.ToInt32(spanMilliseconds));
      }
    }

    /// <summary>
    /// Reset a property for retry
    /// </summary>
    private void ResetProperty()
    {
      // Back to the marquee state used before any total arrives.
      this.ProgressBarDenominatorFor95Parcent = 0;
      this.ProgressBarNumerator = 0;
      this.IsMarquee = true;
    }
  }
}
