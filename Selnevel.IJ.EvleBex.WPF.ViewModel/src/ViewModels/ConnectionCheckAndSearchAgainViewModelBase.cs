using System.Diagnostics;
using System.IO;
using System.Threading;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// Abstract viewmodel class for display message when connection is failed.
    /// Inherit this class if the viewModel is need to use popupmenu which has "search again" button.
    /// </summary>
    public abstract class ConnectionCheckAndSearchAgainViewModelBase : EvleBexViewModelBase
    {
        /// <summary>
        /// View model name of concrete class.
        /// </summary>
        private readonly string viewModelName = string.Empty;

        /// <summary>
        /// Gets or sets BackToTopCommand command.
        /// </summary>
        public CommandExecutor BackToTopCommand { get; set; }

        /// <summary>
        /// Gets or sets SearchAgainCommand command.
        /// </summary>
        public CommandExecutor SearchAgainCommand { get; set; }

        /// <summary>
        /// Gets or sets ShowSearchAgainPopupCommand command.
        /// </summary>
        internal CommandExecutor ShowSearchAgainPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets InnerShowSearchAgainPopupCommand command.
        /// </summary>
        internal CommandExecutor InnerShowSearchAgainPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets flag to show if PopUp Is Needed.
        /// </summary>
        protected bool IsPopupNeeded { get; set; }

        /// <summary>
        /// ConnectionCheckAndSearchAgainViewModelBase construnctor.
        /// </summary>
        /// <param name="objectArgs">The arguments.</param>
        /// <param name="popupType">The popupType.</param>
        /// <param name="caller">Name of the caller.</param>
        public ConnectionCheckAndSearchAgainViewModelBase(
            object[] objectArgs,
            PopupType popupType,
            [CallerFilePath] string caller = null)
            : base(objectArgs, SkipBackState.In)
        {
            // The caller file path is reduced to a bare name, for example ".../FooViewModel.cs"
            // becomes "FooViewModel".
            this.viewModelName = Path.GetFileNameWithoutExtension(caller);

            // Create startup Process for Check Printer Connection.
            this.StartupProcess = () =>
            {
                // Check printer connection.
                ViewProcessResult result = this.CheckPrinterConnectionProcess();

                // Any result other than Succeeded, including Cancelled and Error, marks the
                // search-again popup to be shown once navigation completes.
                if (result != ViewProcessResult.Succeeded)
                {
                    this.IsPopupNeeded = true;
                }

                return result;
            };

            // Create back to top command.
            this.BackToTopCommand = this.RegisterCommand(
                () => { this.BackToTop(); },
                nameof(this.BackToTopCommand),
                ViewCommandType.BackToTop);

            // Create searchAgain command.
            this.SearchAgainCommand = this.RegisterCommand(
                () => { this.SearchAgainProcess(); },
                nameof(this.SearchAgainCommand),
                ViewCommandType.Normal);

            // Create command for show popup for search agin.
            this.ShowSearchAgainPopupCommand = this.RegisterCommand(
                () => { this.ShowPopupDialog(popupType); },
                nameof(this.ShowSearchAgainPopupCommand),
                ViewCommandType.Inner);

            // Create command for show popup for search agin.
            this.InnerShowSearchAgainPopupCommand = this.RegisterInnerCommand(
                () => { this.ShowPopupDialog(popupType); },
                nameof(this.ShowSearchAgainPopupCommand),
                ViewCommandType.Inner);
        }

        /// <inheritdoc />
        public override async Task OnNavigatedAsync()
        {
            // The startup process has already run by the time the base call returns, so
            // IsPopupNeeded reflects the first connection check.
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // Execute search again command or go to next page.
            if (this.IsPopupNeeded)
            {
                this.ShowSearchAgainPopupCommand.Execute();
            }
            else
            {
                // For Auto Navigation.
                this.AutoNavigateCommand.Execute();
            }
        }

        /// <summary>
        /// Check printer connection.
        /// </summary>
        /// <returns>return the result of the process.</returns>
        protected abstract ViewProcessResult CheckPrinterConnectionProcess();

        /// <summary>
        ///  for check Printer Connection when Searching again.
        /// </summary>
        /// <returns>return the result of the process.</returns>
        protected virtual ViewProcessResult CheckPrinterConnectionAgainProcess() => this.CheckPrinterConnectionProcess();

        /// <summary>
        /// Show popup for search agin.
        /// </summary>
        private void SearchAgainProcess()
        {
            // Close Search again popup.
            this.HidePopupDialog();

            // Check connection again.
            var sw = new Stopwatch();
            // The check is timed so the total wait can be padded up to a minimum length.
            sw.Start();
            ViewProcessResult result = this.CheckPrinterConnectionAgainProcess();
            sw.Stop();

            // A fast check is stretched to at least WaitTimeForAutoNavigated ms; for example, with
            // a 2000 ms setting and a 300 ms check, the thread sleeps 1700 ms. A check that runs
            // longer adds no delay.
            if (sw.ElapsedMilliseconds < CommonViewModelSettings.WaitTimeForAutoNavigated)
            {
                Thread.Sleep((int)(CommonViewModelSettings.WaitTimeForAutoNavigated - sw.ElapsedMilliseconds));
            }

            if (result == ViewProcessResult.Succeeded)
            {
                // Inner commands are used here because this runs from within a popup command
                // rather than from the page's own command flow.
                this.InnerGotoNextCommand.Execute();
            }
            else
            {
                // On failure the popup is opened again, so the user can retry any number of times
                // until the check succeeds or they leave.
                this.InnerShowSearchAgainPopupCommand.Execute();
            }
        }
    }
}
