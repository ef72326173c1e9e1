/*
 * Chooses the screen that follows the subscription status check, but only when the last command
 * was the automatic navigation; any other command yields null. The last process result is read as
 * a three-slot array holding the subscription state, the reboot flag and the end-screen type. A
 * succeeded state leads to one of four finish screens, and any other state leads to the
 * setup-complete screen.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using System.Diagnostics.CodeAnalysis;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// GetDeviceStatusForSubScriptionRouteNavigator
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class GetDeviceStatusForSubScriptionRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// This methods returns next ViewModel name.
        /// </summary>
        /// <returns>view model name</returns>
        public override string GetNextViewModelName()
        {
            if (ActivityHistory.LastCommandAsClone.CommandName == Common.ViewModel.Command.Constants.FunctionIdName.AutoNavigateCommand)
            {
                // A result that is not an object array gives null here, and each slot below then
                // falls back to its type's default.
                var subScriptionResult = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
                var deviceStatus = subScriptionResult?[0] as SubScriptionState? ?? default(SubScriptionState);
                var shouldReboot = subScriptionResult?[1] as bool? ?? default(bool);
                var screenType = subScriptionResult?[2] as EndScreenType? ?? default(EndScreenType);
                // The reboot flag is checked before the screen type, so a result of {succeeded,
                // true, NormalCompleteScreenWithLFP} goes to the reboot finish screen, not the LFP
                // one.
                if (deviceStatus == SubScriptionState.SubscrpitionStepSucceeded)
                {
                    //if PC reboot is necessary
                    if (shouldReboot)
                    {
                        return Constants.ViewModelName.FinishRebootPCViewModel;
                    }
                    else if (screenType == EndScreenType.NormalCompleteScreenWithLFP)
                    {
                        return Constants.ViewModelName.FinishLFPViewModel;
                    }
                    else if (screenType == EndScreenType.NormalCompleteScreenWithSubScription)
                    {
                        return Constants.ViewModelName.FinishSubscriptionViewModel;
                    }
                    else
                    {
                        return Constants.ViewModelName.FinishViewModel;
                    }
                }
                else
                {
                    return Constants.ViewModelName.SetupCompleteViewModel;
                }
            }

            return null;
        }
    }
}
