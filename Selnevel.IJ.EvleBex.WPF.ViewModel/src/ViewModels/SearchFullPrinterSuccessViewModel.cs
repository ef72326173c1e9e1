/*
 * Handles the screen shown after printers are found. The next button stores the chosen printer as
 * the target, resets ignored printers and sends an analytics event. It then opens a confirmation
 * popup when the printer was detected as a CLS printer and CLS induction is executable; otherwise
 * it runs the inner next command. From the popup the user can choose Wi-Fi infrastructure and go
 * on, go on with another interface, or open the interface guide. Read-only properties give the
 * popup the target printer's device ID, its serial number text and the access point SSID used
 * before CLS.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// AP検出成功/失敗画面
    /// </summary>
    public class SearchFullPrinterSuccessViewModel : SearchPrinterSuccessViewModelBase
    {
        public SearchFullPrinterSuccessViewModel(object[] objectArgs) : base(objectArgs)
        {
            this.NextButtonCommand = RegisterCommand(() =>
            {
                // The target is set first, so the TargetCls* properties shown in the popup
                // describe the printer just selected.
                this.MsUseCase.TargetPrinter = this.SelectedPrinter;
                // 印刷しない人向け対応：印刷しない人遷移へ向けた初期化
                this.IgnorePrinters(false);

                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_printer_search_result);

                // CLSプリンタとして検出され、CLS誘導が実行可能な場合は確認ポップアップを表示する
                if (this.SelectedPrinter.IsDetectedAsClsPrinter && AppCLSInductionResult.Executable == this.MsUseCase.IsInductionToCLSBeforeSelectIF())
                {
                    this.ShowCofirmPopupCommand.Execute();
                }
                else
                {
                    this.InnerGotoNextCommand.Execute();
                }
            }, nameof(this.NextButtonCommand), ViewCommandType.Type11);
            
            // This is assigned after NextButtonCommand is registered, but it is read only when
            // that command runs, so it is already set by then.
            this.ShowCofirmPopupCommand = RegisterInnerCommand(() =>
            {
                ShowPopupDialog(PopupType.ClSConfirmConnectMethodSetup);
            }, nameof(this.ShowCofirmPopupCommand), ViewCommandType.Type4);

            this.ConnectCommand = RegisterCommand(() =>
            {
                // 無線LAN(インフラ)接続を選択して次へ
                this.MsUseCase.SelectedIF = ConnectAllIF.WifiInfra;
                // SelectedIF is in place before navigation starts.
                this.GoToNext();
            }, nameof(this.ConnectCommand), ViewCommandType.Type2);

            this.OtherConnectIFInPopupCommand = RegisterCommand(() =>
            {
                // Goes on without changing SelectedIF.
                this.GoToNext();
            }, nameof(this.OtherConnectIFInPopupCommand), ViewCommandType.Type2);

            this.OpenWebManualInPopupCommand = RegisterCommand(() =>
            {
                this.MsUseCase.OpenWebViaBrowser(WebManualType.WEB_Interface, true);
            }, nameof(this.OpenWebManualInPopupCommand), ViewCommandType.Type6);
        }

        /// <summary>
        /// Gets or sets the ConnectCommand
        /// </summary>
        public CommandExecutor ConnectCommand { get; set; }

        /// <summary>
        /// Gets or sets the OtherConnectIFInPopupCommand
        /// </summary>
        public CommandExecutor OtherConnectIFInPopupCommand { get; set; }

        /// <summary>
        /// 検出したCLSプリンタのデバイスID
        /// </summary>
        public string TargetClsPrinterName
        {
            get
            {
                // Null when no target printer is set.
                return this.MsUseCase.TargetPrinter?.DeviceID;
            }
        }

        /// <summary>
        /// 検出したCLSプリンタのシリアル番号表示用文字列
        /// </summary>
        public string TargetClsSerialNum
        {
            get
            {
                return this.MsUseCase.TargetPrinter?.SerialNumberForView;
            }
        }

        /// <summary>
        /// CLS接続前に接続していたAPのSSID
        /// </summary>
        public string TargetSsidName
        {
            // With exactly one connected Wi-Fi adapter, this shows the SSID of the access point
            // used before CLS, or NoItemString when that access point or its SSID is null. With
            // zero adapters, or with two or more, it always returns NoItemString.
            get
            {
                // NICが一つの場合はAPが一つのみとなるので文字列生成
                return (this.MsUseCase.CountConnectedWifiNic == 1) ? this.MsUseCase.ApConnectedBeforeCls?.Ssid ??
                    ViewModelConstants.NoItemString : ViewModelConstants.NoItemString;
            }
        }

        /// <summary>
        /// Gets or sets the OpenWebManualInPopupCommand
        /// </summary>
        public CommandExecutor OpenWebManualInPopupCommand { get; set; }
        /// <summary>
        /// The protected setter lets derived classes replace this command. Here it is the inner
        /// command that opens the CLS connection-method popup.
        /// </summary>
        public CommandExecutor ShowCofirmPopupCommand { get; protected set; }
    }
}
