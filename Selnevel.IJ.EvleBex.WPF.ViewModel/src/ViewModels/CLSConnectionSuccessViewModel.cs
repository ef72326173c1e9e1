/*
 * Runs when the CLS connection has succeeded. On startup it sends a success analytics event, tells
 * the setup use case the CLS result was a success, and lets the flow continue. The startup
 * delegate is only stored in StartupProcess and is not run by the constructor.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// Cls Connection Success VM
    /// </summary>
    public class CLSConnectionSuccessViewModel : ConnectionSuccessViewModelBase
    {
        private readonly IMSetupConnectionUseCase msUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="CLSConnectionSuccessViewModel" /> class.
        /// </summary>
        /// <param name="objectArgs">precondition info</param>
        public CLSConnectionSuccessViewModel(object[] objectArgs) : base(objectArgs)
        {
            this.msUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () =>
            {
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_cls_success);
                // Passing true marks success; CLSFailViewModel makes the same call with false.
                this.msUseCase.SetClsSuccessOrFailureToTarget(true);
                // Always returns AcceptContinue, so this startup never reports failure.
                return ViewProcessResult.AcceptContinue;
            };
        }
    }
}
