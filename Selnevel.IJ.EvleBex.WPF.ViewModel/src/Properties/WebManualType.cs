namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// Webマニュアル用語句
    /// </summary>
    public enum WebManualType
    {
        /// <summary>
        /// WEB_電源
        /// </summary>
        WEB_CheckPower = 0,

        /// <summary>
        /// WEB_インターフェース
        /// </summary>
        WEB_Interface,

        /// <summary>
        /// WEB_ネットワークトラブル
        /// </summary>
        WEB_NWTrouble,

        /// <summary>
        /// WEB_Serial
        /// </summary>
        WEB_SerialNumber,

        /// <summary>
        /// WEB_CLS
        /// </summary>
        WEB_TUTOCls,

        /// <summary>
        /// WEB_MANUAL
        /// </summary>
        WEB_TUTOManual,

        /// <summary>
        /// WEB_有線LAN
        /// </summary>
        WEB_TUTOWired,

        /// <summary>
        /// WEB_USB
        /// </summary>
        WEB_USBConnection,

        /// <summary>
        /// WEB_接続方式
        /// </summary>
        WEB_IPSearch,

        /// <summary>
        /// WEB_接続方式エラー：主にIP検索　プリンター個別
        /// </summary>
        WEB_IPSearchError,

        /// <summary>
        /// WEB_対応プリンタ一覧
        /// </summary>
        WEB_UnsupportedDevice,

        /// <summary>
        /// WEB_Wi-Fi_このネットワークにプリンターが含まれていない：多数検知後の周波数未一致
        /// </summary>
        WEB_ChangePCSsid,

        /// <summary>
        /// WEB_Wi-Fi_パスワードがわからない方
        /// </summary>
        WEB_UnknownPassword,

        /// <summary>
        /// WEB_PDRエラー
        /// </summary>
        WEB_InitialSetupError,

        /// <summary>
        /// WEB_SmartGSActivationError
        /// </summary>
        WEB_SGSError,

        /// <summary>
        /// WEB_SmartGSError：プリンター個別
        /// </summary>
        WEB_SGSPrinterError,

        /// <summary>
        /// WEB_GeneralAnalytics_Opt-out
        /// </summary>
        WEB_GAOptout,

        /// <summary>
        /// WEB_Started_manualdesktopshortcut
        /// </summary>
        WEB_DesktopShortcut,

        /// <summary>
        /// WEB_Started_manual
        /// </summary>
        WEB_StartMenuManual,

        /// <summary>
        /// WEB_Started_lmp
        /// </summary>
        WEB_StartMenuLearnMorePrinter,

        /// <summary>
        /// WEB_StartMenu学習アプリダウンロード
        /// </summary>
        WEB_StartMenuAppDL,

        /// <summary>
        /// WEB_CLS失敗時の遷移
        /// </summary>
        WEB_WebGSAfterCLSFail
    }

}
