using System;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// Cls Disconnect VM
    /// </summary>
    public class CLSDisconnectViewModel : EvleBexViewModelBase
    {
        private readonly IMSetupConnectionUseCase msUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="CLSDisconnectViewModel" /> class.
        /// </summary>
        /// <param name="objectArgs">precondition info</param>
        public CLSDisconnectViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Skip)
        {
            this.msUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            // Restores the PC's previous wireless connection once the CLS step has finished.
            this.StartupProcess = () => this.msUseCase.DisconnectClsAndReconnectAp();
        }

        #region VM lifecycle
        /// <summary>
        /// NavigatedToCall navigated to
        /// </summary>
        /// <returns>Task
        /// </returns>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            // This screen has no user interaction and moves on as soon as startup completes.
            this.AutoNavigateCommand.Execute();
        }
        #endregion
    }
}
