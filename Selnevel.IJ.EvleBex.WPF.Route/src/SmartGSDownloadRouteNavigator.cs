/*
 * Decides the screen after the SmartGS download when the last command was the automatic
 * navigation, and returns null for any other command.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Command.Constants;
using Selnevel.IJ.Common.ViewModel.Properties;
using System.Diagnostics.CodeAnalysis;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SmartGSDownloadRouteNavigator
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SmartGSDownloadRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// This methods returns next ViewModel name.
        /// </summary>
        /// <returns>view model name</returns>
        public override string GetNextViewModelName()
        {
            var viewCommand = ActivityHistory.LastCommandAsClone;
            var processResult = ActivityHistory.LastProcessAsClone.ProcessResult;

            if (viewCommand.CommandName == FunctionIdName.AutoNavigateCommand)
            {
                // Success continues to the SmartGS starter screen, whose navigator leads to the
                // SmartGS screen and then to the first device-status screen. Any other result goes
                // straight to that device-status screen, so both branches meet there.
                if (processResult.Equals(ViewProcessResult.Success))
                {
                    return Constants.ViewModelName.SmartGSStarterViewModel;
                }
                else
                {
                    return Constants.ViewModelName.GetDeviceStatusFirstViewModel;
                }
            }
            return null;
        }
    }
}
