using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.Utility.Properties;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// ViewModel for showing other failures that we cannot handle.
    /// </summary>
    public class ArrivalErrorNotifySecondViewModel : ArrivalErrorNotifyViewModelBase
    {
        /// <inheritdoc/>
        /// <param name="objectArgs"> argument.</param>
        public ArrivalErrorNotifySecondViewModel(params object[] objectArgs) : base(objectArgs)
        {
            // Runs when the screen starts; it opens the web manual for the current support code,
            // and its true result is the only outcome it reports.
            StartupProcess = () =>
            {
                var pdrUrl = EvleBexInitialSetupUseCase.GetPDR();

                // View the Web Manual
                EvleBexInitialSetupUseCase.OpenWebViaBrowser(
                    Selnevel.IJ.EvleBex.WPF.ViewModel.Properties.WebManualType.WEB_InitialSetupError,
                    pdrUrl,
                    CurrentSupportCode);
                // The result is always true, so the flow after this step never depends on whether
                // the browser opened.
                return true;
            };

            // Checking the skip box changes the route: unchecked takes the normal next step,
            // checked records the code as a skip and takes the skip route.
            NextButtonCommand = this.RegisterCommand(
                () =>
                {
                    // IsChecked is compared with true, so both false and null count as not
                    // checked.
                    if (IsChecked != true)
                    {
                        this.InnerGotoNextCommand.Execute();
                    }
                    else
                    {
                        // Save the error code when skip
                        LatestSupportCodeOnSkip?.UpdateByValue(CurrentSupportCode);

                        // Skip error checking
                        this.InnerErrorSkipGotoNextCommand.Execute();
                    }
                },
                nameof(NextButtonCommand),
                Selnevel.IJ.Common.ViewModel.Properties.ViewCommandType.FreeTask);

            // Registered after NextButtonCommand's lambda, which only reads this property when the
            // button is pressed, so it is already set by the time Next can run.
            this.InnerErrorSkipGotoNextCommand = this.RegisterInnerCommand(() =>
            {
                this.GoToNext();
            },
            nameof(this.InnerErrorSkipGotoNextCommand),
            Selnevel.IJ.Common.ViewModel.Properties.ViewCommandType.FreeTask);

            // Save the error code before following some steps for GA report.
            LatestSupportCode?.UpdateByValue(CurrentSupportCode);
        }

        /// <summary>
        /// Latest error UI support code.
        /// </summary>
        public IUsageInfo LatestSupportCode { get; } =
            new UsageInfo(nameof(LatestSupportCode));

        /// <summary>
        /// Latest error UI support code on Skip.
        /// </summary>
        public IUsageInfo LatestSupportCodeOnSkip { get; } =
            new UsageInfo(nameof(LatestSupportCodeOnSkip));

        /// <summary>
        /// Gets a value indicating whether the skip confirm-check-box is visible.
        /// For sub screen or MF Guide,the check-box have to be Visible by design.
        /// </summary>
        public bool IsCheckBoxVisible { get; } = true;

        /// <summary>
        /// Inner goto next command on Error Skip.
        /// </summary>
        public CommandExecutor InnerErrorSkipGotoNextCommand { get; set; }
    }
}
