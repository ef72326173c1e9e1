using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The View Model class for prnt-wire-sup-searchsuccess screen
    /// </summary>
    public class SearchTargetWiredPrinterSuccessViewModel : ConnectionSuccessViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the SearchTargetWiredPrinterSuccessViewModel class.
        /// </summary>
        /// <param name="objectArgs">Default parameter</param>
        public SearchTargetWiredPrinterSuccessViewModel(object[] objectArgs)
            : base(objectArgs)
        {
        }
    }
}
