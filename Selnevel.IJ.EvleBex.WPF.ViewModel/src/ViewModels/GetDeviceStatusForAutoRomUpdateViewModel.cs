/*
 * Gathers auto ROM update facts at startup and returns them as a three-item array. The items say
 * whether the model supports auto ROM update, whether the setting needs to be made, and whether
 * the head alignment guide should show. Navigation then continues automatically.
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
    /// GetDeviceStatusForAutoRomUpdateViewModel
    /// </summary>
    public class GetDeviceStatusForAutoRomUpdateViewModel : EvleBexViewModelBase
    {
        /// <summary>
        /// MsInitialSetupUseCase
        /// </summary>
        private readonly IMSetupInitialSetupUseCase evleBexInitialSetupUseCase;

        /// <inheritdoc/>
        /// <param name="objectArgs">argument.</param>
        public GetDeviceStatusForAutoRomUpdateViewModel(params object[] objectArgs) : base(objectArgs, Selnevel.IJ.Common.ViewModel.Properties.SkipBackState.AlwaysNormalMode)
        {
            // Cannot Back to Screen Firstly
            evleBexInitialSetupUseCase =
                this.ExtractAppUseCase<IMSetupInitialSetupUseCase>();

            StartupProcess = () =>
            {
                // Check if model can support Auto Rom Update
                // In some case, Model support this feature but cannot get status.
                var isSupportAutoRomUpdate = evleBexInitialSetupUseCase.IsSupportAutoRomUpdate();
                // Defaults to false so an unsupported model never calls
                // IsNeedSettingAutoRomUpdate; for example, an unsupported model yields { false,
                // false, guide }.
                var isNeedAutoRomUpdate = false;
                // The guide check runs on every path, whatever the support result.
                var isHeadAliment = evleBexInitialSetupUseCase.IsShowHeadAlignmentGuide();
                if (isSupportAutoRomUpdate)
                {
                    isNeedAutoRomUpdate = evleBexInitialSetupUseCase.IsNeedSettingAutoRomUpdate();
                }

                // The order is fixed at support, need, guide; reordering would change what each
                // index means.
                return new object[] { isSupportAutoRomUpdate, isNeedAutoRomUpdate, isHeadAliment };
            };
        }

        /// <inheritdoc/>
        public async override Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            AutoNavigateCommand.Execute();
        }
    }
}
