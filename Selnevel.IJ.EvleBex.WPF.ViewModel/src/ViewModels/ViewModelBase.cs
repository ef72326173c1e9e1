/*
 * Gives every wizard screen a shared lifecycle. The objectArgs passed in carry the window handler,
 * which is split into navigation, control, thread and popup handlers, the use cases and the route
 * navigator (layout in ViewModelFactory), and the constructor wires three gated commands
 * (next, back, auto-navigate) plus one ungated inner next command. A gated command takes a lock
 * and refuses to start while another command runs or after the screen has navigated; otherwise it
 * records itself and runs on a pool thread with all controls disabled. Navigation starts the
 * processing popup, runs the matching pre-step through a polling cancellable runner and records
 * its result. It then asks the route navigator, or the shared back lookup, for the target name and
 * calls the navigation handler. A message box answer runs the matching InnerMessageBox command.
 * Disposing nulls the cancellation sources, which the runner treats as cancelled.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;
using System.Collections.Generic;

namespace Selnevel.IJ.Common.ViewModel.Base
{
    /// <summary>
    /// Represents base ViewModel.
    /// </summary>
    /// <typeparam name="TMessageBoxReturn">Result of a message box</typeparam>
    /// <typeparam name="TMessageBoxType">Type of message box</typeparam>
    /// <typeparam name="TPopupType">Type of popup</typeparam>
    public abstract class ViewModelBase<TMessageBoxReturn, TMessageBoxType, TPopupType> : BindablePropertyBase, IViewModelBase, IDisposable
    {
        #region Declaration : field

        #region private static field

        /// <summary>
        /// Is enable the control if is processing
        /// </summary>
        private static bool isEnableFocusAndDefaultInWindowContents = true;

        #endregion

        #region protected field

        /// <summary>
        /// Token for cancel Startup Process.
        /// </summary>
        protected CancellationTokenSource OnStartupCancelToken { get; set; } = new CancellationTokenSource();

        /// <summary>
        /// Token for cancel PreNext Process.
        /// </summary>
        protected CancellationTokenSource OnPreNextCancelToken { get; set; } = new CancellationTokenSource();

        /// <summary>
        /// Token for cancel PreBack Process.
        /// </summary>
        protected CancellationTokenSource OnPreBackCancelToken { get; set; } = new CancellationTokenSource();

        /// <summary>
        /// Token for cancel PreAutoNavigate Process.
        /// </summary>
        protected CancellationTokenSource OnPreAutoNavigateCancelToken { get; set; } = new CancellationTokenSource();

        /// <summary>
        /// The activity registrant
        /// </summary>
        private readonly ActivityRegistrant activityRegistrant = LoggerFactory.CreateAutoLogger<ActivityRegistrant>(new ActivityRegistrant());

        /// <summary>
        /// The handler to control the parent window
        /// </summary>
        private readonly INavigationHandler navigationHandler;
        /// <summary>
        /// Each of these three is the window handler cast to one interface; whichever the window
        /// does not implement stays null, and every call through it uses ?. so that feature
        /// silently does nothing.
        /// </summary>
        private readonly IUIControlHandler uiControlHandler;
        private readonly IUIThreadHandler uiThreadHandler;
        private readonly IPopupHandler<TMessageBoxReturn, TMessageBoxType, TPopupType> popupHandler;

        /// <summary>
        /// List of UseCase classes.
        /// This parameter is used as a dependency injection as an argument of ViewModel constructor.
        /// </summary>
        private readonly IEnumerable<object> evlebexUseCaseList;

        /// <summary>
        /// Is the current view-model disposed
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Has already navigated to other view-model
        /// </summary>
        private bool hasNavigated;

        /// <summary>
        /// Whether process back on current view-model is skipping
        /// </summary>
        private readonly bool isSkipOnBack;

        /// <summary>
        /// Lock object for sync process
        /// </summary>
        private readonly object syncObject = new object();

        /// <summary>
        /// Lock object for Navigate command sync
        /// </summary>
        private readonly object syncObjectForNavigate = new object();

        /// <summary>
        /// Whether any command is executing
        /// </summary>
        private bool isExecutingCommand;

        /// <summary>
        /// Whether the current view-model support Exit button
        /// </summary>
        private readonly bool isEnableExitButton;

        /// <summary>
        /// Whether the Popup is showing
        /// </summary>
        private bool isPopupShow;

        /// <summary>
        /// The view-model name
        /// </summary>
        private readonly string viewModelName;

        #endregion

        #region static constructor

        /// <summary>
        /// Initializes static members of the <see cref="ViewModelBase"/> class.
        /// </summary>
        static ViewModelBase()
        {
            // Initialize default processing
            IsEnableFocusAndDefaultInWindowContentsChanged += (sender, e) => { };
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelBase{TMessageBoxReturn, TMessageBoxType, TPopupType}"/> class.
        /// </summary>
        /// <param name="objectArgs">{ window handler, use case list, route navigator } (see ViewModelFactory)</param>
        /// <param name="skipOnBack">One of the <see cref="SkipBackState"/> enum</param>
        /// <param name="exitButtonState">One of the <see cref="ExitButtonState"/> enum</param>
        protected ViewModelBase(
            object[] objectArgs,
            SkipBackState skipOnBack,
            ExitButtonState exitButtonState)
        {
            var windowHandler = objectArgs?.ElementAtOrDefault(0);

            // The same object is tried against all four interfaces with as, so one window can
            // supply any subset of them; a failed cast yields null rather than an exception.
            this.navigationHandler = windowHandler as INavigationHandler;
            this.uiControlHandler = windowHandler as IUIControlHandler;
            this.uiThreadHandler = windowHandler as IUIThreadHandler;
            this.popupHandler = windowHandler as IPopupHandler<TMessageBoxReturn, TMessageBoxType, TPopupType>;

            this.evlebexUseCaseList = objectArgs?.ElementAtOrDefault(1) as IEnumerable<object>;
            this.RouteNavigator = objectArgs?.ElementAtOrDefault(2) as RouteNavigatorBase;
            // Both enums collapse to booleans here; any value other than Skip or Enable reads as
            // false.
            this.isSkipOnBack = skipOnBack == SkipBackState.Skip;
            this.isEnableExitButton = exitButtonState == ExitButtonState.Enable;
            // The runtime type name keys every activity, command, process and state record for the
            // screen, so a file holding two screens still records each under its own class name,
            // which is what the route navigators and analytics compare with nameof.
            this.viewModelName = this.GetType().Name;

            // The lambdas read PreNextProcess, CancelPreNextProcess and the token property when
            // the command runs, not now, so a derived constructor may assign them after this base
            // constructor has finished.
            Action goToNextCommand = () =>
            {
                this.GoToNext(
                    this.PreNextProcess,
                    this.CancelPreNextProcess,
                    this.OnPreNextCancelToken);
            };

            Action backToPreviousCommand = () =>
            {
                this.BackToPrevious(
                    this.PreBackProcess,
                    this.CancelPreBackProcess,
                    this.OnPreBackCancelToken);
            };

            // Auto-navigation follows the same Next route as the button but uses its own pre-step,
            // cancel action and token, so the two can be cancelled separately.
            Action goToNextCommandForAutoNavigate = () =>
            {
                this.GoToNext(
                    this.PreAutoNavigateProcess,
                    this.CancelPreAutoNavigateProcess,
                    this.OnPreAutoNavigateCancelToken);
            };

            // The gated commands share one lock and one busy flag, so Next, Back and
            // auto-navigation never run their actions at the same time.
            this.DefaultNextButtonCommand = this.RegisterCommand(
                    goToNextCommand,
                    nameof(this.DefaultNextButtonCommand),
                    ViewCommandType.Next);

            this.DefaultBackButtonCommand = this.RegisterCommand(
                    backToPreviousCommand,
                    nameof(this.DefaultBackButtonCommand),
                    ViewCommandType.Back);

            // Ungated, so closing the window is recorded as a quit on whichever screen is shown.
            this.DefaultQuitButtonCommand = this.RegisterInnerCommand(
                    this.CloseWindow,
                    nameof(this.DefaultQuitButtonCommand),
                    ViewCommandType.Other);

            // Registered with the same Next type as the button; CanExecuteCommand singles it out
            // by this nameof string to make it wait instead of being dropped.
            this.AutoNavigateCommand = this.RegisterCommand(
                    goToNextCommandForAutoNavigate,
                    nameof(this.AutoNavigateCommand),
                    ViewCommandType.Next);

            // This command is only used for mapping the event from SelectedTarget to ModeSelect.
            // It's inner command, as there is no real action happen, there is nothing need to be inform to UI.
            this.InnerGotoNextCommand = this.RegisterInnerCommand(
                    () =>
                    {
                        // The inner command skips the lock, the busy check and any pre-step: it
                        // records itself and navigates on whichever thread invoked it.
                        this.GoToNext();
                    },
                    nameof(this.InnerGotoNextCommand),
                    ViewCommandType.Next);

            // Runs last, after all commands exist, recording this screen under viewModelName
            // together with the skip-on-back flag.
            this.activityRegistrant.RegisterViewActivity(this.viewModelName, this.isSkipOnBack);
        }

        #endregion

        #region Destructor

        /// <summary>
        /// Usually Garbage Collection will call this function.
        /// The finalizer has a higher priority.
        /// Conditions for calling the destructor and MSDN (http://msdn.microsoft.com/en-us/library/66x89009(VS.80).aspx)
        /// </summary>
        ~ViewModelBase()
        {
            // Passing false skips the managed branch, so a finalized instance only runs
            // DisposeUnmanagedResources and leaves the cancellation sources untouched.
            this.Dispose(false);
        }

        #endregion

        #region Event definition

        /// <summary>
        /// Occurs when IsEnableFocusAndDefaultInWindowContents property is changed.
        /// </summary>
        public static event EventHandler IsEnableFocusAndDefaultInWindowContentsChanged;

        #endregion

        #region Declaration : property

        #region public static property

        /// <summary>
        /// Gets or sets if enable the control if is processing
        /// </summary>
        public static bool IsEnableFocusAndDefaultInWindowContents
        {
            get
            {
                return isEnableFocusAndDefaultInWindowContents;
            }

            set
            {
                // The backing field is static, so the value is shared by every screen, and the
                // change event is raised with a null sender.
                isEnableFocusAndDefaultInWindowContents = value;
                OnPropertyChanged(EventArgs.Empty);
            }
        }

        #endregion

        #region public property

        /// <summary>
        /// Gets or sets the default Next button command.
        /// </summary>
        public CommandExecutor DefaultNextButtonCommand { get; set; }

        /// <summary>
        /// Gets or sets the default Back button command.
        /// </summary>
        public CommandExecutor DefaultBackButtonCommand { get; set; }

        /// <summary>
        /// Gets the default Quit (window close) button command.
        /// </summary>
        public CommandExecutor DefaultQuitButtonCommand { get; }

        bool IViewModelBase.IsEnableFocusAndDefaultInWindowContents
        {
            get => IsEnableFocusAndDefaultInWindowContents;
            set => IsEnableFocusAndDefaultInWindowContents = value;
        }

        /// <summary>
        /// Gets or sets the AutoNavigateCommand.
        /// </summary>
        public CommandExecutor AutoNavigateCommand { get; set; }

        /// <summary>
        /// Gets or sets the inner Next button command.
        /// </summary>
        public CommandExecutor InnerGotoNextCommand { get; set; }

        /// <summary>
        /// Gets or sets the command run after the message box is answered with OK.
        /// </summary>
        public CommandExecutor InnerMessageBoxOkCommand { get; set; }

        /// <summary>
        /// Gets or sets the command run after the message box is answered with Yes.
        /// </summary>
        public CommandExecutor InnerMessageBoxYesCommand { get; set; }

        /// <summary>
        /// Gets or sets the command run after the message box is answered with No.
        /// </summary>
        public CommandExecutor InnerMessageBoxNoCommand { get; set; }

        /// <summary>
        /// Gets or sets the command run after the message box is answered with Cancel.
        /// </summary>
        public CommandExecutor InnerMessageBoxCancelCommand { get; set; }

        /// <summary>
        /// Gets or sets StartupProcess. (View is loaded.)
        /// </summary>
        public Func<object> StartupProcess { get; set; }

        /// <summary>
        /// Gets or sets PreNextProcess.
        /// </summary>
        public Func<object> PreNextProcess { get; set; }

        /// <summary>
        /// Gets or sets PreBackProcess.
        /// </summary>
        public Func<object> PreBackProcess { get; set; }

        /// <summary>
        /// Gets or sets PreAutoNavigateProcess.
        /// </summary>
        public Func<object> PreAutoNavigateProcess { get; set; }

        /// <summary>
        /// Get whether Popup is showing
        /// </summary>
        public bool IsPopupShow
        {
            get
            {
                return this.isPopupShow;
            }

            set
            {
                this.SetProperty(ref this.isPopupShow, value);
            }
        }

        /// <summary>
        /// Gets the value whether the instance has already disposed.
        /// </summary>
        public bool Disposed
        {
            get
            {
                return this.disposed;
            }

            set
            {
                this.SetProperty(ref this.disposed, value);
            }
        }

        #endregion

        #region protected property

        /// <summary>
        /// Gets or sets Cancel PreNextProcess.
        /// </summary>
        protected Action CancelPreNextProcess { get; set; }

        /// <summary>
        /// Gets or sets Cancel PreBackProcess.
        /// </summary>
        protected Action CancelPreBackProcess { get; set; }

        /// <summary>
        /// Gets or sets Cancel PreAutoNavigateProcess.
        /// </summary>
        protected Action CancelPreAutoNavigateProcess { get; set; }

        /// <summary>
        /// Gets or sets Cancel StartupProcess.
        /// </summary>
        protected Action CancelStartupProcess { get; set; }

        // Here can use any other Inerface rather than RouteNavigatorIfBase, but Inerface don't allow Constructor
        /// <summary>
        /// Gets or sets RouteNavigator.
        /// </summary>
        protected RouteNavigatorBase RouteNavigator { get; set; }

        #endregion

        #endregion

        #region Method : definition

        #region public method

        /// <summary>
        /// Function for view is navigated.
        /// </summary>
        /// <returns>Task instance</returns>
        public virtual async Task OnNavigatedAsync()
        {
            if (this.isEnableExitButton)
            {
                this.uiControlHandler?.EnableExitButton();
            }
            else
            {
                this.uiControlHandler?.DisableExitButton();
            }

            await WaitForOnNavigatedAsync(this.RunStartupProcessAsync()).ConfigureAwait(false);
        }

        /// <summary>
        /// Run the StartupProcess and register its result.
        /// </summary>
        /// <returns>Task instance</returns>
        protected async Task RunStartupProcessAsync()
        {
            if (this.StartupProcess != null)
            {
                // ConfigureAwait(false) lets the remainder, including the sleep below, continue
                // off the captured context, normally on a pool thread.
                var processResult = await RunCancelableTask(
                    this.StartupProcess,
                    this.CancelStartupProcess,
                    this.OnStartupCancelToken)
                    .ConfigureAwait(false);

                // The result is recorded whatever it is, including ViewProcessResult.Canceled when
                // the startup token was cancelled or disposed.
                this.activityRegistrant.RegisterProcessResult(this.viewModelName, nameof(this.StartupProcess), processResult);
            }
        }

        /// <summary>
        /// Wait for the task, and at least CommonViewModelSettings.WaitTimeForAutoNavigated milliseconds.
        /// </summary>
        /// <param name="task">Task of the startup process</param>
        /// <returns>Task instance</returns>
        protected static async Task WaitForOnNavigatedAsync(Task task)
        {
            // The stopwatch covers the startup step, so the whole method lasts at least
            // CommonViewModelSettings.WaitTimeForAutoNavigated milliseconds.
            var stopWatchForAutoNavigate = new Stopwatch();
            stopWatchForAutoNavigate.Start();

            await task.ConfigureAwait(false);

            stopWatchForAutoNavigate.Stop();
            if (stopWatchForAutoNavigate.ElapsedMilliseconds < CommonViewModelSettings.WaitTimeForAutoNavigated)
            {
                // Worked case: with a wait of 500 ms and a startup step that took 120 ms, the
                // thread sleeps 380 ms, while a 600 ms step adds no sleep; the difference is
                // positive and below the wait here, so the cast gives a valid sleep time, and the
                // sleep blocks the thread instead of awaiting.
                Thread.Sleep((int)(CommonViewModelSettings.WaitTimeForAutoNavigated - stopWatchForAutoNavigate.ElapsedMilliseconds));
            }
        }

        /// <summary>
        /// Release resource.
        /// </summary>
        public void Dispose()
        {
            // SuppressFinalize stops the finalizer from later running Dispose(false) on an object
            // already cleaned up.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region protected virtual method

        /// <summary>
        /// Release managed resource and unmanaged resource.
        /// </summary>
        /// <param name="disposing">True or Null</param>
        protected virtual void Dispose(bool disposing)
        {
            // The Disposed flag turns second and later calls, from either Dispose or the
            // finalizer, into no-ops.
            if (!this.Disposed)
            {
                if (disposing)
                {
                    // Disposing the sources while a step is still polling is expected:
                    // IsTokenCancelledOrDisposed turns the resulting ObjectDisposedException, and
                    // the nulls set below, into a cancellation, so running steps stop and their
                    // cancel actions run.
                    this.OnStartupCancelToken?.Dispose();
                    this.OnPreNextCancelToken?.Dispose();
                    this.OnPreBackCancelToken?.Dispose();
                    this.OnPreAutoNavigateCancelToken?.Dispose();

                    // With the properties null, later token checks return true at once and a
                    // repeated ?. Dispose call is skipped.
                    this.OnStartupCancelToken = null;
                    this.OnPreNextCancelToken = null;
                    this.OnPreBackCancelToken = null;
                    this.OnPreAutoNavigateCancelToken = null;

                    // Derived cleanup runs after the base sources are gone, so it must not rely on
                    // them.
                    this.DisposeManagedResources();
                }

                this.DisposeUnmanagedResources();
                this.Disposed = true;
            }
        }

        /// <summary>
        /// Override in the derived view-model to dispose the managed resources
        /// </summary>
        protected virtual void DisposeManagedResources()
        {
            // Override in the derived view-model to dispose the managed resources
        }

        /// <summary>
        /// Override in the derived view-model to dispose the unmanaged resources.
        /// </summary>
        protected virtual void DisposeUnmanagedResources()
        {
            // Override in the derived view-model to dispose the unmanaged resources.
        }

        #endregion

        #region protected static method

        /// <summary>
        /// Method to call IsEnableFocusAndDefaultInWindowContentsChanged event.
        /// </summary>
        /// <param name="e">An instance of <see cref="EventArgs"/> class.</param>
        protected static void OnPropertyChanged(EventArgs e)
        {
            // Raised with a null sender because the event is static; the static constructor's
            // empty handler keeps the list non-null, and ?. guards in any case.
            IsEnableFocusAndDefaultInWindowContentsChanged?.Invoke(null, e);
        }

        #endregion

        #region protected method

        /// <summary>
        /// Get the UseCase with specific generic type. Usually use <![CDATA[ this.ExtractAppUseCase<SomeUseCase>(); ]]>.
        /// </summary>
        /// <typeparam name="T">The UseCase class.</typeparam>
        /// <returns>The UseCase with specific generic type.</returns>
        protected T ExtractAppUseCase<T>() where T : class
        {
            // The first list entry assignable to T wins, so list order decides when several
            // entries match; with no match the method returns null.
            var instanceOfNeedType = this.evlebexUseCaseList.FirstOrDefault(m => m is T) as T;

            if (instanceOfNeedType != null)
            {
                // A found instance is passed through LoggerFactory.CreateAutoLogger, and the value
                // that call returns is what the caller receives.
                return LoggerFactory.CreateAutoLogger(instanceOfNeedType);
            }

            // Ensure that each View can extract the UseCase expected by this function.
            // It will casue an error if you cannot extract it.
            return default(T);
        }

        /// <summary>
        /// Run action on Main thread
        /// </summary>
        /// <param name="action">The action need to execute</param>
        protected void RunOnUIThread(Action action)
        {
            var threadHandler = this.uiThreadHandler;

            // Without a thread handler the action is not run at all; it is not run inline either.
            threadHandler?.RunOnUIThread(action);
        }

        /// <summary>
        /// Method to register Command.
        /// </summary>
        /// <param name="action">Command action.</param>
        /// <param name="commandName">The name of command</param>
        /// <param name="commandType">The type of command</param>
        /// <returns>Instance of class has implemented ICommand interface.</returns>
        protected CommandExecutor RegisterCommand(Action action, string commandName, ViewCommandType commandType)
        {
            // Wraps the action so every invocation goes through the same gate and bookkeeping
            // before anything runs.
            Action actionWithLock = () =>
            { 
                lock (this.syncObject)
                {
                    // The check and the flag set below share one lock, so of two near-simultaneous
                    // clicks only the first passes; the other is ignored, not queued.
                    if (!this.CanExecuteCommand(commandName))
                    {
                        return;
                    }

                    // Cleared by CommandActionAsync once the action has returned, which reopens
                    // the gate.
                    this.isExecutingCommand = true;
                }

                // The name recorded here is the same nameof string that the route navigators
                // switch on, such as AutoNavigateCommand.
                this.activityRegistrant.RegisterCommand(this.viewModelName, commandName, commandType);
                // Not awaited: the executor returns at once while the action runs on a pool
                // thread.
                this.CommandActionAsync(action);
            };

            return new CommandExecutor(actionWithLock);
        }

        /// <summary>
        /// Method to register Inner Command.
        /// </summary>
        /// <param name="action">Command action.</param>
        /// <param name="commandName">The name of command</param>
        /// <param name="commandType">The type of command</param>
        /// <returns>Instance of class has implemented ICommand interface.</returns>
        protected CommandExecutor RegisterInnerCommand(Action action, string commandName, ViewCommandType commandType)
        {
            // Unlike RegisterCommand there is no lock, no busy or navigated check and no thread
            // switch; the action runs synchronously right after the command is recorded.
            Action actionWithRegister = () =>
            {
                this.activityRegistrant.RegisterCommand(this.viewModelName, commandName, commandType);
                action?.Invoke();
            };

            return new CommandExecutor(actionWithRegister);
        }

        /// <summary>
        /// Get the view state property.
        /// Usually use <![CDATA[this.GetViewStateProperty(ref this.someField, initialValue);]]>
        /// </summary>
        /// <typeparam name="T">Type of original property</typeparam>
        /// <param name="field">Variable of original property</param>
        /// <param name="initialValue">Initial value of variable</param>
        /// <param name="propertyName">Original property name</param>
        /// <returns>Value of variable.</returns>
        protected T GetViewStateProperty<T>(ref T field, T initialValue, [CallerMemberName]string propertyName = null)
        {
            // Whatever the registrant returns for this screen and property name is cast to T and
            // written back into the field, so reading the property also refreshes the field; a
            // stored value of another type throws InvalidCastException here.
            field = (T)this.activityRegistrant.GetOrInitializeState(this.viewModelName, propertyName, initialValue);
            return field;
        }

        /// <summary>
        /// Set the value of variable and register it, last call SetProperty to notice WPF that this property has changed.
        /// Usually use <![CDATA[this.SetViewStateProperty(ref this.someField, someValue);]]>
        /// </summary>
        /// <typeparam name="T">Type of original property</typeparam>
        /// <param name="field">Variable of original property</param>
        /// <param name="value">Value need to be set</param>
        /// <param name="propertyName">Original property name</param>
        protected void SetViewStateProperty<T>(ref T field, T value, [CallerMemberName]string propertyName = null)
        {
            // The state is recorded before the change is raised, keyed by CallerMemberName, so a
            // property's getter and setter must run under the same member name to share one stored
            // value.
            this.activityRegistrant.RegisterState(this.viewModelName, propertyName, value);
            this.SetProperty(ref field, value, propertyName);
        }

        /// <summary>
        /// Execute defined command asynchronously.
        /// </summary>
        /// <param name="action">Action to execute.</param>
        /// <returns>Task instance.</returns>
        protected Task CommandActionAsync(Action action)
        {
            // Runs on the thread pool so the UI thread never blocks on the action, including the
            // Wait inside NavigateCommand.
            return Task.Run(
                () =>
                {
                    this.uiControlHandler?.DisableAllControls();
                    try
                    {
                        action?.Invoke();
                    }
                    finally
                    {
                        // Controls are re-enabled and the busy flag cleared only after the action
                        // returns or throws, so the whole pre-step and navigation run with the
                        // window locked and further gated commands ignored.
                        this.uiControlHandler?.EnableAllControls();

                        this.isExecutingCommand = false;
                    }
                });
        }

        /// <summary>
        /// Go to next view-model
        /// </summary>
        /// <param name="preNextProcess">Pre-next process</param>
        /// <param name="cancelProcess">Cancel pre-next process</param>
        /// <param name="onPreNextCancelToken">Cancellation token source of pre-next process</param>
        protected void GoToNext(Func<object> preNextProcess, Action cancelProcess = null, CancellationTokenSource onPreNextCancelToken = null)
        {
            this.NavigateCommand(ViewCommandType.Next, preNextProcess, cancelProcess, onPreNextCancelToken);
        }

        /// <summary>
        /// Go to next view-model
        /// </summary>
        protected void GoToNext()
        {
            // Nulls skip the pre-step entirely, since NavigateCommand tests only the process for
            // null.
            this.GoToNext(null, null, null);
        }

        /// <summary>
        /// Back to previous view-model
        /// </summary>
        /// <param name="preBackProcess">Pre-back process</param>
        /// <param name="cancelProcess">Cancel pre-back process</param>
        /// <param name="cancelToken">Cancellation token source of pre-back process</param>
        protected void BackToPrevious(Func<object> preBackProcess, Action cancelProcess, CancellationTokenSource cancelToken)
        {
            this.NavigateCommand(ViewCommandType.Back, preBackProcess, cancelProcess, cancelToken);
        }

        /// <summary>
        /// Back to previous view-model
        /// </summary>
        protected void BackToPrevious()
        {
            this.BackToPrevious(null, null, null);
        }

        /// <summary>
        /// Back to MainWindow
        /// </summary>
        protected void BackToTop()
        {
            // Sends the fixed event name, starts the processing popup and asks for the top screen;
            // hasNavigated is not set, so this screen's commands stay open.
            CrossModelHandler.CollectAndSendEvent("PushButton_BackTop");
            this.PrepareForNavigate();
            this.navigationHandler?.NavigateToTop();
        }

        /// <summary>
        /// Show PopupDialog
        /// </summary>
        /// <param name="popupType">Type of popup</param>
        protected virtual void ShowPopupDialog(TPopupType popupType)
        {
            this.popupHandler?.ShowPopupDialog(popupType);
        }

        /// <summary>
        /// Hide PopupDialog
        /// </summary>
        protected void HidePopupDialog()
        {
            // Passes this screen's exit-button setting along when hiding.
            this.popupHandler?.HidePopupDialog(this.isEnableExitButton);
        }

        /// <summary>
        /// Prepare for navigate to next ViewModel
        /// </summary>
        protected void PrepareForNavigate()
        {
            // Shares syncObjectForNavigate with the Navigate call in NavigateCommand, so starting
            // the timer and switching screens never overlap.
            lock (this.syncObjectForNavigate)
            {
                this.popupHandler?.StartProcessingViewTimer();

                // The popup check runs on a pool thread so the caller can go straight on to its
                // pre-step.
                Task.Run(() =>
                {
                    this.popupHandler?.ShowProcessingPopupIfNeeded();
                });
            }
        }

        /// <summary>
        /// Stop preparing for navigate to next ViewModel
        /// </summary>
        protected void StopPreparingNavigate()
        {
            // Resets the timer started in PrepareForNavigate, passing this screen's exit-button
            // setting.
            this.popupHandler?.ResetProcessingViewTimer(this.isEnableExitButton);
        }

        /// <summary>
        /// Show MessageBox
        /// </summary>
        /// <param name="messageBoxType">Type of MessageBox</param>
        /// <returns>Button which user has choosed</returns>
        protected virtual TMessageBoxReturn ShowMessageBox(TMessageBoxType messageBoxType)
        {
            return this.ShowMessageBox(messageBoxType, null);
        }

        /// <summary>
        /// Show MessageBox
        /// </summary>
        /// <param name="messageBoxType">Type of MessageBox</param>
        /// <param name="message">Message which will be shown on MessageBox</param>
        /// <returns>Button which user has choosed</returns>
        protected virtual TMessageBoxReturn ShowMessageBox(TMessageBoxType messageBoxType, string message)
        {
            // With no popup handler the caller gets the default value (None).
            var result = this.popupHandler != null ? this.popupHandler.ShowMessageBox(messageBoxType, message) : default(TMessageBoxReturn);

            // The answer is passed on to the screen through the InnerMessageBox command of the
            // same name, when the screen has set one.
            switch (result?.ToString().ToUpperInvariant())
            {
                case "OK":
                    this.InnerMessageBoxOkCommand?.Execute();
                    break;
                case "YES":
                    this.InnerMessageBoxYesCommand?.Execute();
                    break;
                case "NO":
                    this.InnerMessageBoxNoCommand?.Execute();
                    break;
                case "CANCEL":
                    this.InnerMessageBoxCancelCommand?.Execute();
                    break;
            }

            return result;
        }

        /// <summary>
        /// Disable exit button
        /// </summary>
        protected void DisableExitButton()
        {
            this.uiControlHandler?.DisableExitButton();
        }

        /// <summary>
        /// Enable exit button
        /// </summary>
        protected void EnableExitButton()
        {
            this.uiControlHandler?.EnableExitButton();
        }

        /// <summary>
        /// Close window
        /// </summary>
        protected void CloseWindow()
        {
            this.uiControlHandler?.CloseWindow();
        }

        /// <summary>
        /// Close window And Reboot
        /// </summary>
        protected void CloseWindowAndReboot()
        {
            this.uiControlHandler?.CloseWindowAndReboot();
        }

        /// <summary>
        /// Decide whether the Startup process is called back or disposed
        /// </summary>
        /// <returns>
        /// Whether the Startup process is called back or disposed
        /// </returns>
        protected bool IsStartupCancelledOrDisposed()
        {
            // Also true after Dispose, since the startup source is then null, so a startup step
            // polling this stops once the screen is disposed.
            return IsTokenCancelledOrDisposed(this.OnStartupCancelToken);
        }

        #endregion

        #region private static method

        /// <summary>
        /// Decide whether the CancellationTokenSource is called cancel or disposed
        /// </summary>
        /// <param name="cancelToken">Cancellation token source to be decided</param>
        /// <returns>
        /// Whether the CancellationTokenSource is called cancel or disposed
        /// </returns>
        private static bool IsTokenCancelledOrDisposed(CancellationTokenSource cancelToken)
        {
            // A null source counts as cancelled; Dispose leaves all four sources null.
            if (cancelToken == null)
            {
                return true;
            }

            try
            {
                // Reading Token on a disposed CancellationTokenSource throws
                // ObjectDisposedException, which is handled below.
                var isCancellationRequested = cancelToken.Token.IsCancellationRequested;
                return isCancellationRequested;
            }

            /* 
             * Because the process is done on another thread, it is inevitable that this function
             * will access the CancellationTokenSource after it is disposed.
             * In that case return true to notify the caller the process is cancelled or disposed.
             */
            catch (ObjectDisposedException)
            {
                return true;
            }
        }

        /// <summary>
        /// Run cancellable task in parallel
        /// </summary>
        /// <param name="process">Process to be run</param>
        /// <param name="cancelProcess">Process to be done after cancelled</param>
        /// <param name="cancelToken">Cancellation token source</param>
        /// <returns>Running task</returns>
        private static Task<object> RunCancelableTask(Func<object> process, Action cancelProcess, CancellationTokenSource cancelToken)
        {
            // An outer pool task watches both an inner task running the process and the token, so
            // cancellation can return early even when the process itself never checks the token.
            return Task.Run(
                () =>
                {
                    // Task.Run with a Func<object> gives a Task<object> whose Result is the
                    // process's return value.
                    var task = Task.Run(process);

                    // Polls until the inner task has finished or the token is cancelled
                    // or disposed, whichever is seen first.
                    while (!task.IsCompleted)
                    {
                        if (IsTokenCancelledOrDisposed(cancelToken))
                        {
                            // The cancel action runs on this polling thread; the inner task is not
                            // stopped, and whatever it later returns is discarded.
                            cancelProcess?.Invoke();
                            // This value replaces the real result, so callers record Canceled and
                            // navigators see it instead of, say, a bool.
                            return ViewProcessResult.Canceled;
                        }

                        // Polling every 10 ms means a cancel is noticed within about that time,
                        // with one pool thread sleeping for the whole step.
                        Thread.Sleep(10);
                    }

                    // The status check guarantees the result is ready, so Result does not block
                    // here.
                    return task.Result;
                });
        }

        #endregion

        #region private method

        /// <summary>
        /// Decide whether any command is executing or the ViewModel has navigated to next
        /// </summary>
        /// <param name="commandName">Command to be decided</param>
        /// <returns>Whether any command is executing or the ViewModel has navigated to next</returns>
        private bool CanExecuteCommand(string commandName)
        {
            // Once this screen has navigated away, every gated command is dropped and only logged.
            if (this.hasNavigated)
            {
                LoggerFactory.GetLogger()?.TraceLog($"Ignore {commandName} (Already Excuted NavigateCommand in {this.viewModelName})");
                return false;
            }

            if (this.isExecutingCommand)
            {
                // Instead of being dropped, an auto-navigate request waits. It rechecks every 10
                // ms, releasing syncObject while it waits, until the running command clears the
                // flag, and it is dropped after all if that command navigated away.
                if (commandName == nameof(this.AutoNavigateCommand))
                {
                    while (this.isExecutingCommand && !this.hasNavigated)
                    {
                        Monitor.Wait(this.syncObject, 10);
                    }

                    return this.CanExecuteCommand(commandName);
                }

                LoggerFactory.GetLogger()?.TraceLog($"Ignore {commandName} (Excuting Command in {this.viewModelName})");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Change ViewModel by the specific command
        /// </summary>
        /// <param name="commandType">Type of Command</param>
        /// <param name="preNavigateProcess">Pre-navigate process</param>
        /// <param name="cancelProcess">Cancel pre-navigate process</param>
        /// <param name="cancelToken">Cancellation token source of pre-navigate process</param>
        private void NavigateCommand(ViewCommandType commandType, Func<object> preNavigateProcess, Action cancelProcess, CancellationTokenSource cancelToken)
        {
            // Started before the pre-step so that a long step can bring up the processing popup
            // while it runs.
            this.PrepareForNavigate();

            if (preNavigateProcess != null)
            {
                // Wait blocks this pool thread until the step finishes or is cancelled; navigation
                // follows in either case, leaving the recorded result for the navigator to judge.
                this.RunPreNavigateAsync(preNavigateProcess, cancelProcess, cancelToken).Wait();
            }

            // Stays empty for a command type that is neither Next nor Back.
            var viewModelName = string.Empty;
            if (commandType == ViewCommandType.Next)
            {
                // Next asks this screen's own navigator, which must be set before a Next command
                // runs; Back uses a static lookup shared by all screens.
                viewModelName = this.RouteNavigator.GetNextViewModelName();
            }
            else if (commandType == ViewCommandType.Back)
            {
                viewModelName = RouteNavigatorBase.GetBackViewModelName();
            }

            // If the handler throws ArgumentNullException the method returns before hasNavigated
            // is set, so the screen keeps accepting commands.
            try
            {
                lock (this.syncObjectForNavigate)
                {
                    this.navigationHandler?.Navigate(viewModelName);
                }
            }
            catch (ArgumentNullException)
            {
                // Keep compability.
                return;
            }

            // Set once Navigate returns, or is skipped for a missing handler; from then on
            // CanExecuteCommand drops every gated command on this screen.
            this.hasNavigated = true;
        }

        /// <summary>
        /// Pre-navigate to next ViewModel waiting for it can be navigated
        /// </summary>
        /// <param name="preNavigateProcess">Pre-navigate process</param>
        /// <param name="cancelProcess">Cancel pre-navigate process</param>
        /// <param name="cancelToken">Cancellation token source of pre-navigate process</param>
        /// <returns>Task instance</returns>
        private async Task RunPreNavigateAsync(Func<object> preNavigateProcess, Action cancelProcess, CancellationTokenSource cancelToken)
        {
            var processResult = await RunCancelableTask(
                    preNavigateProcess,
                    cancelProcess,
                    cancelToken)
                    .ConfigureAwait(false);

            // Delegates compare equal when they wrap the same method and target, so the step is
            // recorded under whichever property currently holds it.
            if (preNavigateProcess == this.PreBackProcess)
            {
                this.activityRegistrant.RegisterProcessResult(this.viewModelName, nameof(this.PreBackProcess), processResult);
            }
            else if (preNavigateProcess == this.PreNextProcess)
            {
                this.activityRegistrant.RegisterProcessResult(this.viewModelName, nameof(this.PreNextProcess), processResult);
            }
            else if (preNavigateProcess == this.PreAutoNavigateProcess)
            {
                this.activityRegistrant.RegisterProcessResult(this.viewModelName, nameof(this.PreAutoNavigateProcess), processResult);
            }
            else
            {
                // nameof of the parameter yields the literal string preNavigateProcess, used for a
                // step held by none of the three properties.
                this.activityRegistrant.RegisterProcessResult(this.viewModelName, nameof(preNavigateProcess), processResult);
            }
        }

        #endregion

        #endregion
    }
}
