/*
 * Abstract base for screens that move to the next screen on their own as soon as navigation
 * completes. It extracts the preparation use case for subclasses and fixes back-skip to normal
 * mode.
 */
using System;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// ViewModel for Esp Install Done
    /// </summary>
    public abstract class EspInstallViewModelBase : EvleBexViewModelBase
    {
        /// <summary>
        /// Gets MsUseCase
        /// </summary>
        protected IMSetupMyPreparationUseCase MsUseCase { get; }

        /// <inheritdoc/>
        /// <param name="objectArgs">Control Args.</param>
        public EspInstallViewModelBase(params object[] objectArgs) : base(objectArgs, Selnevel.IJ.Common.ViewModel.Properties.SkipBackState.AlwaysNormalMode)
        {
            // Extract UseCase for this ViewModel
            MsUseCase = this.ExtractAppUseCase<IMSetupMyPreparationUseCase>();
        }

        /// <inheritdoc/>
        public async override Task OnNavigatedAsync()
        {
            // Base navigation has to finish before the automatic move, and ConfigureAwait(false)
            // means the move may continue off the captured context.
            await base.OnNavigatedAsync().ConfigureAwait(false);
            AutoNavigateCommand.Execute();
        }
    }
}
