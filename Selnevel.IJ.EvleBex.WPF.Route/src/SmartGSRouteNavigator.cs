using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Command.Constants;
using System.Diagnostics.CodeAnalysis;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SmartGSRouteNavigator
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SmartGSRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// This methods returns next ViewModel name.
        /// </summary>
        /// <returns>view model name</returns>
        public override string GetNextViewModelName()
        {
            // This screen always moves on to the first device status check.
            return Constants.ViewModelName.GetDeviceStatusFirstViewModel;
        }
    }
}
