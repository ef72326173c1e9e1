/*
 * Base screen for the CLS check step. It asks the connection use case for a CLS-capable printer,
 * keeps the result in DetectedClsPrinter, and on navigation shows a confirmation popup when one
 * was found. The commands then make that printer the target, add it to the ignored printers, or
 * cancel detection through OnStartupCancelToken, and each moves the wizard on with GoToNext. The
 * Target* display properties read from the use case's TargetPrinter when it is set, and otherwise
 * from DetectedClsPrinter.
 */
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using static Selnevel.IJ.Common.ViewModel.Properties.ViewProcessResult;
using static Selnevel.IJ.Common.ViewModel.Properties.SkipBackState;
using static Selnevel.IJ.EvleBex.WPF.ViewModel.Properties.PopupType;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common
{
    /// <summary>
    /// CLSを実行するか確認するベースViewModel。
    /// PC調査で、必要の場合実行する。
    /// </summary>
    public class SearchCLSBackgroundViewModelBase : EvleBexViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchCLSBackgroundViewModelBase"/> class.
        /// </summary>
        /// <param name="objectArgs">コンストラクター引数</param>
        public SearchCLSBackgroundViewModelBase(object[] objectArgs)
            : base(objectArgs, skipBackState: SkipBackState.BackToTop)
        {
            // The use case must be extracted first, because the popup type chosen next reads its
            // TargetPrinter once, at construction; a target assigned later does not change which
            // popup is shown.
            this.MsUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();

            // デバイス構成画面を通ったかどうかで表示するポップアップを切り替える
            var popupType = this.MsUseCase.TargetPrinter == null
                ? PopupType.ClSConfirmPrinterNameSetup
                : PopupType.ClSConfirmConnectMethodSetup;

            // 検知したクラスプリンタの確認ポップアップを表示する
            this.ShowCofirmPopupCommand = this.RegisterCommand(
                () =>
                {
                    // When a target printer already exists, it is updated from the detected
                    // printer's ClsPrinter before the popup opens; with no target, only the popup
                    // is shown.
                    this.MsUseCase.TargetPrinter?.Update(this.DetectedClsPrinter?.ClsPrinter);
                    this.ShowPopupDialog(popupType);
                },
                nameof(this.ShowCofirmPopupCommand),
                ViewCommandType.ShowPopupCommand);

            // 検知したクラスプリンタを対象にして次の画面へ進む
            this.SetTargetAndConnectCommand = this.RegisterCommand(
                () =>
                {
                    // Replaces the use case's target with the detected printer, which is null if
                    // nothing was detected.
                    this.MsUseCase.TargetPrinter = this.DetectedClsPrinter;
                    this.GoToNext();
                },
                nameof(this.SetTargetAndConnectCommand),
                ViewCommandType.GoToNextCommand);

            this.ConnectCommand = this.RegisterCommand(
                () =>
                {
                    this.GoToNext();
                },
                nameof(this.ConnectCommand),
                ViewCommandType.GoToNextCommand);

            // 検知したクラスプリンタを除外して次の画面へ進む
            this.ConnectOtherPrinterCommand = this.RegisterCommand(
                () =>
                {
                    // Instead of becoming the target, the detected printer is passed to
                    // SetIgnorePrinters before the wizard moves on.
                    this.MsUseCase.SetIgnorePrinters(this.DetectedClsPrinter);
                    this.GoToNext();
                },
                nameof(this.ConnectOtherPrinterCommand),
                ViewCommandType.GoToNextCommand);

            this.OtherConnectIFInPopupCommand = this.RegisterCommand(
                () =>
                {
                    this.GoToNext();
                },
                nameof(this.OtherConnectIFInPopupCommand),
                ViewCommandType.GoToNextCommand);

            // 検知処理を中止して次の画面へ進む
            this.AlternativeMethodCommand = this.RegisterCommand(
                () =>
                {
                    // Cancelling the startup token lets DetectSpecificClsPrinter leave its retry
                    // loop with SkipCurrentView at its next cancellation check.
                    this.OnStartupCancelToken?.Cancel();
                    this.GoToNext();
                },
                nameof(this.AlternativeMethodCommand),
                ViewCommandType.GoToNextCommand);

            this.OpenWebManualInPopupCommand = this.RegisterCommand(
                () =>
                {
                    this.MsUseCase.OpenWebViaBrowser(WebManualType.WEB_Interface, true);
                },
                nameof(this.OpenWebManualInPopupCommand),
                ViewCommandType.OpenBrowserCommand);

            // 戻る前に検知処理を中止する
            this.PreBackProcess = () =>
            {
                // Going back also cancels any running detection loop, and this pre-back step
                // reports SkipCurrentView.
                this.OnStartupCancelToken?.Cancel();
                return ViewProcessResult.SkipCurrentView;
            };
        }

        /// <summary>
        /// メッセージボックス主表示フラグ
        /// </summary>
        public bool IsMessageboxShow { get; set; }

        /// <summary>
        /// AP経由へ切替ボタン実行コマンド
        /// </summary>
        public CommandExecutor AlternativeMethodCommand { get; set; }

        /// <summary>
        /// 検知されたクラスプリンタのプリンタ名
        /// </summary>
        public string TargetClsPrinterName
        {
            get
            {
                // デバイス構成画面を通らずにクラスプリンタを完了された場合、DetectedClsPrinterから情報を取る。
                // デバイス構成画面を通った場合、MsUseCaseから検知されたクラスプリンタ情報を取る。
                if (MsUseCase.TargetPrinter != null)
                {
                    // Once a target exists, its DeviceID is returned even if it is null;
                    // DetectedClsPrinter is consulted only when there is no target.
                    return this.MsUseCase.TargetPrinter?.DeviceID;
                }

                return DetectedClsPrinter?.DeviceID;
            }
        }

        /// <summary>
        /// 検知されたクラスプリンタのシリアル番号
        /// </summary>
        public string TargetClsSerialNum
        {
            get
            {
                // デバイス構成画面を通らずにクラスプリンタを完了された場合、DetectedClsPrinterから情報を取る。
                // デバイス構成画面を通った場合、MsUseCaseから検知されたクラスプリンタ情報を取る。
                if (MsUseCase.TargetPrinter != null)
                {
                    return this.MsUseCase.TargetPrinter?.SerialNumberForView;
                }

                return DetectedClsPrinter?.SerialNumberForView;
            }
        }

        /// <summary>
        /// 検知されたクラスプリンタのSsid
        /// </summary>
        public string TargetSsidName
        {
            get
            {
                // An SSID is shown only when exactly one Wi-Fi adapter is connected. With zero or
                // several, or with no access point recorded before CLS, NoItemString is returned,
                // which is "-" unless the injected constants supply another value.
                if (MsUseCase.CountConnectedWifiNic == 1)
                {
                    return MsUseCase.ApConnectedBeforeCls?.Ssid ?? ViewModelConstants.NoItemString;
                }
                else
                {
                    return ViewModelConstants.NoItemString;
                }
            }
        }

        /// <summary>
        /// Gets cLSが動作検出されたプリンタ
        /// </summary>
        public IMSetupPrinter DetectedClsPrinter { get; protected set; }

        /// <summary>
        /// Gets or sets SetTragetAndConnect コマンド
        /// </summary>
        public CommandExecutor SetTargetAndConnectCommand { get; set; }

        /// <summary>
        /// Gets or sets Connect コマンド
        /// </summary>
        public CommandExecutor ConnectCommand { get; set; }

        /// <summary>
        /// Gets or sets ConnectOtherPrinter コマンド
        /// </summary>
        public CommandExecutor ConnectOtherPrinterCommand { get; set; }

        /// <summary>
        /// Gets or sets OtherConnectIFInPopup コマンド
        /// </summary>
        public CommandExecutor OtherConnectIFInPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets OpenWebManual コマンド
        /// </summary>
        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        /// <summary>
        /// Gets 中止ポップアップボタン実行コマンド
        /// </summary>
        public CommandExecutor ShowCofirmPopupCommand { get; protected set; }

        /// <summary>
        /// Gets a CLS1.0の実行アプリケーションロジック
        /// </summary>
        protected IMSetupConnectionUseCase MsUseCase { get; }

        /// <summary>
        /// Gets a クラスプリンタを検知できるフラグ
        /// </summary>
        private bool IsDetectedSupportClsPrinter => DetectedClsPrinter != null;

        /// <summary>
        /// オーバーライド
        /// </summary>
        /// <returns> Task</returns>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // 中止されていたら何もしない。
            if (this.IsStartupCancelledOrDisposed())
            {
                // After a cancelled or disposed startup, no popup is shown even if a printer was
                // detected.
                return;
            }

            // クラスプリンタを検知していたら、確認ポップアップを表示する。
            if (this.IsDetectedSupportClsPrinter)
            {
                // DetectedClsPrinter is filled by DetectSpecificClsPrinter; if it is still null
                // here, the screen stays without a popup.
                this.ShowCofirmPopupCommand.Execute();
            }
        }

        /// <summary>
        /// クラスプリンタをチェック
        /// </summary>
        /// <returns>ViewProcessResult</returns>
        protected ViewProcessResult DetectSpecificClsPrinter()
        {
            // Polls until a CLS printer is found and the use case reports
            // AppCLSInductionResult.Executable. Each pass overwrites DetectedClsPrinter, so a
            // printer found while induction is not executable is replaced on the next try.
            while (true)
            {
                // CLSをサポートするプリンターを検知する。
                this.DetectedClsPrinter = this.MsUseCase.DetectSpecificClsPrinter(this.OnStartupCancelToken);

                // CLSサポートプリンター検知した
                if (this.IsDetectedSupportClsPrinter
                    && this.MsUseCase.IsInductionToCLSAfterSelectIF() == AppCLSInductionResult.Executable)
                {
                    break;
                }

                if (this.IsStartupCancelledOrDisposed())
                {
                    // Cancellation is checked only between attempts, after a detection call
                    // returned without a usable result; the loop then exits and DetectedClsPrinter
                    // keeps that last result.
                    return ViewProcessResult.SkipCurrentView;
                }
                // One-second pause between attempts: if detection returns at once each time, the
                // use case is queried about once per second.
                Thread.Sleep(1000);
            }

            // The loop is left only through the break, which needs a non-null printer, or through
            // the SkipCurrentView return, so reaching this line yields SucceededInView.
            return this.DetectedClsPrinter != null ? ViewProcessResult.SucceededInView : ViewProcessResult.FailedInView;
        }
    }
}
