using Selnevel.IJ.Common.ViewModel.Base;
using System.Diagnostics.CodeAnalysis;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SmartGSStarterRouteNavigator
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SmartGSStarterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// This methods returns next ViewModel name.
        /// </summary>
        /// <returns>view model name</returns>
        public override string GetNextViewModelName()
        {
            // The starter always leads to the main SmartGS screen.
            return Constants.ViewModelName.SmartGSViewModel;
        }
    }
}
