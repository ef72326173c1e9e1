/*
 * Checks the connection to the target network printer when the page starts. On success it
 * auto-navigates; on failure it shows a connection-failure popup, from which the user can retry or
 * go back to the top. The startup delegate records a failure in IsPopupNeeded, and
 * OnNavigatedAsync reads that flag after the base navigation step. A retry reruns the same check,
 * pads its duration up to a minimum wait, and then either moves on through the inner next command
 * or reopens the popup through the inner popup command. The success page type adds nothing to its
 * base.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// ViewModel for ConnectionCheckForNWPrinterSuccess Page.
    /// </summary>
    public class ConnectionCheckForNWPrinterSuccessViewModel : ConnectionSuccessViewModelBase
    {
        /// <summary>
        /// constructor of <see cref="ConnectionCheckForNWPrinterSuccessViewModel"/>
        /// </summary>
        /// <param name="objectArgs">object array.</param>
        public ConnectionCheckForNWPrinterSuccessViewModel(object[] objectArgs) : base(objectArgs)
        {
        }
    }

    /// <summary>
    /// ViewModel for ConnectionCheckForNWPrinter Page.
    /// </summary>
    public class ConnectionCheckForNWPrinterViewModel : EvleBexViewModelBase
    {
        /// <summary>
        /// Shared by the startup check and the retry, so both query the same use case instance.
        /// </summary>
        private readonly IMSetupConnectionUseCase msConnectionUseCase;

        /// <summary>
        /// constructor of <see cref="ConnectionCheckForNWPrinterViewModel"/>
        /// </summary>
        /// <param name="objectArgs">object array.</param>
        public ConnectionCheckForNWPrinterViewModel(object[] objectArgs) : base(objectArgs, skipBackState: SkipBackState.ShowCurrentExecutableState)
        {
            msConnectionUseCase = ExtractAppUseCase<IMSetupConnectionUseCase>();

            StartupProcess = () =>
            {
                var result = msConnectionUseCase.CheckTargetNetworkPrinterConnection();

                // Any result other than Completed counts as failure and sets the flag that
                // OnNavigatedAsync reads to choose the popup.
                if (result != ViewProcessResult.Completed)
                {
                    // connection failed.
                    IsPopupNeeded = true;
                }

                // The raw result is still returned, so the base class receives it whether or not
                // the popup flag was set.
                return result;
            };

            BackToTopCommand = RegisterCommand(
                () =>
                {
                    BackToTop();
                },
                nameof(BackToTopCommand),
                ViewCommandType.TopCommand);

            SearchAgainCommand = RegisterCommand(
                () =>
                {
                    SearchAgainProcess();
                },
                nameof(SearchAgainCommand),
                ViewCommandType.GoForwardCommand);

            ShowSearchAgainPopupCommand = RegisterCommand(
                () =>
                {
                    ShowPopupDialog(PopupType.ConnectionFail);
                },
                nameof(ShowSearchAgainPopupCommand),
                ViewCommandType.GoBackCommand);

            // This inner variant is what the retry path uses to show the same ConnectionFail popup
            // again after HidePopupDialog has closed it.
            InnerShowSearchAgainPopupCommand = RegisterInnerCommand(
                () =>
                {
                    ShowPopupDialog(PopupType.ConnectionFail);
                },
                nameof(ShowSearchAgainPopupCommand),
                ViewCommandType.GoBackCommand);
        }

        /// <summary>
        ///     Command executor which do the actual work of running this command.
        /// </summary>
        public CommandExecutor BackToTopCommand { get; set; }

        /// <summary>
        /// Command executor which do the actual work of running this command.
        /// </summary>
        public CommandExecutor SearchAgainCommand { get; set; }

        internal CommandExecutor ShowSearchAgainPopupCommand { get; set; }

        /// <summary>
        /// Command executor which do the actual work of running this command.
        /// </summary>
        internal CommandExecutor InnerShowSearchAgainPopupCommand { get; set; }

        /// <summary>
        /// This flag is true when the search printer fails.
        /// </summary>
        protected bool IsPopupNeeded { get; set; }

        /// <inheritdoc/>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // The flag is false unless the startup check set it, so a successful check leads
            // straight to auto-navigation.
            if (IsPopupNeeded == false)
            {
                AutoNavigateCommand.Execute();
            }
            else
            {
                ShowSearchAgainPopupCommand.Execute();
            }
        }

        private void SearchAgainProcess()
        {
            // The current popup is hidden first, so the retry runs with no dialog open and a
            // failure can open a fresh one.
            HidePopupDialog();

            // The check is timed so that a retry lasts at least WaitTimeForAutoNavigated
            // milliseconds.
            var sw = new Stopwatch();
            sw.Start();
            var result = msConnectionUseCase.CheckTargetNetworkPrinterConnection();
            sw.Stop();

            // For example, with a 2000 ms setting and a check that took 500 ms, the thread sleeps
            // 1500 ms; a check taking 2500 ms adds no wait.
            if (sw.ElapsedMilliseconds < CommonViewModelSettings.WaitTimeForAutoNavigated)
            {
                Thread.Sleep((int)(CommonViewModelSettings.WaitTimeForAutoNavigated - sw.ElapsedMilliseconds));
            }

            if (result == ViewProcessResult.Completed)
            {
                // Inner commands are used here because the retry runs inside the
                // SearchAgainCommand handler, not from a user action.
                InnerGotoNextCommand.Execute();
            }
            else
            {
                InnerShowSearchAgainPopupCommand.Execute();
            }
        }
    }
}
