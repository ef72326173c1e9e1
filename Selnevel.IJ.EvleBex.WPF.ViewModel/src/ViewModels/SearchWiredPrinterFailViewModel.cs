using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// ViewModel for the page to show when a wired printer is not found.
    /// </summary>
    public class SearchWiredPrinterFailViewModel : InductionToTRLViewModelBase
    {
        /// <summary>
        /// constructor of <see cref="SearchWiredPrinterFailViewModel"/>
        /// </summary>
        /// <param name="objectArgs">object array.</param>
        public SearchWiredPrinterFailViewModel(object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
