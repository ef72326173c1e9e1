/*
 * Lets the user pick how to connect the target printer: USB, Wi-Fi or wired LAN. The constructor
 * reads the printer's ordered list of supported interfaces and preselects the first one when
 * nothing is selected yet. It then registers the screen's commands. The Next command routes by
 * interface. USB moves on at once. The network choices check NIC state first and show a popup when
 * no NIC is connected. Wi-Fi on a CLS-capable printer may then branch into a confirmation popup,
 * or into an asynchronous move to the next screen. That move gathers the printer and PC state
 * through PreNextProcessForSelectNWIF.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;

    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

    /// <summary>
    /// SelectIFForUniqueProductsViewModel
    /// </summary>
    public class SelectIFForUniqueProductsViewModel : SelectIFViewModelBase
    {
        /// <summary>
        ///  サポートIFのリスト
        /// </summary>
        private List<SupportIF> supportIFListProperty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">各画面から渡される引数リスト</param>
        public SelectIFForUniqueProductsViewModel(object[] objectArgs) : base(objectArgs)
        {
            // supportIFからConnectIFへ変換
            this.SupportIFList = this.MsUseCase.TargetPrinter?.SupportIFPriorityList;
            // Preselection happens only when nothing is selected, so a selection that is already
            // set is left as it is.
            if (this.SelectedIF == ConnectIF.Empty)
            {
                // The null-conditional makes a null printer or a null list compare as false, so an
                // empty, missing or null list leaves SelectedIF as Empty.
                if (this.SupportIFList?.Count > 0)
                {
                    // Only the first entry is looked at; any value other than these three leaves
                    // SelectedIF unchanged.
                    switch (this.SupportIFList.First())
                    {
                        case SupportIF.Wireless:
                            this.SelectedIF = ConnectIF.Wifi;
                            break;
                        case SupportIF.Wired:
                            this.SelectedIF = ConnectIF.WiredLan;
                            break;
                        case SupportIF.Usb:
                            this.SelectedIF = ConnectIF.Usb;
                            break;
                    }
                }
            }

            // 次へボタンコマンド実行手順
            this.NextButtonCommand = this.RegisterCommand(() =>
            {
                // USB skips the NIC check and the CLS branch entirely, and records
                // ConnectAllIF.Usb on the use case before moving on.
                if (this.SelectedIF == ConnectIF.Usb)
                {
                    // 選択IFをセットして次へ進む
                    this.MsUseCase.SelectedIF = ConnectAllIF.Usb;
                    this.InnerGotoNextCommand.Execute();
                    return;
                }

                // Each path below that stops to show a popup calls StopPreparingNavigate first, to
                // undo this preparation.
                this.PrepareForNavigate();
                this.MsUseCase.CheckNicState();

                // The popup appears only when both NICs are not connected. For example, with Wi-Fi
                // selected, a disconnected Wi-Fi NIC and a connected wired NIC, the code carries
                // on.
                if (this.MsUseCase.LatestWifiNicState != WifiNicState.Connected &&
                    this.MsUseCase.LatestWiredNicState != WiredNicState.Connected)
                {
                    this.StopPreparingNavigate();
                    this.ShowPopupCommand.Execute();
                    return;
                }

                // The use case's SelectedIF is set before the CLS checks, so every later step sees
                // WifiInfra.
                if (this.SelectedIF == ConnectIF.Wifi)
                {
                    this.MsUseCase.SelectedIF = ConnectAllIF.WifiInfra;
                    // Comparing with true treats a null printer as not a CLS printer, so the flow
                    // falls through to the plain Wi-Fi command.
                    if (this.MsUseCase.TargetPrinter?.IsDetectedAsClsPrinter == true)
                    {
                        // まずCLS誘導が可否かを判定して、不可でない場合はAPモード接続中でないからCLS誘導ダイアログを表示
                        if (this.MsUseCase.TargetPrinter.IsClsSuccess != false
                            && this.MsUseCase.IsInductionToCLSAfterSelectIF() == AppCLSInductionResult.Executable)
                        {
                            // A connected Wi-Fi NIC leads to the confirmation popup. Otherwise
                            // only the wired NIC is connected, given the check above, and the
                            // asynchronous router-check route runs instead.
                            if (this.MsUseCase.LatestWifiNicState == WifiNicState.Connected)
                            {
                                this.StopPreparingNavigate();
                                this.ShowCofirmPopupCommand.Execute();
                            }
                            else
                            {
                                this.InnerGotoCheckRouterCommand.Execute();
                            }

                            return;
                        }
                    }

                    // Reached when the printer is not a CLS printer or CLS induction is not
                    // possible.
                    this.SelectWifiIfInnerCommand.Execute();
                }
                else if (this.SelectedIF == ConnectIF.WiredLan)
                {
                    this.MsUseCase.SelectedIF = ConnectAllIF.Wired;
                    this.SelectWiredIfInnerCommand.Execute();
                }
            }, nameof(this.NextButtonCommand), ViewCommandType.Next);

            // 接続するボタンコマンド実行手順
            this.ConnectCommand = this.RegisterCommand(() =>
            {
                // Moves on with GoToNext's default arguments and no pre-process.
                this.GoToNext();
            }, nameof(this.ConnectCommand), ViewCommandType.Next);

            // ポップアップ画面の「他の接続方法」ボタンコマンド実行手順
            this.OtherConnectIFInPopupCommand = this.RegisterCommand(() =>
            {
                // The analytics event is sent before the popup closes, which leaves the user on
                // this screen to choose another interface.
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_popupview);
                this.HidePopupDialog();
            }, nameof(this.OtherConnectIFInPopupCommand), ViewCommandType.Popup);

            // ポップアップ画面の「マニュアルで操作」ボタンコマンド実行手順
            this.OpenWebManualInPopupCommand = this.RegisterCommand(() =>
            {
                // ブラウザにてオンラインマニュアルを開く
                this.MsUseCase.OpenWebViaBrowser(WebManualType.WEB_Interface, isNeedDeviceID: true);
            }, nameof(this.OpenWebManualInPopupCommand), ViewCommandType.OpenWeb);

            // フラグにより処理を分岐させるコマンド
            this.ShowCofirmPopupCommand = this.RegisterInnerCommand(() =>
            {
                // 選択したプリンターの情報を非同期処理内での参照を避けて先にString型変数にコピーしておく
                var printer = this.MsUseCase.TargetPrinter;
                this.TargetClsPrinterName = printer?.DeviceID;
                this.TargetClsSerialNum = printer?.SerialNumberForView;

                // ポップアップ表示前に、SSIDの一覧を取得しておき、接続していたのが１つの場合、そのSSIDを表示する
                if (this.MsUseCase.CountConnectedWifiNic == 1)
                {
                    // Exactly one connected Wi-Fi NIC shows the SSID of the access point connected
                    // before CLS. A null access point or SSID falls back to NoItemString.
                    this.TargetSsidName = this.MsUseCase.ApConnectedBeforeCls?.Ssid ?? ViewModelConstants.NoItemString;
                }
                else
                {
                    // Zero or several connected Wi-Fi NICs show the placeholder text, not an SSID.
                    this.TargetSsidName = ViewModelConstants.NoItemString;
                }

                // Shown after the name, serial number and SSID properties are filled, so the popup
                // reads the values set above.
                this.ShowPopupDialog(PopupType.ClSConfirmConnectContinueSetup);
            }, nameof(this.ShowCofirmPopupCommand), ViewCommandType.ShowDialog);

            // フラグにより処理を分岐させるコマンド(CLS誘導可否判定を行う)
            this.InnerGotoCheckRouterCommand = this.RegisterInnerCommand(() =>
            {
                // 「次へ」 遷移処理の非同期版を実施
                this.GoToNext(PreNextProcessForSelectNWIF, null, this.OnPreNextCancelToken);
            }, nameof(this.InnerGotoCheckRouterCommand), ViewCommandType.Next);
        }

        /// <inheritdoc/>
        public override object PreNextProcessForSelectNWIF()
        {
            // Passed as the pre-process to GoToNext by InnerGotoCheckRouterCommand. The printer is
            // read once and all eight values come from that same instance.
            var printer = this.MsUseCase.TargetPrinter;
            // The values are positional, so adding, removing or reordering entries changes what
            // each index holds for whatever reads this array.
            return new object[]
            {
                printer.IsWifiInfraConnected,
                printer.IsDirectAvailable,
                printer.IsWiredLanConnected,
                this.MsUseCase.IsInductionToCLSAfterSelectIF(),
                this.MsUseCase.IsDeniedLocationService(),
                this.MsUseCase.IsAdminAccount(),
                printer.IsDirectPriority,
                this.MsUseCase.LatestWifiNicState,
            };
        }

        /// <summary>
        /// サポートIFのリスト
        /// </summary>
        public List<SupportIF> SupportIFList
        {
            get => this.supportIFListProperty;
            // Assignments go through SetProperty and do not write the field directly.
            set => this.SetProperty(ref this.supportIFListProperty, value);
        }

        /// <summary>
        /// ポップアップを含め選択したプリンター名を格納
        /// </summary>
        public string TargetClsPrinterName { get; private set; }

        /// <summary>
        /// ポップアップを含め選択したプリンターのシリアル番号を格納
        /// </summary>
        public string TargetClsSerialNum { get; private set; }

        /// <summary>
        /// その時点で選択しているAPのSSID格納用
        /// </summary>
        public string TargetSsidName { get; private set; }

        /// <summary>
        /// ポップアップ画面の「マニュアルで操作」ボタンコマンドのプロパティ
        /// </summary>
        public CommandExecutor OpenWebManualInPopupCommand { get; set; }

        /// <summary>
        ///  接続するボタンコマンドプロパティ
        /// </summary>
        public CommandExecutor ConnectCommand { get; set; }

        /// <summary>
        /// ポップアップ画面の他の接続方法を試すボタンコマンドのプロパティ
        /// </summary>
        public CommandExecutor OtherConnectIFInPopupCommand { get; set; }

        /// <summary>
        /// フラグにより処理を分岐させるコマンドのプロパティ
        /// </summary>
        public CommandExecutor InnerGotoCheckRouterCommand { get; set; }

        /// <summary>
        /// フラグにより処理を分岐させるコマンドのプロパティ
        /// </summary>
        public CommandExecutor ShowCofirmPopupCommand { get; protected set; }
    }
}
