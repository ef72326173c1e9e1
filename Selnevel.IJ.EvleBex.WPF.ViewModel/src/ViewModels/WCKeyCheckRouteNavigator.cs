/*
 * Chooses the screen after the key check from the name of the last recorded command: the yes and
 * no inner commands and the two interface-selection inner commands each map to a fixed screen, and
 * anything else maps to null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// WCKeyCheckRouteNavigator.
    /// </summary>
    internal class WCKeyCheckRouteNavigator : RouteNavigatorBase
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

            var isWCKeyValid = ActivityHistory.LastProcessAsClone?.ProcessResult;

            // The ?. sends a missing last command to the default case, which returns null.
            switch (lastCommand?.CommandName)
            {
                case nameof(WCKeyCheckViewModel.InnerGotoWCYesCommand):
                    return "WCKeyPushInstructionViewModel";

                case nameof(WCKeyCheckViewModel.InnerGotoWCNoCommand):
                    return "WebTRLCLSViewModel";

                case nameof(WCKeyCheckViewModel.InnerSelectIFForCommonProductsCommand):
                    return "SelectIFForCommonProductsViewModel";

                case nameof(WCKeyCheckViewModel.InnerSelectIFForUniqueProductsCommand):
                    return "SelectIFForUniqueProductsViewModel";

                default:
                    return null;
            }
        }

        #endregion

        #endregion
    }
}
