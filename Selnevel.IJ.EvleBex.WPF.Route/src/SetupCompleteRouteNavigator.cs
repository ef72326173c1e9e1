/*
 * Picks the finish screen after setup completes from the result of the pre-next process. That
 * result is read as an object array with the reboot flag at index 0 and the end-screen type at
 * index 1, unlike the subscription-status result, which puts a state first.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Command.Constants;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SetupCompleteRouteNavigator
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SetupCompleteRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// This methods returns next ViewModel name.
        /// </summary>
        /// <returns>view model name</returns>
        public override string GetNextViewModelName()
        {
            var viewProcess = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == ProcessIdName.PreNextProcess);

            //Get Pre Next Process result from View Packet
            var shouldReboot = (viewProcess.ProcessResult as object[]).ElementAtOrDefault(index: 0);
            // ElementAtOrDefault gives null for a missing index, and object.Equals(null, x) is
            // false, so a one-element array such as {false} reaches the plain finish screen.
            var screenType = (viewProcess.ProcessResult as object[]).ElementAtOrDefault(index: 1);

            //if PC reboot is necessary
            if (object.Equals(shouldReboot, true))
            {
                return Constants.ViewModelName.FinishRebootPCViewModel;
            }
            else if (object.Equals(screenType, EndScreenType.NormalCompleteScreenWithLFP))
            {
                return Constants.ViewModelName.FinishLFPViewModel;
            }
            else if (object.Equals(screenType, EndScreenType.NormalCompleteScreenWithSubScription))
            {
                return Constants.ViewModelName.FinishSubscriptionViewModel;
            }

            return Constants.ViewModelName.FinishViewModel;
        }
    }
}
