/*
 * Routes after the SmartGS download by the most recent process result. On AutoNavigateCommand,
 * Success opens SmartGSViewModel and any other value opens GetDeviceStatusFirstViewModel, so both
 * paths reach the device status screen, the second one directly. Other commands give null.
 */
using System;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    internal class SmartGSDownloadRouteNavigator : RouteNavigatorBase
    {
        internal override string GetNextViewModelName()
        {
            var command = ActivityHistory.LastCommandAsClone;
            var previous = ActivityHistory.LastProcessAsClone.ProcessResult;

            switch (command.CommandName)
            {
                case nameof(AutoNavigateCommand):
                    // Equals is called on the stored result, so the latest process must have a
                    // non-null ProcessResult when AutoNavigateCommand is routed.
                    if (previous.Equals(ViewProcessResult.Success))
                    {
                        return nameof(SmartGSViewModel);
                    }
                    else
                    {
                        return nameof(GetDeviceStatusFirstViewModel);
                    }
                default:
                    return null;
            }
        }
    }
}
