/*
 * Wraps an injectable IAppModelConstants. Each static property forwards to the injected object and
 * falls back to a built-in default when none is set or the member returns null. Assigning
 * Constants also installs a new AppModelConstants instance as CoreConstants.Constants, so the core
 * layer sees this class's instance members. Until something assigns Constants, every static member
 * returns its fallback (or null for the two list members without one), and this class does not set
 * CoreConstants.Constants.
 */
using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.Properties
{
    /// <summary>
    /// Instance members serve the ICoreConstants contract. Static members serve this assembly's URL
    /// and setup code.
    /// </summary>
    public sealed class AppModelConstants : ICoreConstants
    {
        /// <summary>
        /// 定数へのアクセッサ
        /// </summary>
        private static IAppModelConstants constants;

        /// <summary>
        /// Resource用の定数で各アセンブリで定数を挿入して利用するためのプロパティ
        /// </summary>
        public static IAppModelConstants Constants
        {
            get => constants;
            // Every assignment, including null, replaces CoreConstants.Constants with a fresh
            // instance. Instance getters that read the static field reflect the newly set value.
            set
            {
                constants = value;
                CoreConstants.Constants = new AppModelConstants();
            }
        }

        /// <summary>
        /// When no constants are injected, each call returns a new empty list, so additions to it
        /// are not kept.
        /// </summary>
        public static List<string> UnsupportedDeviceIDList => Constants?.UnsupportedDeviceIDList ?? new List<string>();

        /// <summary>
        /// BleNameのStore検索時に使用するファイルパスをコマンドライン、またはWow6432Node配下と比較して検索します
        /// 開発IF
        /// </summary>
        public string CommunityNameStoreLocationIndicateFilePath => Constants?.CommunityNameStoreLocationIndicateFilePath ?? string.Empty;

        /// <summary>
        /// Unlike the string members, these two lists have no fallback and are null until constants
        /// with non-null lists are injected.
        /// </summary>
        internal static IReadOnlyList<string> RequiredAppList => Constants?.RequiredAppList;

        internal static IReadOnlyList<string> IgnoreAppList => Constants?.IgnoreAppList;

        internal static string COMMON_LATEST_XML_URL => Constants?.COMMON_LATEST_XML_URL ?? "http://downloads.vendor.example/rmds/ij/ijs/cd/commonapplist_1/msu/win/0/cd_comp.xml";

        internal static string SEND_DETAILS_MAINTENANCE_XML_URL => Constants?.SEND_DETAILS_MAINTENANCE_XML_URL ?? "https://downloads-test.vendor.example/rmds/ij/ijd/privacy_policy/version.xml";

        internal static string SEND_DETAILS_XML_URL => Constants?.SEND_DETAILS_XML_URL ?? "https://downloads.vendor.example/rmds/ij/ijd/privacy_policy/version.xml";

        /// <summary>
        /// Format template with one placeholder {0}, so callers must pass one argument to
        /// string.Format.
        /// </summary>
        internal static string MODEL_LATEST_XML_URL => Constants?.MODEL_LATEST_XML_URL ?? "http://downloads.vendor.example/rmds/ij/ijs/cd/{0}/msu/win/0/cd_comp.xml";

        /// <summary>
        /// Format template with four placeholders, {0} to {3}, sitting in the DEV, OSV suffix, LNG
        /// and RES positions, so callers must supply four arguments in that order.
        /// </summary>
        internal static string SMARTGS_CONTENTS_URL_STR => Constants?.SMARTGS_CONTENTS_URL_STR ?? "https://redirect.vendor.example/rd.cgi?FNC=SGS&DEV={0}&OSV=W{1}&LNG={2}&SFV=1&RES={3}";

        internal static string AWI_APPID => Constants?.AWI_APPID ?? "AWI_";

        internal static string ESP_APPID => Constants?.ESP_APPID ?? "EXSP";

        internal static string ESP_AVAILABLE_APPVER => Constants?.ESP_AVAILABLE_APPVER ?? "6.6.0";

        internal static string COMMON_LATEST_ID => Constants?.COMMON_LATEST_ID ?? "Common";

        internal static string LATEST_XML_NAME => Constants?.LATEST_XML_NAME ?? "Latest.xml";

        internal static string SEND_DETAILS_XML_NAME => Constants?.SEND_DETAILS_XML_NAME ?? "SendDetails.xml";

        internal static string SMARTGS_ZIP_NAME => Constants?.SMARTGS_ZIP_NAME ?? "SmartGS.zip";

        internal static string DOWNLOAD_FOLDER => Constants?.DOWNLOAD_FOLDER ?? "DOWNLOAD_FOLDER";

        internal static string EXE_EXTENSION => Constants?.EXE_EXTENSION ?? ".exe";

        internal static string XML_EXTENSION => Constants?.XML_EXTENSION ?? ".xml";

        /// <summary>
        /// ダウンロード時の httpUserAgent文字列。
        /// </summary>
        internal static string USER_AGENT => Constants?.USER_AGENT ?? "MasterSetup";

        internal static string PROXY_NAME => Constants?.PROXY_NAME ?? "jp.co.selnevel.MasterSetup_Proxy";

        internal static string REG_SERIAL_DEFAULT => Constants?.REG_SERIAL_DEFAULT ?? "UNKNOWN_SERIALNUMBER";

        /// <summary>
        /// Redirectがあるサーバのベース
        /// </summary>
        internal static string BaseURL_RD => Constants?.BaseURL_RD ?? "https://redirect.vendor.example/rd.cgi?";

        internal static string BaseURL_RD2 => Constants?.BaseURL_RD2 ?? "https://redirect.vendor.example/rd2.cgi?";

        /// <summary>
        /// 初期の機種名
        /// </summary>
        internal static string DeviceDefault => Constants?.DeviceDefault ?? "Unknown";

        /// <summary>
        /// 初期シリアル
        /// </summary>
        internal static string SerialDefault => Constants?.SerialDefault ?? "Unknown";

        /// <summary>
        /// 初期言語
        /// </summary>
        internal static string LangDefault => Constants?.LangDefault ?? "EN";

        /// <summary>
        /// 初期地域
        /// </summary>
        internal static string ResDefault => Constants?.ResDefault ?? "america";

        /// <summary>
        /// 取っておいて分岐する際に使用する
        /// </summary>
        internal static string ContentsVer => Constants?.ContentsVer ?? "1.0";

        /// <summary>
        /// URL作成時の&区切り文字
        /// </summary>
        internal static string ParamSep => Constants?.ParamSep ?? "&";

        /// <summary>
        /// Inserted as a bare token between the two parameter groups of the redirect URLs.
        /// </summary>
        internal static string RedirectParamSep => Constants?.RedirectParamSep ?? "CNM_SEP=0";

        /// <summary>
        /// Windows MasterInSetupで登録するファイアウォールアプリ名
        /// WindowsAdminProcessing用
        /// </summary>
        internal static string RegisterFireWallAppName => constants?.RegisterFireWallAppName ?? "Master Setup";

        /// <summary>
        /// Windows MasterInSetupで登録するファイアウォールファイル名
        /// WindowsAdminProcessing用
        /// </summary>
        internal static string RegisterFireWallFileName => Constants?.RegisterFireWallFileName ?? "EvleBex.exe";

        /// <summary>
        /// アプリケーションバージョンの取得
        /// </summary>
        internal static string AppVersion => Constants?.AppVersionString ?? "UnknownVersion";

        /// <summary>
        /// 開発版かを判定する
        /// </summary>
        internal static bool IsDevelopmentVersion => Constants?.IsDevelopmentVersion ?? false;

        /// <summary>
        /// These ICoreConstants values are fixed per instance and ignore the injected constants.
        /// Each new instance, created on every Constants assignment, builds its own lists.
        /// </summary>
        public string EisFirstExeParam { get; } = "-EvleBex";

        public string PipeServerName { get; } = string.Empty;

        public string LogOutPath { get; } = string.Empty;

        public int TimeoutForQueryDeviceList { get; } = 3000;

        public bool IsAdminAuth { get; } = true;

        public List<string> ClsSsid { get; } = new List<string> { @"Selnevel_ij_" };

        public List<string> CidEnd { get; } = new List<string> { @"IJP" };

        public List<int> InfraDeviceType { get; } = new List<int> { 4 };

        public string EPMasterSetupAppIDForOtherLayer { get; } = string.Empty;

        public string EPMFirstExeParam { get; } = string.Empty;

        public string EPMUserNameParam { get; } = string.Empty;

        public string EPMIntegrationFolderParam { get; } = string.Empty;
    }
}
