/*
 * At startup, gets and validates the subscription state, asks whether a reboot is needed and which
 * end screen applies, and resets the printer icon when the state is support-inactive. It sends a
 * GA event for four listed states and returns state, reboot flag and end screen as an array in
 * that order. After navigation the screen advances on its own. The startup lambda uses three use
 * cases that the constructor extracts.
 */
using System;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using static Selnevel.IJ.EvleBex.WPF.ViewModel.Properties.ViewModelConstants;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// GetDeviceStatusForSubScriptionViewModel
    /// </summary>
    public class GetDeviceStatusForSubScriptionViewModel : EvleBexViewModelBase
    {
        /// <summary>
        /// Gets MsUseCase
        /// </summary>
        private readonly IMSetupInitialSetupUseCase msInitialSetupUseCase;

        /// <summary>
        /// Gets MsUseCase
        /// </summary>
        private readonly IMSetupAddonPreparationUseCase msAddonPreparationUseCase;

        /// <summary>
        /// Gets MsUseCase
        /// </summary>
        private readonly IMSetupDriverSetupUseCase msDriverSetupUseCase;

        /// <inheritdoc/>
        /// <param name="objectArgs">object arg</param>
        public GetDeviceStatusForSubScriptionViewModel(params object[] objectArgs) : base(objectArgs)
        {
            // Extract UseCase for this ViewModel
            msInitialSetupUseCase = this.ExtractAppUseCase<IMSetupInitialSetupUseCase>();
            // All three use cases are extracted before the startup lambda is assigned, and the
            // lambda reads these fields when it runs.
            msAddonPreparationUseCase = this.ExtractAppUseCase<IMSetupAddonPreparationUseCase>();
            msDriverSetupUseCase = this.ExtractAppUseCase<IMSetupDriverSetupUseCase>();

            StartupProcess = () =>
            {
                var subScriptionState = msInitialSetupUseCase.GetAndValidateSubScriptionStatus();
                bool isNeedReboot = msAddonPreparationUseCase.IsNeedReboot();
                var endScreenType = msAddonPreparationUseCase.EndScreen;

                // If status is Support and Inactive is found, no need for user operation.
                // Reset the printer icon status.
                if (subScriptionState.Equals(SubScriptionState.SUB_SUPPORT_INACTIVE))
                {
                    // Only the inactive state resets the icon; every other state leaves it as it
                    // is.
                    msDriverSetupUseCase.SetPrinterIconAsDefault(true);
                }

                // Send ga subscript
                SendGASubScription(subScriptionState);

                // The order is fixed: state, reboot flag, end screen type.
                return new object[] { subScriptionState, isNeedReboot, endScreenType };
            };
        }

        /// <inheritdoc/>
        public async override Task OnNavigatedAsync()
        {
            // Base navigation completes before the automatic move onward.
            await base.OnNavigatedAsync().ConfigureAwait(false);
            AutoNavigateCommand.Execute();
        }

        /// <summary>
        /// Do send ga event subscription.
        /// </summary>
        /// <param name="subScriptionState">subScriptionState</param>
        private static void SendGASubScription(SubScriptionState subScriptionState)
        {
            // ga subscript
            if (subScriptionState == SubScriptionState.SUB_UNKNOWN
                || subScriptionState == SubScriptionState.SUB_NOTSUPPORT
                || subScriptionState == SubScriptionState.SUB_SUPPORT_INACTIVE
                || subScriptionState == SubScriptionState.SUB_SUPPORT_ACTIVE)
            {
                // A state not in this list sends no event at all.
                CrossModelHandler.CollectAndSendGaEvent(Eventname_sub_activation_status);
            }
        }
    }
}
