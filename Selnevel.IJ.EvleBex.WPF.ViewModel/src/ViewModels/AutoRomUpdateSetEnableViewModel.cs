/*
 * Turns automatic ROM update on as this screen's startup work and reports whether the head
 * alignment guide should appear. After navigation it advances on its own with no user action.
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
    ///  ViewModel for AutoRomUpdateSetEnable
    /// </summary>
    public class AutoRomUpdateSetEnableViewModel : EvleBexViewModelBase
    {
        /// <inheritdoc/>
        /// <param name="objectArgs">Control Args.</param>
        public AutoRomUpdateSetEnableViewModel(params object[] objectArgs) : base(objectArgs, Selnevel.IJ.Common.ViewModel.Properties.SkipBackState.AlwaysNormalMode)
        {
            // Extract UseCase for this ViewModel
            MsInitialSetupUseCase = ExtractAppUseCase<IMSetupInitialSetupUseCase>();

            StartupProcess = () =>
            {
                // Passing true is the only difference from the disable screen; both then ask the
                // same guide question.
                MsInitialSetupUseCase.SetAutoRomUpdate(true);

                // The returned value is the guide check, not any outcome of the write above.
                return MsInitialSetupUseCase.IsShowHeadAlignmentGuide();
            };
        }

        /// <summary>
        /// Gets MsInitialSetupUseCase.
        /// </summary>
        protected IMSetupInitialSetupUseCase MsInitialSetupUseCase { get; }

        /// <inheritdoc/>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            this.AutoNavigateCommand.Execute();
        }
    }
}
