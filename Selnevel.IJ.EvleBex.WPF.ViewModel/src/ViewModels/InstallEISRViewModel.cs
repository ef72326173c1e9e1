/*
 * Installs EIR through the add-on use case during screen startup and sends an analytics event
 * unless the install returned Error. The install result is passed through unchanged as the startup
 * result, and the screen advances automatically after navigation.
 */
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// EISRのインストール画面
    /// </summary>
    public class InstallEISRViewModel : EvleBexViewModelBase
    {
        private readonly IMSetupAddonPreparationUseCase msUseCase;

        public InstallEISRViewModel(object[] objectArgs) : base(objectArgs)
        {
            this.msUseCase = this.ExtractAppUseCase<IMSetupAddonPreparationUseCase>();

            this.StartupProcess = () =>
            {
                var viewProcess = this.msUseCase.InstallEIR();

                // Any result other than Error sends the event. An Error result skips the event but
                // is still returned.
                if (viewProcess != ViewProcessResult.Error)
                {
                    CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_eir_install);
                }
                return viewProcess;
            };
        }
        
        /// <summary>
        /// 画面遷移後に自動的に実行する処理
        /// </summary>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(continueOnCapturedContext: false);
            
            // 自動で 次へ
            this.AutoNavigateCommand.Execute();
        }
    }
}
