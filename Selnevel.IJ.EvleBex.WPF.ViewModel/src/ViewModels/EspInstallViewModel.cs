/*
 * Runs the ESP install inside the screen's startup process and then advances on its own once
 * navigation has finished. The use case is taken from the arguments in the constructor before
 * StartupProcess is assigned, so the closure can use it.
 */
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// ESPのインストール画面
    /// </summary>
    public class EspInstallViewModel : EvleBexViewModelBase
    {
        public EspInstallViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.CanBeDisabled)
        {
            // MsUseCase is a getter-only property, so this constructor is the only place it can be
            // set.
            MsUseCase = this.ExtractAppUseCase<IMSetupMyPreparationUseCase>();

            // The startup result is always Ok, whatever InstallESP does.
            this.StartupProcess = () =>
            {
                this.MsUseCase.InstallESP();

                return ViewProcessResult.Ok;
            };
        }
        
        /// <summary>
        /// Get EvleBex Module
        /// </summary>
        protected IMSetupMyPreparationUseCase MsUseCase { get; }

        /// <summary>
        /// 画面遷移後に自動的に実行する処理
        /// </summary>
        public override async Task OnNavigatedAsync()
        {
            // The base navigation handling is awaited first, and only then is the automatic next
            // step issued.
            await base.OnNavigatedAsync().ConfigureAwait(continueOnCapturedContext: false);
            
            // 自動で 次へ
            this.AutoNavigateCommand.Execute();
        }
    }
}
