/*
 * During screen startup, runs EIR in silent mode through the add-on use case when the use case
 * says it is needed. It then sends an analytics event and returns the result. After navigation the
 * screen moves on automatically.
 */
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// EIR実行画面
    /// </summary>
    public class ExecuteEISRViewModel : EvleBexViewModelBase
    {
        private readonly IMSetupAddonPreparationUseCase msUseCase;

        public ExecuteEISRViewModel(object[] objectArgs) : base(objectArgs)
        {
            this.msUseCase = this.ExtractAppUseCase<IMSetupAddonPreparationUseCase>();

            this.StartupProcess = () =>
            {
                // NoProblem is returned when the use case reports that EIR need not run.
                var pocessResult = ViewProcessResult.NoProblem;
                if (this.msUseCase.IsNeedEIRExecute())
                {
                    pocessResult = this.msUseCase.ExecuteEIR_SilentMode();
                }
                // The event is sent whether or not EIR ran, and whatever its result was.
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_eir_install);
                return pocessResult;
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
