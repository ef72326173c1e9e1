using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// ViewModel for SearchWirelessPrinterFail Page.
    /// </summary>
    public class SearchWirelessPrinterFailViewModel : InductionToTRLViewModelBase
    {
        /// <summary>
        /// constructor of <see cref="SearchWirelessPrinterFailViewModel"/>
        /// </summary>
        /// <param name="objectArgs">object array.</param>
        public SearchWirelessPrinterFailViewModel(object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
