/*
 * Always routes the welcome screen to the common products download screen, whatever the history
 * holds; no command or process result is read.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// WelcomeRouteNavigator
    /// </summary>
    internal class WelcomeRouteNavigator : RouteNavigatorBase
    {
        #region Method : Definition

        #region  Internal Override Method
        /// <summary>
        /// Override GetNextViewModelName method to get next view model name
        /// </summary>
        /// <returns>Next view model name</returns>
        internal override string GetNextViewModelName()
        {
            return "CommonProductsDLViewModel";
        }
        #endregion

        #endregion
    }
}
