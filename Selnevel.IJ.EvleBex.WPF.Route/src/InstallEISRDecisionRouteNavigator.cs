/*
 * Routes to the EISR install screen only when the last process result is a boxed bool equal to
 * true. A null result, false, or a value of any other type sends the flow on to the subscription
 * status check.
 */
using System.Diagnostics.CodeAnalysis;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    using Selnevel.IJ.Common.ViewModel.Activity;
    using Selnevel.IJ.Common.ViewModel.Base;

    /// <summary>
    /// InstallEISRDecisionRouteNavigator
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class InstallEISRDecisionRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// This methods returns next ViewModel name.
        /// </summary>
        /// <returns>view model name</returns>
        public override string GetNextViewModelName()
        {
            if (ActivityHistory.LastProcessAsClone?.ProcessResult is bool installEISR && installEISR)
            {
                return Constants.ViewModelName.InstallEISRViewModel;
            }

            return Constants.ViewModelName.GetDeviceStatusForSubScriptionViewModel;
        }
    }
}
