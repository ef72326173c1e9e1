/*
 * Shows the power supply check screen with the exit button always disabled. A command opens the
 * power check web manual. Before moving on, the pre-next step runs a network interface check and
 * returns the latest Wi-Fi interface state as its result.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    ///  ViewModel for asking if Printer's power supply
    /// </summary>
    public class CheckPowerSupplyViewModel : EvleBexViewModelBase
    {
        /// <summary>
        /// Gets MsUseCase.
        /// </summary>
        private readonly IMSetupConnectionUseCase msUseCase;

        /// <inheritdoc/>
        /// <param name="objectArgs">Control Args.</param>
        public CheckPowerSupplyViewModel(params object[] objectArgs) : base(objectArgs, Selnevel.IJ.Common.ViewModel.Properties.ExitButtonState.AlwaysDisable)
        {
            // The use case is extracted before either lambda is built, and both lambdas read this
            // field when they run.
            msUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.OpenWebManualCommand = this.RegisterCommand(
                () =>
                    {
                        msUseCase.OpenWebViaBrowser(WebManualType.WEB_CheckPower, false);
                    },
                nameof(this.OpenWebManualCommand),
                Selnevel.IJ.Common.ViewModel.Properties.ViewCommandType.FreeSync);

            this.PreNextProcess = () =>
            {
                // Check Nic State
                msUseCase.CheckNicState();

                // This property is read only after CheckNicState has run in the same call, so the
                // check always comes first.
                return msUseCase.LatestWifiNicState;
            };
        }

        /// <summary>
        /// Gets OpenWebManualCommand.
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }
    }
}
