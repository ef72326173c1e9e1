using Selnevel.IJ.Common.ViewModel.Base;
using System.Diagnostics.CodeAnalysis;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SearchPrinterAfterDriverInstallRouteNavigator
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SearchPrinterAfterDriverInstallRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// This methods returns next ViewModel name.
        /// </summary>
        /// <returns>view model name</returns>
        public override string GetNextViewModelName()
        {
            // The printer search after driver install always leads to queue creation.
            return Constants.ViewModelName.QueueCreatingViewModel;
        }
    }
}
