using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The View Model class for prnt-wifi-other-search screen
    /// </summary>
    public class SelectIFForWirelessViewModel : SelectIFForWirelessViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the SelectIFForWirelessViewModel class.
        /// </summary>
        /// <param name="objectArgs">Default parameter</param>
        public SelectIFForWirelessViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            // Select infra wifi if no any wifi method selected
            if (SelectedWifiIF == ConnectWifiIF.Empty)
            {
                // Only an empty choice is replaced, so a selection kept in the view state from an
                // earlier visit survives construction.
                SelectedWifiIF = ConnectWifiIF.Infra;
            }
        }
    }
}
