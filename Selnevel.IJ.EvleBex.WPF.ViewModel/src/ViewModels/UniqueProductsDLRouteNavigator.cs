/*
 * Routes after the unique products download. On AutoNavigateCommand, a latest process result of
 * Success leads to DriverInstallViewModel and anything else leads to
 * UniqueProductsDLCancelingViewModel. Other commands return null.
 */
using System;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    internal class UniqueProductsDLRouteNavigator : RouteNavigatorBase
    {
        internal override string GetNextViewModelName()
        {
            var command = ActivityHistory.LastCommandAsClone;
            // The result is read from the latest process of any name, and Equals is called on it
            // below, so it must be non-null when the command is AutoNavigateCommand.
            var previous = ActivityHistory.LastProcessAsClone.ProcessResult;
            switch (command.CommandName)
            {
                case nameof(AutoNavigateCommand):
                    if (previous.Equals(ViewProcessResult.Success))
                    {
                        return nameof(ViewModels.DriverInstallViewModel);
                    }
                    return nameof(UniqueProductsDLCancelingViewModel);
                default:
                    return null;
            }
        }
    }
}
