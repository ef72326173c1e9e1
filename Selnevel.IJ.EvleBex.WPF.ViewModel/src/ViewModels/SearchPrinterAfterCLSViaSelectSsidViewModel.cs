using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The View Model class for web-tru-cls-waitingmsg screen registered for select wireless
    /// </summary>
    public class SearchPrinterAfterCLSViaSelectSsidViewModel : SearchPrinterAfterCLSViewModel
    {
        /// <summary>
        /// Initializes a new instance of the SearchPrinterAfterCLSViaSelectSsidViewModel class.
        /// </summary>
        /// <param name="objectArgs">Default parameter</param>
        public SearchPrinterAfterCLSViaSelectSsidViewModel(object[] objectArgs)
            : base(objectArgs)
        {  
        }
    }
}
