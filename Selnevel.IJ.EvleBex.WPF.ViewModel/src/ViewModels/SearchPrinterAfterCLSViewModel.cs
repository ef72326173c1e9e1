namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

    /// <summary>
    /// Common view model for search printer for new printer after cls process.
    /// </summary>
    public class SearchPrinterAfterCLSViewModel : SearchPrinterAfterCLSViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchPrinterAfterCLSViewModel" /> class.
        /// </summary>
        /// <param name="objectArgs">the object delivered.</param>
        public SearchPrinterAfterCLSViewModel(object[] objectArgs) : base(objectArgs, ViewModelSettings.TimeoutForPrinterSearchAfterCLS)
        {
        }
    }
}
