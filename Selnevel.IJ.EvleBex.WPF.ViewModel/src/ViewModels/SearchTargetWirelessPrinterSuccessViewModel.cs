using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The View Model class for prnt-wifi-sup-searchsuccess screen
    /// </summary>
    public class SearchTargetWirelessPrinterSuccessViewModel : ConnectionSuccessViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the SearchTargetWirelessPrinterSuccessViewModel class.
        /// </summary>
        /// <param name="objectArgs">Default parameter</param>
        public SearchTargetWirelessPrinterSuccessViewModel(object[] objectArgs)
            : base(objectArgs)
        {
        }
    }
}
