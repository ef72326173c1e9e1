using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// 初期設定実行 UseCase
    /// </summary>
    public interface IMSetupInitialSetupUseCase : INotifyPropertyChanged
    {
        /// <summary>
        /// SmartGS格納パス
        /// </summary>
        string SmartGSContentsDirectory { get; }

        /// <summary>
        /// SmartGSシーン情報
        /// </summary>
        ISmartGSScenesData ScenesDataInfo { get; set; }

        /// <summary>
        /// SmartGSの進行状態保管場所
        /// </summary>
        ObservableCollection<ISmartGSParamStatus> SmartGsStatusInfo { get; }

        /// <summary>
        /// インク数
        /// </summary>
        int InkColorCount { get; }

        /// <summary>
        /// SmartGSコンテンツのダウンロード
        /// </summary>
        ViewProcessResult ExecuteSmartGSDLProcess();

        /// <summary>
        /// サブスクリプションの状態を取得する
        /// </summary>
        SubScriptionState GetAndValidateSubScriptionStatus();

        /// <summary>
        /// GS始動
        /// </summary>
        ViewProcessResult StartSmartGS();

        /// <summary>
        /// プリンターのポーリング処理停止
        /// </summary>
        void StopPoling();

        /// <summary>
        /// プリンターへプロパティ送信
        /// </summary>
        void SendProperty(string printerStatusName, string currentSupportCode, string sendPropertyString);

        /// <summary>
        /// ボタン押下時のプリンタ通信処理
        /// </summary>
        /// <param name="pritnerStatusName"></param>
        /// <param name="currentSupportCode"></param>
        /// <param name="sendData"></param>
        void ButtonClick(string pritnerStatusName, string currentSupportCode, string sendData);

        /// <summary>
        /// GS実施・未実施の判定
        /// </summary>
        bool IsDoSmartGS();

        /// <summary>
        /// GSの処理中にデバイスエラーが発生したかどうか
        /// </summary>
        bool IsNotifyDeviceError(bool isSkipNotifyError);

        /// <summary>
        /// 現在のサポートコード取得
        /// </summary>
        string GetCurrentSupportCode();

        /// <summary>
        /// 現在のPDR取得
        /// </summary>
        /// <returns></returns>
        string GetPDR();

        /// <summary>
        /// Webブラウザを開き、指定のURLに遷移させる
        /// </summary>
        void OpenWebViaBrowser(WebManualType webManualType, bool isNeedDeviceID = true);

        /// <summary>
        /// Webブラウザを開き、指定のURLに遷移させる(PDR/ERR付き)
        /// </summary>
        void OpenWebViaBrowser(WebManualType webManualType, string pdr, string err);

        /// <summary>
        /// ヘッド位置調整ガイドの必要性のチェック
        /// </summary>
        /// <returns></returns>
        bool IsShowHeadAlignmentGuide();

        /// <summary>
        /// ファブリケーションプリンタの自動設定機能の設定が必要かどうか
        /// </summary>
        bool IsNeedSettingAutoRomUpdate();

        /// <summary>
        /// ファブリケーションプリンタの自動設定機能をオンオフする
        /// </summary>
        /// <param name="isEnable"></param>
        void SetAutoRomUpdate(bool isEnable);

        /// <summary>
        /// サブスクリプションプリンタの、アクティベートが必要かを判定する
        /// </summary>
        /// <returns></returns>
        bool IsNeedSubScriptionActivate();

        /// <summary>
        /// ドライバー初期設定の初期設定対応が取れるか
        /// </summary>
        bool? IsPrinterInitialSetup();

        /// <summary>
        /// ドライバー初期設定の対応可否を判定後にプリンターマネージャに登録する
        /// </summary>
        /// <returns></returns>
        bool GetPrinterCapability();

        /// <summary>
        /// SmartGSの対応可否
        /// </summary>
        /// <returns></returns>
        bool? IsSupportAppSmartGS();

        /// <summary>
        /// サブスクリプション機能対応可否
        /// </summary>
        /// <returns></returns>
        bool IsSupportSubScription();

        /// <summary>
        /// ファブリケーションプリンタ自動設定機能対応可否
        /// </summary>
        /// <returns></returns>
        bool IsSupportAutoRomUpdate();

    }

}
