using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// 接続確認 UseCase
    /// </summary>
    public interface IMSetupConnectionUseCase
    {
        /// <summary>
        /// ターゲットプリンター
        /// </summary>
        IMSetupPrinter TargetPrinter { get; set; }

        /// <summary>
        /// モバイルホットスポット設定前AP
        /// </summary>
        IMSetupAccessPoint ApConnectedBeforeCls { get; set; }

        /// <summary>
        /// モバイルホットスポット設定用選択AP
        /// </summary>
        IMSetupAccessPoint ApSelectedForCls { get; set; }

        /// <summary>
        /// 全検出プリンター
        /// </summary>
        ObservableCollection<IMSetupPrinter> DetectedAllPrinters { get; }

        /// <summary>
        /// 非対応プリンタ
        /// </summary>
        IReadOnlyList<IMSetupPrinter> IgnorePrinters { get; }

        /// <summary>
        /// プリンターから取得したAP
        /// </summary>
        List<IMSetupAccessPoint> ApsDetectedByPrinter { get; }

        /// <summary>
        /// IP検索情報
        /// </summary>
        IMSetupIPSearchInfo IPSearchInfo { get; }

        /// <summary>
        /// 無線LAN接続台数
        /// </summary>
        int CountConnectedWifiNic { get; }

        /// <summary>
        /// 最新の無線LANの状態
        /// </summary>
        WifiNicState LatestWifiNicState { get; }

        /// <summary>
        /// 最新の有線LANの状態
        /// </summary>
        WiredNicState LatestWiredNicState { get; }

        /// <summary>
        /// プリンターによる対象AP検出結果
        /// </summary>
        bool HasDetectedTargetApByPrinter { get; }

        /// <summary>
        /// 接続周波数確認結果
        /// </summary>
        bool IsMismatchFrequency { get; }

        /// <summary>
        /// CLSプリンター再起動要否
        /// </summary>
        bool IsNeedRebootClsPrinter { get; }

        /// <summary>
        /// TargetPrinterを新規で作ったかどうか
        /// </summary>
        bool IsInitSetupStateViaCLSConnection { get; }

        /// <summary>
        /// ネットワーク状態を確認する
        /// </summary>
        void CheckNicState();

        /// <summary>
        /// プリンター/APの全検索
        /// </summary>
        ViewProcessResult SearchAllPrintersAndAps(CancellationTokenSource cancelToken);

        /// <summary>
        /// USBプリンタ検索
        /// </summary>
        ViewProcessResult SearchUsbPrinters();

        /// <summary>
        /// 無線LANプリンター検索
        /// </summary>
        ViewProcessResult SearchWifiLanPrinters(CancellationTokenSource cancelToken);

        /// <summary>
        /// 有線LANプリンター検索
        /// </summary>
        ViewProcessResult SearchWiredLanPrinters(CancellationTokenSource cancelToken);

        /// <summary>
        /// CLSプリンター/AP検索
        /// </summary>
        ViewProcessResult SearchClsPrintersAndAps(CancellationTokenSource cancelToken);

        /// <summary>
        /// 該当プリンター(無線LAN)検索
        /// </summary>
        ViewProcessResult SearchTargetWifiLanPrinter();

        /// <summary>
        /// 該当プリンター(有線LAN)検索
        /// </summary>
        ViewProcessResult SearchTargetWiredLanPrinter();

        /// <summary>
        /// 該当プリンター(無線LAN)CLSインフラ接続先AP検索後検索
        /// </summary>
        ViewProcessResult SearchTargetWifiLanPrinterAfterCLS();
        
        /// <summary>
        /// PCのSSIDを変更する
        /// </summary>
        ViewProcessResult ChangePCSsidToSelectedTemporaryInCls();

        /// <summary>
        /// 無線LAN再接続
        /// </summary>
        ViewProcessResult ReConnectWithWifiProfileInCls();

        /// <summary>
        /// PCのSSIDを戻す
        /// </summary>
        ViewProcessResult ReturnPCSsidToOriginalInCls();

        /// <summary>
        /// 該当プリンター(CLS)検索とインターネット接続チェック
        /// </summary>
        ViewProcessResult SearchTargetCLSPrinterAndCheckInternet();

        /// <summary>
        /// ネットワークプリンタ接続確認
        /// </summary>
        ViewProcessResult CheckTargetNetworkPrinterConnection();

        /// <summary>
        /// 該当プリンター(USB)検索
        /// </summary>
        ViewProcessResult SearchTargetUsbPrinter();

        /// <summary>
        /// 該当プリンター(IP検索)
        /// </summary>
        ViewProcessResult SearchTargetPrinterByIpAddress(IMSetupIPSearchInfo iPSearchInfo);

        /// <summary>
        /// ターゲットプリンター接続とAP検索
        /// </summary>
        ViewProcessResult ConnectAndApSearchByPrinter();

        /// <summary>
        /// CLSの切断とCLSの元接続先へ再接続
        /// </summary>
        ViewProcessResult DisconnectClsAndReconnectAp();

        /// <summary>
        /// プリンタへの接続先の送信
        /// </summary>
        /// <returns></returns>
        ViewProcessResult SendApInfoToPrinter();

        /// <summary>
        /// PC接続先SSID検索
        /// </summary>
        /// <returns></returns>
        ViewProcessResult SearchSelectedSsid(IMSetupAccessPoint evlebexAp);

        /// <summary>
        /// PC接続AP接続(APのパスワード確認指定あり)
        /// </summary>
        /// <returns></returns>
        ViewProcessResult ConnectApForPasswordCheck(IMSetupAccessPoint evlebexAp, string apPassword);

        /// <summary>
        /// PC接続AP接続(APのパスワード確認指定なし、内部でパスワード総当りチェック実施)
        /// </summary>
        /// <returns></returns>
        ViewProcessResult ConnectApForAutoPasswordCheck(IMSetupAccessPoint evlebexAp, out string apPassword);

        /// <summary>
        /// PC→モバイルホットスポットに接続
        /// </summary>
        bool ConnectApToCLSPrinter();

        /// <summary>
        /// パスワード形式比較
        /// </summary>
        bool CheckPasswordFormat(IMSetupAccessPoint evlebexAp, string apPassword);

        /// <summary>
        /// CLS判定処理
        /// </summary>
        /// <returns></returns>
        bool ClsConnectionCheck();

        /// <summary>
        /// Webブラウザを開き、指定のURLに遷移させる
        /// </summary>
        void OpenWebViaBrowser(WebManualType webManualType, bool isNeedDeviceID = true);

        /// <summary>
        /// GPS/WiFiスキャン対象かどうかを判定、対象であればプリンターマネージャに格納する
        /// </summary>
        void SetIgnorePrinters(IMSetupPrinter printer);

        /// <summary>
        /// CLS失敗判定理由
        /// </summary>
        IUsageInfo ClsFailResult { get; }

        /// <summary>
        /// CLS失敗をターゲットプリンタにセットする
        /// </summary>
        void SetClsSuccessOrFailureToTarget(bool isClsSuccess);

        /// <summary>
        /// インタフェース対応情報が格納されて「いない」場合にターゲットプリンターに格納
        /// </summary>
        /// <returns></returns>
        ViewProcessResult SetIFSupportInfoOfTargetPrinter();

        /// <summary>
        /// TargetPrinterにWiFiのIF対応情報をセットする
        /// </summary>
        void SetWifiIFSupportInfoOfTargetPrinter();

        /// <summary>
        /// 無線LAN対応確認結果を保持して、CLSスキップ時に渡す
        /// </summary>
        ConnectAllIF SelectedIF { get; set; }

        /// <summary>
        /// CLS対象プリンター特定（対応可否判定なし）
        /// </summary>
        /// <param name="cancelToken"></param> 
        /// <returns></returns>
        IMSetupPrinter DetectSpecificClsPrinter(CancellationTokenSource cancelToken);

        /// <summary>
        /// CLS対象プリンター特定（対応可否判定あり）
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        IMSetupPrinter DetectSpecificClsPrinterWithUnsupport(CancellationTokenSource cancelToken);

        /// <summary>
        /// USB用プリンターかの判定後にSetup側プリンター設定する
        /// </summary>
        bool SetTargetPrinterAsUsb();

        /// <summary>
        /// 誘導結果取得（無線LAN対応確認前）
        /// </summary>
        /// <returns></returns>
        AppCLSInductionResult IsInductionToCLSBeforeSelectIF();

        /// <summary>
        /// 誘導結果取得（無線LAN対応確認後）
        /// </summary>
        AppCLSInductionResult IsInductionToCLSAfterSelectIF();

        /// <summary>
        /// 位置情報サービスの設定画面を開く
        /// </summary>
        void OpenLocationService();

        /// <summary>
        /// 位置情報サービスが許可されているかの確認
        /// </summary>
        /// <returns></returns>
        bool IsDeniedLocationService();

        /// <summary>
        /// 管理者権限で起動しているかの確認
        /// </summary>
        /// <returns></returns>
        bool IsAdminAccount();

        /// <summary>
        /// 開始ステップ3用にUSBプリンター情報を保存する
        /// </summary>
        void SaveStorageUsbPrinterForStep3();

        /// <summary>
        /// 開始ステップ3用にIP検索プリンター情報を保存する
        /// </summary>
        void SaveStorageIPSearchPrinterForStep3();

        /// <summary>
        /// 印刷中のEPプリンターデバイスID取得
        /// </summary>
        IUsageInfo IsDetectEPPrinter { get; }

        /// <summary>
        /// 選択IFの文字列提供
        /// </summary>
        IUsageInfo SelectedIFStr { get; }

        /// <summary>
        /// 対象プリンターのデバイスID
        /// </summary>
        IUsageInfo TargetDeviceID { get; }
    }
}
