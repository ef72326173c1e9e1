/*
 * Picks the screen that follows the USB-wait screen from the last recorded activity, using the
 * last command's name and the result recorded for its PreNextProcess step.
 */
using System.Linq;
using System.Collections.Generic;
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// WaitConnectUSBRouteNavigator.
    /// </summary>
    internal class WaitConnectUSBRouteNavigator : RouteNavigatorBase
    {
        #region Method : definition

        #region internal override method

        /// <summary>
        /// Override GetNextViewModelName method to get next view model name.
        /// </summary>
        /// <returns>Next view model name.</returns>
        internal override string GetNextViewModelName()
        {
            var lastCommand = ActivityHistory.LastCommandAsClone;
            // Takes the first PreNextProcess record; as bool? gives null when that record is
            // missing or its result is not a bool, such as ViewProcessResult.Canceled.
            bool? isWiredWireless = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "PreNextProcess")?.ProcessResult as bool?;            

            switch (lastCommand.CommandName)
            {
                // ALT+F4 falls to default case because it executes BackToPrevious method.
                case nameof(WaitConnectUSBViewModel.AutoNavigateCommand):
                    // Auto-navigation always continues to device detection, whatever the process
                    // results are.
                    return "DetectUSBDeviceViewModel";

                case nameof(WaitConnectUSBViewModel.OtherConnectIFCommand):
                    // Only true picks the unique-products route; false or null falls through to
                    // the common one.
                    if (isWiredWireless.HasValue && isWiredWireless.GetValueOrDefault())
                    {
                        return "SelectIFForUniqueProductsViewModel";
                    }

                    return "SelectIFForCommonProductsViewModel";

                default:
                    // Any other command name yields null.
                    return null;
            }
        }

        #endregion

        #endregion
    }
}
