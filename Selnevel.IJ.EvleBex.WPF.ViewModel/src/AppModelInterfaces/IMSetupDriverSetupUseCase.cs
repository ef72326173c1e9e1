using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// ドライバーセットアップ画面 UseCase
    /// </summary>
    public interface IMSetupDriverSetupUseCase
    {
        /// <summary>
        /// カテゴリー
        /// </summary>
        PrinterCategory PrinterCategory { get; }

        /// <summary>
        /// インターフェース名
        /// </summary>
        string PrinterInterface { get; }

        /// <summary>
        /// ドライバーインストール進行状況
        /// </summary>
        DriverInstallProcessStep DriverInstallProcessStep { get; set; }

        /// <summary>
        /// 連続ドライバーインストール
        /// </summary>
        void ContinuousDriverInstall();

        /// <summary>
        /// ドライバーインストール
        /// </summary>
        ViewProcessResult InstallDriver();

        /// <summary>
        /// ドライバパッケージの存在チェック要否
        /// </summary>
        bool IsNeedSearchForExistenceCheck();

        /// <summary>
        /// ドライバのインストール後動作
        /// </summary>
        /// <returns></returns>
        ViewProcessResult AfterInstallDriver();

        /// <summary>
        /// インストーラ強制終了
        /// </summary>
        void TerminateInstaller();

        /// <summary>
        /// 印刷可能かの判定
        /// </summary>
        /// <returns></returns>
        ViewProcessResult CheckPrinterConnection();

        #region IF禁止制御済み対応　メソッド拡張

        /// <summary>
        /// 通常アイコンをデフォルトプリンタに設定
        /// </summary>
        void SetPrinterIconAsDefault(bool isSetInstalledIconAsDefault);

        /// <summary>
        /// プリンタテストプリントを送信する
        /// </summary>
        void SendTestPrint();

        /// <summary>
        /// 通常アイコンをデフォルトプリンタに設定可否
        /// </summary>
        bool IsAvailableDefaultPrinterSetting();

        /// <summary>
        /// 通常アイコンをデフォルトプリンタにデフォルト状態
        /// </summary>
        bool IsCheckedDefaultPrinterSetting();

        /// <summary>
        /// テストプリントの可能不可
        /// </summary>
        bool IsAvailableTestPrint();

        #endregion
    }
}
