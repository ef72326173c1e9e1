using Selnevel.IJ.Common.ViewModel.Base;
using System.Diagnostics.CodeAnalysis;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// UniqueProductsDLCancelingRouteNavigator
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UniqueProductsDLCancelingRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// This methods returns next ViewModel name.
        /// </summary>
        /// <returns>view model name</returns>
        public override string GetNextViewModelName()
        {
            // After the cancel screen, the flow always returns to the download screen.
            return Constants.ViewModelName.UniqueProductsDLViewModel;
        }
    }
}
