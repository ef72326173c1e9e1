/*
 * Searches repeatedly for Wi-Fi LAN printers during page startup. The search stops when a
 * supported printer connected through Wi-Fi infrastructure appears, or when the startup token is
 * cancelled or the page is disposed; the token cancels after the network printer timeout. Before
 * auto-navigation, the same supported-and-Wi-Fi test is run again on the current detected printer
 * list.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;
using System.Linq;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// ViewModel for SearchWirelessPrinter Page.
    /// </summary>
    public class SearchWirelessPrinterViewModel : SearchNetworkPrinterViewModelBase
    {
        /// <summary>
        /// constructor of <see cref="SearchWirelessPrinterViewModel"/>
        /// </summary>
        /// <param name="objectArgs">object array.</param>
        public SearchWirelessPrinterViewModel(object[] objectArgs) : base(objectArgs)
        {
            StartupProcess = () =>
            {
                // The timeout is armed once, before the loop, so it limits the whole search rather
                // than each pass.
                OnStartupCancelToken.CancelAfter(ViewModelSettings.TimeoutForNetworkPrinter);

                // A BeCancelled pass skips the check, and the loop continues until
                // IsStartupCancelledOrDisposed reports true.
                do
                {
                    var processResult = MsConnectionUseCase.SearchWifiLanPrinters(OnStartupCancelToken);
                    if (processResult != ViewProcessResult.BeCancelled)
                    {
                        if (MsConnectionUseCase.DetectedAllPrinters.ToList().Exists(mp => mp.IsUnsupported == false && mp.IsWifiInfraConnected))
                        {
                            return ViewProcessResult.Completed;
                        }
                    }
                }
                while (IsStartupCancelledOrDisposed() == false);

                // Reached only when cancellation or disposal ends the loop before any match is
                // found.
                return ViewProcessResult.Failed;
            };

            PreAutoNavigateProcess = () =>
            {
                var list = MsConnectionUseCase.DetectedAllPrinters.ToList().FindAll(mp => mp.IsUnsupported == false);

                // True when any supported printer in the list is Wi-Fi infrastructure-connected.
                return list.Exists(mp => mp.IsWifiInfraConnected);
            };
        }
    }
}
