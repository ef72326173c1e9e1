/*
 * Maps the last command on the printer-search success screen to the next screen: the next button
 * leads to the connection check and the other-printer command to InductionToTRLViewModel.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common
{
    /// <summary>
    /// SearchNetworkPrinterSuccessRouteNavigator
    /// </summary>
    internal class SearchNetworkPrinterSuccessRouteNavigator : RouteNavigatorBase
    {
        #region Method : Definition

        #region Internal Method

        /// <summary>
        /// Override GetNextViewModelName method to get next view model name
        /// </summary>
        /// <returns>Next view model name</returns>
        internal override string GetNextViewModelName()
        {
            switch (LastCommand.CommandName)
            {
                case nameof(SearchNetworkPrinterSuccessViewModel.NextButtonCommand):
                    return "ConnectionCheckForNWPrinterViewModel";
                case nameof(SearchNetworkPrinterSuccessViewModel.OtherPrinterCommand):
                    return "InductionToTRLViewModel";
                default:
                    // Any other command name returns null.
                    return null;
            }
        }

        #endregion

        #endregion
    }
}
