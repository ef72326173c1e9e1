using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The View Model class for prnt-wire-sup-search screen
    /// </summary>
    public class SearchTargetWiredPrinterViewModel : SearchNetworkPrinterViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the SearchTargetWiredPrinterViewModel class.
        /// </summary>
        /// <param name="objectArgs">Default parameter</param>
        public SearchTargetWiredPrinterViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            // To register StartupProcess
            StartupProcess = () =>
            {
                // To start count timeout
                OnStartupCancelToken.CancelAfter(ViewModelSettings.TimeoutForNetworkPrinter);

                // The search repeats until one attempt succeeds or the startup token is cancelled,
                // either by the timeout set above or by disposal.
                do
                {
                    // Each failed attempt is retried at once with no pause between attempts.
                    if (MsConnectionUseCase.SearchTargetWiredLanPrinter() == ViewProcessResult.Success)
                    {
                        return ViewProcessResult.Success;
                    }
                }
                while (!IsStartupCancelledOrDisposed());

                // Hitting the timeout is reported as Cancelled, the same as a user or disposal
                // cancel, not as a failure.
                return ViewProcessResult.Cancelled;
            };
        }
    }
}
