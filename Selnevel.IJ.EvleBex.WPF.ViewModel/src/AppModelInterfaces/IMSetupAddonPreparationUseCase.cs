using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// セットアップ完了後画面 UseCase
    /// </summary>
    public interface IMSetupAddonPreparationUseCase
    {
        /// <summary>
        /// 完了画面:状態
        /// </summary>
        EndScreenType EndScreen { get; }

        /// <summary>
        /// 独自アプリインストールの必要性
        /// </summary>
        bool IsNeedEIRInstall();

        /// <summary>
        /// 独自アプリ実行の必要性
        /// </summary>
        bool IsNeedEIRExecute();

        /// <summary>
        /// 独自アプリインストール
        /// </summary>
        ViewProcessResult InstallEIR();

        /// <summary>
        /// 独自アプリ実行
        /// </summary>
        /// <returns></returns>
        ViewProcessResult ExecuteEIR_SilentMode();

        /// <summary>
        /// エンドサイトからのURL呼出
        /// </summary>
        void ExecuteEndWebsite();

        /// <summary>
        /// AWI実行
        /// </summary>
        ViewProcessResult ExecuteAWI();

        /// <summary>
        /// ショートカットアイコン生成、すべてのドライバーと同一のアイコン
        /// </summary>
        void CreateAllShortcut();

        /// <summary>
        /// ショートカットアイコン生成、インストールされたドライバーのアイコン
        /// </summary>
        void CreateDesktopShortcut();

        /// <summary>
        /// スタートメニュー:プリンターのマニュアル
        /// </summary>
        void CreateStartmenuOfManual();

        /// <summary>
        /// スタートメニュー:プリンタの使いかた
        /// </summary>
        void CreateStartmenuOfLearnPrinterManual();

        /// <summary>
        /// スタートメニュー:アプリケーションのインストール
        /// </summary>
        void CreateStartmenuOfAppDownload();

        /// <summary>
        /// 再起動が必要か
        /// </summary>
        /// <returns></returns>
        bool IsNeedReboot();

        /// <summary>
        /// 大判機扱いかどうかの判定
        /// </summary>
        /// <returns></returns>
        bool IsLargeFunctionPrinter();

        /// <summary>
        /// 接続情報登録
        /// </summary>
        void CreateConnectInfo();

        /// <summary>
        /// インストール済みプリンター情報登録
        /// </summary>
        void CreateInstalledDeviceInfo();

        /// <summary>
        /// インストール済みプリンターのシリアルNo.を登録し、TargetPrinterの型を再設定
        /// </summary>
        void CreateInstalledDeviceSerialInfo();

        /// <summary>
        /// 完了画面:状態を渡す
        /// </summary>
        void SetEndTypeToTargetPrinter(string endScreenType);
    }
}
