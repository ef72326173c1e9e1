namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Threading;
    using System.Threading.Tasks;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

    /// <summary>
    /// The whole process DL and Install step to download product common contents.
    /// </summary>
    public sealed class CommonProductsDLViewModel : DownloadViewModelBase
    {
        #region Private Props

        private readonly IMSetupMyPreparationUseCase msMyPreparationUseCase;
        private bool isMarquee = true;
        private DateTime changeUITime;
        private int totalProcessCount;
        private int currentProcessCount;
        private ViewProcessResult downloadResult;
        private SendingInfoDetailsType showSendingInfoDetailsType;

        #endregion Private Props

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonProductsDLViewModel" /> class
        /// </summary>
        /// <param name="objectArgs">They are arguments (Step objects) to deliver.</param>
        public CommonProductsDLViewModel(object[] objectArgs)
            : base(objectArgs, PopupType.CommonDownloadError)
        {
            msMyPreparationUseCase = ExtractAppUseCase<IMSetupMyPreparationUseCase>();
            if ((MsOnlineProcessUseCase != null) && (msMyPreparationUseCase != null))
            {
                // Runs on the startup path; the handler is attached only for the duration of the
                // download so progress updates stop reaching this screen as soon as it returns.
                StartupProcess = () =>
                {
                    changeUITime = DateTime.Now;
                    MsOnlineProcessUseCase.PropertyChanged += EvleBexOnlineProcessUseCase_PropertyChanged;
                    // Blocks until the download finishes or is cancelled; the result decides in
                    // OnNavigatedAsync whether to show the error popup, a sending-info step or
                    // auto-navigate.
                    downloadResult = MsOnlineProcessUseCase.ExecuteCommonLatestDLProcess();
                    MsOnlineProcessUseCase.PropertyChanged -= EvleBexOnlineProcessUseCase_PropertyChanged;
                    // Read after the download so the sending-info decision reflects the state the
                    // download left behind.
                    showSendingInfoDetailsType = msMyPreparationUseCase.GetShowSendingInformationDetailsType();
                    return downloadResult;
                };

                CancelStartupProcess = () =>
                {
                    MsOnlineProcessUseCase.CancelProcess();
                };
            }

            CancelCommand = RegisterCommand(() =>
            {
                // Cancelling is requested only while a download is running; otherwise the command
                // does nothing and normal navigation continues.
                if (MsOnlineProcessUseCase.IsProcessing)
                {
                    OnStartupCancelToken?.Cancel();
                }

                // Nop : normal processing for canceled
            }, nameof(CancelCommand), ViewCommandType.FlowControl);

            ShowAskAgeDialogCommand = RegisterCommand(() =>
            {
                ShowMessageBox(MessageBoxType.AskAgeForSendingInformation);
            }, nameof(ShowAskAgeDialogCommand), ViewCommandType.Sync);

            // Both answers to the age question are stored before moving on, so the next step can
            // rely on a saved result either way.
            InnerMessageBoxYesCommand = RegisterInnerCommand(() =>
            {
                msMyPreparationUseCase?.SaveAskAgeResultForSendingInformation(true);
                GoToNext();
            }, nameof(InnerMessageBoxYesCommand), ViewCommandType.FlowControl);

            InnerMessageBoxNoCommand = RegisterInnerCommand(() =>
            {
                msMyPreparationUseCase?.SaveAskAgeResultForSendingInformation(false);
                GoToNext();
            }, nameof(InnerMessageBoxNoCommand), ViewCommandType.FlowControl);

            ShowSendingInfoDetailsCommand = RegisterCommand(() =>
            {
                GoToNext();
            }, nameof(ShowSendingInfoDetailsCommand), ViewCommandType.FlowControl);

            ShowSendingInfoDetailsForChinaCommand = RegisterCommand(() =>
            {
                GoToNext();
            }, nameof(ShowSendingInfoDetailsForChinaCommand), ViewCommandType.FlowControl);
        }

        #endregion Constructor

        #region Public Props

        /// <summary>
        /// Gets or sets a value indicating whether the progress status.
        /// This is true, the progress bar loop status.
        /// Otherwise, it becomes a progressing display
        /// </summary>
        public bool IsMarquee
        {
            get
            {
                return isMarquee;
            }

            set
            {
                SetProperty(ref isMarquee, value);
            }
        }

        /// <summary>
        /// Gets or sets Download progress state (Current value)
        /// </summary>
        public int CurrentProcessCount
        {
            get
            {
                return currentProcessCount;
            }

            set
            {
                SetProperty(ref currentProcessCount, value);
            }
        }

        /// <summary>
        /// Gets or sets Download progress state (Total value)
        /// </summary>
        public int TotalProcessCount
        {
            get
            {
                return totalProcessCount;
            }

            set
            {
                SetProperty(ref totalProcessCount, value);
            }
        }

        /// <summary>
        /// Gets or sets the command executor.
        /// </summary>
        public CommandExecutor CancelCommand { get; set; }

        /// <summary>
        /// Gets or sets the command executor.
        /// </summary>
        public CommandExecutor ShowAskAgeDialogCommand { get; set; }

        /// <summary>
        /// Gets or sets the command executor.
        /// </summary>
        public CommandExecutor ShowSendingInfoDetailsCommand { get; set; }

        /// <summary>
        /// Gets or sets the command executor.
        /// </summary>
        public CommandExecutor ShowSendingInfoDetailsForChinaCommand { get; set; }

        #endregion Public Props

        #region Public Methods

        /// <summary>
        /// Process to be executed when displayed
        /// </summary>
        /// <returns>Task object</returns>
        public async override Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // A cancelled startup takes priority over the result, since the download result of a
            // cancelled run is not checked before moving on.
            if (OnStartupCancelToken?.IsCancellationRequested == true)
            {
                AutoNavigateCommand.Execute();
            }
            else if (downloadResult.Equals(ViewProcessResult.ERROR))
            {
                // don't change the process order below
                ShowErrorPopupCommand.Execute();
            }
            else if (downloadResult.Equals(ViewProcessResult.SUCCEEDED) && HasExecutedCommandForSendingInfoDetailsType(showSendingInfoDetailsType))
            {
                // none
            }
            else
            {
                // Reached for NoNeed, an unknown sending-info type, or any non-error result that
                // is not SUCCEEDED.
                AutoNavigateCommand.Execute();
            }
        }

        /// <summary>
        /// Retries startup processing.
        /// </summary>
        /// <returns>A task object.</returns>
        protected override Task RetryStartupAsync()
        {
            // Currently has a retry dialong
            return null;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Executes the command matching the type and returns true when one was run, meaning that
        /// command now owns navigation; returns false so the caller auto-navigates instead.
        /// </summary>
        private bool HasExecutedCommandForSendingInfoDetailsType(SendingInfoDetailsType showSendingInfoDetailsType)
        {
            var result = true;
            switch (showSendingInfoDetailsType)
            {
                case SendingInfoDetailsType.NeedAskAgeBeforeShowDetails:
                    ShowAskAgeDialogCommand.Execute();
                    break;
                case SendingInfoDetailsType.ShowSendingInfoDetails:
                    ShowSendingInfoDetailsCommand.Execute();
                    break;
                case SendingInfoDetailsType.ShowSendingInfoDetailsForChina:
                    ShowSendingInfoDetailsForChinaCommand.Execute();
                    break;
                case SendingInfoDetailsType.NoNeed:
                default:
                    result = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// called when OnlineProcessUseCase's property changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event param</param>
        private void EvleBexOnlineProcessUseCase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Progress events are handled only from the online process use case; other senders are
            // ignored.
            var targetUseCase = sender as IMSetupOnlineProcessUseCase;
            if (targetUseCase != null)
            {
                switch (e.PropertyName)
                {
                    case "TotalProcessCount":
                        TotalProcessCountPropertyChangedProcess(targetUseCase.TotalProcessCount);
                        break;

                    case "CurrentProcessCount":
                        CurrentProcessCountPropertyChangedProcess(targetUseCase.CurrentProcessCount);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Process when TotalProcessCountPropertyChanged
        /// </summary>
        /// <param name="totalProcessCount">new totalProcessCount</param>
        private void TotalProcessCountPropertyChangedProcess(int totalProcessCount)
        {
            // A zero total keeps the marquee running because the number of files is still unknown;
            // without this check the bar would switch to a 0-of-0 display.
            if (totalProcessCount == 0)
            {
                return;
            }

            // Want to display the screen a little while to avoid flickering of the screen
            WaitProgressBarUIChange();

            // Initialize with the progress bar until the number of files to be downLoad is determined
            TotalProcessCount = totalProcessCount;
            // From here the bar shows determinate progress, which also lets CurrentProcessCount
            // updates through.
            IsMarquee = false;
            changeUITime = DateTime.Now;
        }

        /// <summary>
        /// Process when CurrentProcessPropertyChanged
        /// </summary>
        /// <param name="currentProcessCount">new currentProcessCount</param>
        private void CurrentProcessCountPropertyChangedProcess(int currentProcessCount)
        {
            // If the number of files is unknown, do not update the value.
            if (IsMarquee == true)
            {
                return;
            }

            // Want to display the screen a little while to avoid flickering of the screen
            WaitProgressBarUIChange();

            CurrentProcessCount = currentProcessCount;
            changeUITime = DateTime.Now;

            // Holds the full bar for 2 seconds before the download call returns; this blocks the
            // calling thread of the event.
            if (CurrentProcessCount == TotalProcessCount)
            {
                // If it has been completed, give a margin of time
                Thread.Sleep(2000);
            }
        }

        /// <summary>
        /// Perform processing waiting for a preset time for convenience of display such as progress bar
        /// </summary>
        private void WaitProgressBarUIChange()
        {
            // Keeps each progress step visible at least one second: if the last change was 300 ms
            // ago, this sleeps 700 ms. A negative difference, such as after a clock change, skips
            // the wait.
            double diff = (DateTime.Now - changeUITime).TotalMilliseconds; // Current time and previous time Find the difference
            if ((diff >= 0) && (diff < 1000)) // 0 to 1 second within
            {
                Thread.Sleep(1000 - Convert.ToInt32(diff)); // The remaining time is processed by wait
            }
        }

        #endregion Private Methods
    }
}
