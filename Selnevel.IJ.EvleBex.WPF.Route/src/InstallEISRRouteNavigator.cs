/*
 * Decides where to go after the EISR install screen when the last command was the automatic
 * navigation, and returns null for any other command.
 */
using System.Diagnostics.CodeAnalysis;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    using Selnevel.IJ.Common.ViewModel.Activity;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Command.Constants;
    using Selnevel.IJ.Common.ViewModel.Properties;

    /// <summary>
    /// InstallEISRRouteNavigator
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class InstallEISRRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// This methods returns next ViewModel name.
        /// </summary>
        /// <returns>view model name</returns>
        public override string GetNextViewModelName()
        {
            if (ActivityHistory.LastCommandAsClone.CommandName == FunctionIdName.AutoNavigateCommand)
            {
                // The result is compared with ViewProcessResult.Success through Equals. Any other
                // outcome skips execution and goes to the subscription status check, the same
                // screen the install decision picks when nothing is installed.
                if ((ActivityHistory.LastProcessAsClone?.ProcessResult).Equals(ViewProcessResult.Success))
                {
                    return Constants.ViewModelName.ExecuteEISRViewModel;
                }

                return Constants.ViewModelName.GetDeviceStatusForSubScriptionViewModel;
            }

            return null;
        }
    }
}
