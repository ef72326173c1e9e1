/*
 * Runs a printer connection check through the driver setup use case as the page's startup work,
 * and returns its result unchanged to the base class. Once the base navigation step has finished,
 * it always hands control to auto-navigation, so which page follows is decided outside this class.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using System.Threading.Tasks;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// viewmodel class for SearchPrinterAfterDriverInstall page.
    /// </summary>
    public sealed class SearchPrinterAfterDriverInstallViewModel : EvleBexViewModelBase
    {
        /// <summary>
        /// Resolved once in the constructor and then used only by the startup delegate.
        /// </summary>
        private readonly IMSetupDriverSetupUseCase drvUsecase;

        /// <summary>
        /// constructor of <see cref="SearchPrinterAfterDriverInstallViewModel"/>
        /// </summary>
        /// <param name="objectArgs">object array</param>
        public SearchPrinterAfterDriverInstallViewModel(object[] objectArgs) : base(objectArgs, skipBackState: SkipBackState.ShowCurrentExecutableState)
        {
            drvUsecase = ExtractAppUseCase<IMSetupDriverSetupUseCase>();

            StartupProcess = () =>
            {
                return drvUsecase.CheckPrinterConnection();
            };
        }

        /// <inheritdoc />
        public override async Task OnNavigatedAsync()
        {
            // The base step runs first, so anything it prepares is in place before auto-navigation
            // starts.
            await base.OnNavigatedAsync().ConfigureAwait(false);
            AutoNavigateCommand.Execute();
        }
    }
}
