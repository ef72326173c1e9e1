using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// ViewModel for SearchWirelessPrinterSuccess Page.
    /// </summary>
    public class SearchWirelessPrinterSuccessViewModel : SearchNetworkPrinterSuccessViewModelBase
    {
        /// <summary>
        /// constructor of <see cref="SearchWirelessPrinterSuccessViewModel"/>
        /// </summary>
        /// <param name="objectArgs">object array.</param>
        public SearchWirelessPrinterSuccessViewModel(object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
