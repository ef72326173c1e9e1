/*
 * CLS web tutorial screen. The startup process returns the base class's detection of a specific
 * CLS printer, and a command opens the CLS tutorial manual in the browser.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// WebTUTO（CLS）を表示します
    /// </summary>
    public class WebTRLCLSViewModel : SearchCLSBackgroundViewModelBase
    {
        public WebTRLCLSViewModel(object[] objectArgs) : base(objectArgs)
        {
            // CLSプリンタの判定を行います
            this.StartupProcess = () =>
            {
                // The detection result is returned unchanged as the startup result.
                return this.DetectSpecificClsPrinter();
            };

            this.OpenWebManualCommand = RegisterCommand(() =>
            {
                // ユーザーマニュアルを開く
                MsUseCase.OpenWebViaBrowser(WebManualType.WEB_TUTOCls, true);
            }, nameof(this.OpenWebManualCommand), ViewCommandType.Type6);
        }

        /// <summary>
        /// Openコマンド
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }
    }
}
