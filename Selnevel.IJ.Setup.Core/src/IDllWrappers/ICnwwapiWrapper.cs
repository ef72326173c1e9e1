/*
 * Contract of the cnwwapi helper library (processes, firewall, shortcuts, INI files, spooler,
 * network adapters, default browser and proxy credentials), as the core services call it.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// cnwwapi のエラーコード
    /// </summary>
    public enum CnwwapiError
    {
        Success = 0,
        Failure = 1,
        /// <summary>
        /// Timeout is a separate code, so a caller of CnwwapiCreateProcess can tell an expired wait
        /// from other failures. Pass ProcessTimeoutInfinite (0xFFFFFFFF) as timeout to wait without
        /// limit.
        /// </summary>
        Timeout = 2,
    }

    /// <summary>
    /// ファイアウォールのプロファイル
    /// </summary>
    [Flags]
    public enum CnwwapiFirewallProfile
    {
        CNWWAPI_FW_PROFILE_FLAG_DOMAIN = 0x1,
        CNWWAPI_FW_PROFILE_FLAG_PRIVATE = 0x2,
        CNWWAPI_FW_PROFILE_FLAG_PUBLIC = 0x4,
        /// <summary>
        /// ALL is the OR of the three single flags (0x1 | 0x2 | 0x4 = 0x7), so it can be combined
        /// with or tested against them like any other flag.
        /// </summary>
        CNWWAPI_FW_PROFILE_FLAG_ALL = 0x7,
    }

    /// <summary>
    /// cnwwapi の定義値
    /// </summary>
    public static class CnwwapiDefine
    {
        /// <summary>プロセス終了を無期限に待つ</summary>
        public const uint ProcessTimeoutInfinite = 0xFFFFFFFF;
    }

    /// <summary>
    /// ネットワークアダプタ情報
    /// </summary>
    public interface ICnwwapiNicInfo
    {
        /// <summary>アダプタのインデックス</summary>
        uint NicIndex { get; }

        /// <summary>接続中か</summary>
        bool IsConnect { get; }
    }

    /// <summary>
    /// cnwwapi ラッパー
    /// </summary>
    public interface ICnwwapiWrapper
    {
        /// <summary>プロセスを起動し、終了を待つ(timeout: ms、0は待たない)</summary>
        CnwwapiError CnwwapiCreateProcess(string cmdLine, string currentDirectory, out uint exitCode, uint timeout);

        /// <summary>ログオンユーザーの権限でプロセスを起動する</summary>
        CnwwapiError CnwwapiCreateProcessUserAuthority(string cmdLine, string currentDirectory, out uint processId, int timeout);

        /// <summary>
        /// profile takes one or more CnwwapiFirewallProfile flags. Removal is keyed by the same
        /// appPath and appName pair, so CnwwapiRemoveFirewallSetting must receive the values used
        /// when the setting was added.
        /// </summary>
        bool CnwwapiAddFirewallSetting(string appPath, string appName, CnwwapiFirewallProfile profile, string description);

        bool CnwwapiRemoveFirewallSetting(string appPath, string appName);

        /// <summary>ショートカット(.lnk)を作成する</summary>
        bool CnwwapiCreateLink(string linkPath, string targetPath, bool isStartMenu, bool isDesktop);

        /// <summary>インターネットショートカット(.url)を作成する</summary>
        bool CreateInternetShortcut(string shortcutPath, string url);

        bool CreateDirectory(string folderPath);

        /// <summary>現在時刻をFILETIME値の文字列で取得する</summary>
        bool CnwwapiGetSystemTimeAsFileTime(out string fileTime);

        /// <summary>
        /// Like the other bool-returning members, read the out value only after a true result.
        /// </summary>
        bool CnwwapiGetStringFromINI(string iniPath, string section, string key, out string value);

        /// <summary>プリンタポート名を列挙する</summary>
        bool CnwwapiEnumPorts(out List<string> ports);

        bool CnwwapiGetAdaptersInfo(out List<ICnwwapiNicInfo> adapters);

        bool CnwwapiGetDefaultBrowserPath(out string browserPath);

        /// <summary>
        /// Check CnwwapiIsEnableOSDefaultPrinterFuncStatus before relying on
        /// CnwwapiSetDefaultPrinter, because while the OS manages the default printer a printer set
        /// here may not stay the default.
        /// </summary>
        bool CnwwapiGetDefaultPrinter(out string printerName);

        bool CnwwapiSetDefaultPrinter(string printerName);

        /// <summary>OSが既定のプリンタを管理する設定が有効か</summary>
        bool CnwwapiIsEnableOSDefaultPrinterFuncStatus();

        bool CnwwapiTestPrint(string printerName);

        bool CnwwapiTestPrintForUserAuthority(string printerName);

        /// <summary>
        /// Proxy credentials are stored per applicationName. Reading, writing and deleting must use
        /// the same name to reach the same entry.
        /// </summary>
        bool CnwwapiReadProxy(string applicationName, out string identification, out string password);

        bool CnwwapiWriteProxy(string applicationName, string identification, string password);

        bool CnwwapiDeleteProxy(string applicationName);

        /// <summary>プロキシ認証情報の入力ダイアログを表示する</summary>
        bool CnwwapiShowUIInputProxy(IntPtr hWnd, string title, string message, out string identification, out string password, ref bool isSave);
    }
}
