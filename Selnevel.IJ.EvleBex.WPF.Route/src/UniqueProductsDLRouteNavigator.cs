/*
 * Decides the screen after the unique products download when the last command was the automatic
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
    /// UniqueProductsDLRouteNavigator
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UniqueProductsDLRouteNavigator : RouteNavigatorBase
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
                // Success moves on to driver installation. Any other result opens the canceling
                // screen, whose navigator routes back to this download screen, so a failed
                // download returns to this step by way of that screen.
                if (processResult.Equals(ViewProcessResult.Success))
                {
                    return Constants.ViewModelName.DriverInstallViewModel;
                }
                else
                {
                    return Constants.ViewModelName.UniqueProductsDLCancelingViewModel;
                }
            }
            return null;
        }
    }
}
