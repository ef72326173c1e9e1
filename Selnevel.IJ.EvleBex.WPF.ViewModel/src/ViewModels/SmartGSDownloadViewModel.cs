/*
 * Runs the SmartGS content download as this screen's startup process, bounded by the IVEC timeout.
 * It sends an analytics event at each stage. A failed download does not stop startup. It only sets
 * a flag. After navigation completes, OnNavigatedAsync reads that flag and either shows an error
 * popup or moves on automatically. The popup's OK command opens a web page and closes the window.
 * The base is created with SkipBackState.Enable.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    using System.Threading.Tasks;

    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;

    using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

    /// <summary>
    /// SmartGSダウンロード画面用ViewModel
    /// </summary>
    public class SmartGSDownloadViewModel : EvleBexViewModelBase
    {
        /// <summary>
        /// Used both by the startup process and by the web-site command. It is assigned once in the
        /// constructor.
        /// </summary>
        private readonly IMSetupInitialSetupUseCase evleBexInitialSetupUseCase;

        /// <summary>
        /// ダウンロードに失敗したか
        /// </summary>
        private bool isDownloadFail;

        /// <summary>
        /// SmartGSダウンロード画面用ViewModel
        /// </summary>
        /// <param name="objectArgs">objectArgs</param>
        public SmartGSDownloadViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Enable)
        {
            // This must be assigned before StartupProcess runs, because the lambda dereferences
            // it.
            this.evleBexInitialSetupUseCase = this.ExtractAppUseCase<IMSetupInitialSetupUseCase>();
            this.StartupProcess = () =>
            {
                // タイムアウト時間を、timeoutForIVECに指定された時間を参照して設定する
                this.OnStartupCancelToken.CancelAfter(ViewModelSettings.TimeoutForIVEC);

                // The check event is sent every time startup runs, before deciding whether SmartGS
                // applies.
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_sgs_check);
                if (this.evleBexInitialSetupUseCase.IsDoSmartGS())
                {
                    CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_sgs_execute);

                    // A non-Success download result still returns Success below. The failure is
                    // recorded in isDownloadFail and reported later by OnNavigatedAsync, not by
                    // stopping startup.
                    if (this.evleBexInitialSetupUseCase.ExecuteSmartGSDLProcess() != ViewProcessResult.Success)
                    {
                        this.isDownloadFail = true;
                        CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_sgs_error_contents_download);
                    }
                    else
                    {
                        CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_sgs_start);
                    }

                    return ViewProcessResult.Success;
                }

                // Stop is returned when SmartGS does not apply. In that case no download runs and
                // isDownloadFail stays false.
                return ViewProcessResult.Stop;
            };

            // ポップアップを表示する
            this.ShowErrorPopupCommand = this.RegisterCommand(() =>
            {
                // Executed from OnNavigatedAsync when the download failed.
                this.ShowPopupDialog(PopupType.DeviceStatusError);
            }, nameof(this.ShowErrorPopupCommand), ViewCommandType.ShowDialog);

            // OKボタン押下時の挙動
            this.ConfirmOnWebSiteCommand = this.RegisterCommand(() =>
            {
                // webサイトへ誘導(ブラウザにて開く)
                this.evleBexInitialSetupUseCase.OpenWebViaBrowser(WebManualType.WEB_SGSError, isNeedDeviceID: false);
                // The browser is opened with no device ID, then the window is closed, so this
                // command ends the screen.
                this.CloseWindow();
            }, nameof(this.ConfirmOnWebSiteCommand), ViewCommandType.Close);
        }

        /// <summary>
        /// Webサイトへ誘導
        /// </summary>
        public CommandExecutor ConfirmOnWebSiteCommand { get; set; }

        /// <summary>
        /// エラーポップアップを表示する
        /// </summary>
        public CommandExecutor ShowErrorPopupCommand { get; set; }

        /// <summary>
        /// OnNavigatedAsync
        /// </summary>
        /// <returns>task result</returns>
        public override async Task OnNavigatedAsync()
        {
            // The base navigation logic completes first, before the download result decides what
            // happens next.
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // The flag is false unless the startup download returned a non-Success result.
            if (this.isDownloadFail)
            {
                // ダウンロードに失敗した場合はこの挙動をさせる
                this.ShowErrorPopupCommand.Execute();
            }
            else
            {
                // The normal path moves on without user input.
                this.AutoNavigateCommand.Execute();
            }
        }
    }
}
