// Test doubles: the window the screens call back, the use cases they extract, and the use-case
// factory the Common ViewModelFactory is given.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace ViewModel.Tests
{
    /// <summary>
    /// Records each navigation as a name in a blocking queue, so a test can wait for navigation
    /// that happens on another thread. It runs UI-thread work inline on the caller's thread and
    /// answers every message box with the preset Answer.
    /// </summary>
    internal sealed class WindowDouble : INavigationHandler, IUIControlHandler, IUIThreadHandler,
        IPopupHandler<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        /// <summary>
        /// View models add names from any thread, and tests take them with a timeout through
        /// NextName or TryTake.
        /// </summary>
        public readonly BlockingCollection<string> Navigated = new BlockingCollection<string>();
        /// <summary>
        /// Holds only the type of each message box shown; the message text is dropped.
        /// </summary>
        public readonly List<MessageBoxType> MessageBoxes = new List<MessageBoxType>();
        /// <summary>
        /// Until a test sets it, Answer is the default value of MessageBoxReturnType.
        /// </summary>
        public MessageBoxReturnType Answer;
        /// <summary>
        /// Both CloseWindow and CloseWindowAndReboot set this; tests poll it with SpinUntil.
        /// </summary>
        public bool Closed;

        /// <summary>
        /// Waits up to 10000 ms and returns "(none)" on timeout, so an equality assertion fails
        /// with a readable value instead of hanging.
        /// </summary>
        public string NextName() => this.Navigated.TryTake(out var name, 10000) ? name : "(none)";

        public void Navigate(string viewModelName) => this.Navigated.Add(viewModelName);
        /// <summary>
        /// "(top)" marks NavigateToTop as distinct from navigation by name.
        /// </summary>
        public void NavigateToTop() => this.Navigated.Add("(top)");
        public void DisableAllControls() { }
        public void DisableExitButton() { }
        public void EnableAllControls() { }
        public void EnableExitButton() { }
        public void CloseWindow() => this.Closed = true;
        public void CloseWindowAndReboot() => this.Closed = true;
        /// <summary>
        /// The action runs synchronously on whatever thread calls, with no dispatching.
        /// </summary>
        public void RunOnUIThread(Action action) => action();
        public T RunOnUIThread<T>(Func<T> func) => func();
        public void ShowPopupDialog(PopupType popupType) { }
        public void HidePopupDialog(bool isEnableExitButton) { }
        public void ShowPopupWindow() { }
        public void StartProcessingViewTimer() { }
        public void ShowProcessingPopupIfNeeded() { }
        public void ResetProcessingViewTimer(bool isEnableExitButton) { }

        public MessageBoxReturnType ShowMessageBox(MessageBoxType messageBoxType, string message)
        {
            this.MessageBoxes.Add(messageBoxType);
            return this.Answer;
        }
    }

    /// <summary>
    /// Hands out the objects given to the constructor instead of creating use cases.
    /// </summary>
    internal sealed class UseCaseFactoryDouble : IAppUseCaseFactory
    {
        private readonly object[] useCases;

        public UseCaseFactoryDouble(params object[] useCases) => this.useCases = useCases;

        public bool CleanedUp { get; private set; }

        /// <summary>
        /// For each requested type, returns the first supplied object that implements it. First
        /// throws if none does, and a single object can satisfy several types.
        /// </summary>
        public IEnumerable<object> CreateAppUseCaseList(IEnumerable<Type> appUseCaseTypes) =>
            appUseCaseTypes.Select(t => this.useCases.First(t.IsInstanceOfType)).ToList();

        /// <summary>
        /// Cleanup only sets CleanedUp; it releases nothing.
        /// </summary>
        public void Cleanup() => this.CleanedUp = true;
    }

    /// <summary>
    /// One object serves both settings interfaces.
    /// </summary>
    internal sealed class SettingsDouble : ICommonViewModelSettings, IViewModelDictionaries
    {
        public string ExeLangCultureID { get; set; } = "en-US";
        public string ExeResidence { get; set; }
        /// <summary>
        /// Defaults to 0.
        /// </summary>
        public int WaitTimeForAutoNavigated { get; set; }
        /// <summary>
        /// The screen ID dictionary is empty, so no lookup finds an entry.
        /// </summary>
        public IReadOnlyDictionary<string, string> AllScreenIdDictionary { get; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// One object implements all three use-case interfaces, so UseCaseFactoryDouble can return it
    /// for each of them.
    /// </summary>
    internal sealed class UseCaseDouble : IMSetupMyPreparationUseCase, IMSetupOnlineProcessUseCase, IMSetupDriverSetupUseCase
    {
        /// <summary>
        /// Starts set. A test calls Reset to make RegisterFirewallUnblock block until Set.
        /// </summary>
        public readonly ManualResetEventSlim FirewallGate = new ManualResetEventSlim(true);
        public bool FirewallRegistered;
        /// <summary>
        /// Thrown by the next RegisterFirewallUnblock call only. Interlocked.Exchange clears it in
        /// the same step, so the call after that succeeds.
        /// </summary>
        public Exception FirewallError;
        /// <summary>
        /// Returned by all three download methods.
        /// </summary>
        public ViewProcessResult DownloadResult = ViewProcessResult.CrossModelOK_Normal;
        public ViewProcessResult InstallResult = ViewProcessResult.Success;
        public bool NeedSearch;

        /// <summary>
        /// The empty accessors drop every subscriber, so no property change is ever reported.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }

        public void RegisterFirewallUnblock()
        {
            // Blocks the calling thread, which is the thread running the command, while the gate
            // is reset.
            this.FirewallGate.Wait();
            var error = Interlocked.Exchange(ref this.FirewallError, null);
            if (error != null)
            {
                throw error;
            }

            // Set only when the call did not throw.
            this.FirewallRegistered = true;
        }

        public ViewProcessResult ExecuteCommonLatestDLProcess() => this.DownloadResult;
        public SendingInfoDetailsType GetShowSendingInformationDetailsType() => SendingInfoDetailsType.NoNeed;
        public ViewProcessResult InstallDriver() => this.InstallResult;
        /// <summary>
        /// Controls which screen follows the driver install.
        /// </summary>
        public bool IsNeedSearchForExistenceCheck() => this.NeedSearch;

        public void ResetFirewallUnblock() { }
        public void SaveEULAVersion(string path) { }
        public void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis) { }
        public void SaveAskAgeResultForSendingInformation(bool isAgree) { }
        public void OpenWebViaBrowser(WebManualPrivacyPolicyType webManualType) { }
        public ViewProcessResult InstallESP() => ViewProcessResult.Success;
        public int TotalProcessCount { get; set; }
        public int CurrentProcessCount { get; set; }
        public ulong TotalDownloadSize { get; set; }
        public ulong AlreadyDownloadedSize { get; set; }
        public bool IsProcessing => false;
        public ViewProcessResult ExecuteModelLatestDLProcess() => this.DownloadResult;
        public ViewProcessResult ExecuteOnlyModelLatestDLAndParse() => this.DownloadResult;
        public bool CancelProcess() => true;
        public PrinterCategory PrinterCategory => PrinterCategory.MFP;
        public string PrinterInterface => "USB";
        public DriverInstallProcessStep DriverInstallProcessStep { get; set; }
        public void ContinuousDriverInstall() { }
        public ViewProcessResult AfterInstallDriver() => ViewProcessResult.Success;
        public void TerminateInstaller() { }
        public ViewProcessResult CheckPrinterConnection() => ViewProcessResult.Success;
        public void SetPrinterIconAsDefault(bool isSetInstalledIconAsDefault) { }
        public void SendTestPrint() { }
        public bool IsAvailableDefaultPrinterSetting() => false;
        public bool IsCheckedDefaultPrinterSetting() => false;
        public bool IsAvailableTestPrint() => false;
    }
}
