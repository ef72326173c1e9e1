using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// ViewModel for the page to show when a wired printer is successfully found.
    /// </summary>
    public class SearchWiredPrinterSuccessViewModel : SearchNetworkPrinterSuccessViewModelBase
    {
        /// <summary>
        /// constructor of <see cref="SearchWiredPrinterSuccessViewModel"/>
        /// </summary>
        /// <param name="objectArgs">object array.</param>
        public SearchWiredPrinterSuccessViewModel(object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
