/*
 * Searches repeatedly for wired LAN printers during page startup. The search stops when a
 * supported printer connected over wired LAN appears, or when the startup token is cancelled or
 * the page is disposed; the token is set to cancel after the network printer timeout. Before
 * auto-navigation, the same supported-and-wired test is applied again to the current list of
 * detected printers.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;
using System.Linq;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// ViewModel for SearchWiredPrinter Page.
    /// </summary>
    public class SearchWiredPrinterViewModel : SearchNetworkPrinterViewModelBase
    {
        /// <summary>
        /// constructor of <see cref="SearchWiredPrinterViewModel"/>
        /// </summary>
        /// <param name="objectArgs">object array.</param>
        public SearchWiredPrinterViewModel(object[] objectArgs) : base(objectArgs)
        {
            StartupProcess = () =>
            {
                // Arming the timeout before the loop bounds the total search time, not the time of
                // each pass.
                OnStartupCancelToken.CancelAfter(ViewModelSettings.TimeoutForNetworkPrinter);

                // A pass that returns BeCancelled skips the printer check. The loop ends only when
                // IsStartupCancelledOrDisposed reports true; otherwise a new search starts at
                // once.
                do
                {
                    var processResult = MsConnectionUseCase.SearchWiredLanPrinters(OnStartupCancelToken);
                    if (processResult != ViewProcessResult.BeCancelled)
                    {
                        if (MsConnectionUseCase.DetectedAllPrinters.ToList().Exists(mp => mp.IsUnsupported == false && mp.IsWiredLanConnected))
                        {
                            return ViewProcessResult.Completed;
                        }
                    }
                }
                while (IsStartupCancelledOrDisposed() == false);

                // Reached only after cancellation or disposal, for example when the timeout fires
                // before any supported wired printer is found.
                return ViewProcessResult.Failed;
            };

            PreAutoNavigateProcess = () =>
            {
                // use only SupportedPrinter
                var list = MsConnectionUseCase.DetectedAllPrinters.ToList().FindAll(mp => mp.IsUnsupported == false);

                // Returns true only if at least one supported printer in the current list is
                // wired-connected.
                return list.Exists(mp => mp.IsWiredLanConnected);
            };
        }
    }
}
