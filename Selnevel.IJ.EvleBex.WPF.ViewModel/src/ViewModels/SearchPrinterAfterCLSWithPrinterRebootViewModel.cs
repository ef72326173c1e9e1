using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The View Model class for searching the printer after CLS when the printer reboots
    /// </summary>
    public class SearchPrinterAfterCLSWithPrinterRebootViewModel : SearchPrinterAfterCLSViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the SearchPrinterAfterCLSWithPrinterRebootViewModel class.
        /// </summary>
        /// <param name="objectArgs">Default parameter</param>
        public SearchPrinterAfterCLSWithPrinterRebootViewModel(object[] objectArgs)
            : base(objectArgs, ViewModelSettings.TimeoutForPrinterSearchAfterCLSWithRebootPrinter)
        {
        }
    }
}
