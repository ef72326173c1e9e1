/*
 * Always moves from the SmartGS screen to GetDeviceStatusFirstViewModel without reading any
 * command or process history.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    internal class SmartGSRouteNavigator : RouteNavigatorBase
    {
        internal override string GetNextViewModelName()
        {
            return nameof(GetDeviceStatusFirstViewModel);
        }
    }
}
