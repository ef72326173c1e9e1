/*
 * Always sends the connection-success screen on to the unique products download screen without
 * reading the activity history. Every command that reaches it, button or auto-navigation alike,
 * gets the same name.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common
{
    /// <summary>
    /// ConnectionSuccessRouteNavigator
    /// </summary>
    internal class ConnectionSuccessRouteNavigator : RouteNavigatorBase
    {
        #region Method : Definition

        #region internal Override Method
        /// <summary>
        /// Override GetNextViewModelName method to get next view model name
        /// </summary>
        /// <returns>Next view model name</returns>
        internal override string GetNextViewModelName()
        {
            return "UniqueProductsDLViewModel";
        }
        #endregion

        #endregion
    }
}
