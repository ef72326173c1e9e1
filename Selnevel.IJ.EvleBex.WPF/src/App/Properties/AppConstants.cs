/*
 * Supplies fixed values to the view, view-model, app-model and shared layers through the constants
 * interfaces it implements. It also holds internal static values used inside the application
 * assembly, such as command-line switch tokens, ALM and debug settings. Most members are get-only
 * auto-properties with literal initializers, so each instance carries its own copies, including
 * its own mutable lists. The computed values are few: folder paths rest on one roaming application
 * folder that type initialization creates on disk, the version strings come from the executing
 * assembly, and the INI path depends on process bitness. No property has a setter.
 */
using System;
using System.Collections.Generic;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.Common.App.Properties;
using Selnevel.IJ.Common.View.Properties;
using Selnevel.IJ.Common.Utility.Properties;
using EvleBex.WPF.CrossModel.Alm.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel.ALM;
using System.Reflection;
using System.IO;
using Selnevel.IJ.EvleBex.WPF.App;

namespace Selnevel.IJ.EvleBex.WPF.App.Properties
{
    /// <summary>
    /// Public instance members are the ones the implemented interfaces can reach; internal static
    /// members serve code in this assembly, for example GaCaptureMode reading
    /// EXEPARAM_GAMODE_VALUE_FILE.
    /// </summary>
    class AppConstants : IViewConstants, IViewModelConstants, IAppModelConstants, ICommonViewConstants, IUtilityConstants
    {
        /// <summary>
        /// Returns the same folder as LogOutputPath, so downloads and logs share one directory.
        /// </summary>
        public string DOWNLOAD_FOLDER
        {
            get => ApplicationFolder;
        }

        #region ILCからのマルチ言語対応
        /// <summary>
        /// Rebuilt on every read from the folder of the current process's main executable, plus an
        /// x64 or x86 subfolder chosen by Environment.Is64BitProcess and an INI name. For example,
        /// a 64-bit process whose executable is in D:\Tools yields D:\Tools\x64\ followed by the
        /// file name. Each branch carries its own file-name literal.
        /// </summary>
        public string CommunityNameStoreLocationIndicateFilePath
        {
            get => Environment.Is64BitProcess ?
                Path.Combine(Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName), "x64", "cnwidcn.ini")
                : Path.Combine(Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName), "x86", "cnwidnc.ini");
        }

        /// <summary>
        /// Reads through to AppSettingHandler on each access, so it follows the current setting
        /// rather than a value captured at construction.
        /// </summary>
        public bool IsDevelopmentVersion
        {
            get => AppSettingHandler.IsDevelopmentVersion;
        }
        #endregion

        #region Logger
        internal static string LogOutputPath
        {
            get => ApplicationFolder;
        }
        #endregion

        #region GA4
        /// <summary>
        /// Only combines the path; unlike ApplicationFolder, this GA4 subfolder is not created
        /// here, so a writer must create it first.
        /// </summary>
        internal static string TrackingOutputPath
        {
            get => Path.Combine(ApplicationFolder, "GA4");
        }
        #endregion

        private static string CreateAppVersionString()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}.{2}", version.Major, version.Minor, version.Build);
        }

        #region EventName
        /// <summary>
        /// The string values, not the property names, are what consumers read as event names, so
        /// renaming a property is harmless but editing a value changes the name every consumer
        /// uses.
        /// </summary>
        public string Eventname_pageview { get; } = "page_view";
        public string Eventname_popupview { get; } = "popup_view";
        public string Eventname_dialogview { get; } = "dialog_view";
        public string Eventname_setupbegin { get; } = "setup_begin";
        public string Eventname_setupsuccess { get; } = "setup_success";
        public string Eventname_setupend { get; } = "setup_end";
        public string Eventname_cls_start { get; } = "cls_start";
        public string Eventname_cls_success { get; } = "cls_success";
        public string Eventname_cls_ssidselect { get; } = "cls_ssidselect";
        public string Eventname_cls_ssidselectskip { get; } = "cls_ssidselectskip";
        public string Eventname_cls_failed { get; } = "cls_failed";
        public string Eventname_eir_install { get; } = "eir_install";
        public string Eventname_error_log1 { get; } = "error_log1";
        public string Eventname_error_log2 { get; } = "error_log2";

        #region SmartGS Event
        public string Eventname_sgs_check { get; } = "sgs_target_check";
        public string Eventname_sgs_execute { get; } = "sgs_execute";
        public string Eventname_sgs_start { get; } = "sgs_start";
        public string Eventname_sgs_complete { get; } = "sgs_complete";
        public string Eventname_sgs_appclose { get; } = "sgs_appclose";
        public string Eventname_sgs_error_with_contents { get; } = "sgs_error_with_contents";
        public string Eventname_sgs_error_without_contents { get; } = "sgs_error_without_contents";
        public string Eventname_sgs_web_manual_show { get; } = "sgs_web_manual_show";
        public string Eventname_sgs_connection_error_show { get; } = "sgs_connection_error_show";
        public string Eventname_sgs_web_gs_show { get; } = "sgs_web_gs_show";
        public string Eventname_sgs_error_contents_download { get; } = "sgs_error_contents_download";
        public string Eventname_sgs_status { get; } = "sgs_status";
        #endregion SmartGS Event

        public string Eventname_cls_change_ssid_start { get; } = "cls_change_ssid_start";
        public string Eventname_cls_auto_pw_connect_check { get; } = "cls_auto_pw_connect_check";
        public string Eventname_ep_printer_detect { get; } = "ep_printer_detect";
        public string Eventname_location_access_denied { get; } = "location_access_denied";
        public string Eventname_wireless_nic_state { get; } = "wireless_nic_state";
        public string Eventname_cls_select_ssid_check { get; } = "cls_select_ssid_check";

        public string Eventname_driver_install_nw { get; } = "driver_install_nw";
        public string Eventname_driver_install_usb { get; } = "driver_install_usb";
        public string Eventname_driver_install_error { get; } = "driver_install_error";
        public string Eventname_sub_activation_status { get; } = "sub_activation_status";
        public string Eventname_download_failed { get; } = "download_failed";
        public string Eventname_cls_ap_search_by_printer { get; } = "cls_ap_search_by_printer";
        public string Eventname_cls_get_password_from_profile { get; } = "cls_get_password_from_profile";
        public string Eventname_printer_search_result { get; } = "printer_search_result";

        /// <summary>
        /// These two are parameter keys attached to events, not event names.
        /// </summary>
        public string EventParam_result { get; } = "result";
        public string EventParam_detail { get; } = "detail";
        #endregion EventName

        /// <summary>
        /// Language IDs are stored as decimal text, so a lookup must use the same string form
        /// rather than an int.
        /// </summary>
        public List<string> RTLLangIDList { get; } = new List<string> { "1025" };

        public int NotifyNavigateProcessingStartTime { get; } = 500;

        public int NotifyNavigateProcessingTimespan { get; } = 500;

        /// <summary>
        /// These image paths are relative, so they resolve against the location of whatever
        /// references them, not against the application folder.
        /// </summary>
        public string HIGH_SIGNAL_LEVEL_IMAGE { get; } = "../Resources/PNG/SignalStrength_High.png";

        public string MIDDLE_SIGNAL_LEVEL_IMAGE { get; } = "../Resources/PNG/SignalStrength_Middle.png";

        public string LOW_SIGNAL_LEVEL_IMAGE { get; } = "../Resources/PNG/SignalStrength_Low.png";

        public string NoItemString { get; } = "-";

        public string Upper4ofSerial { get; } = "****";

        /// <summary>
        /// A new mutable list is built for each instance, so a consumer that adds or removes
        /// entries changes only its own copy. Entries are plain model-name strings, some ending in
        /// "series" and some bare. The grouping comments only aid reading, and the order has no
        /// effect in this class.
        /// </summary>
        public List<string> UnsupportedDeviceIDList { get; } = new List<String>()
        {
            // PIXMA
            "MG7700series",
            "MG6900series",
            "MG6800series",
            "MG5700series",
            "MG3600series",
            "G2000series",
            "G3000series",
            "G1000series",

            // imagePROGRAF
            "PRO-1000series",
            "PRO-500series",

            // MAXIFY
            "MB2100series",
            "MB2700series",
            "iB4100series",
            "MB5100series",
            "MB5400series",

            // imagePROGRAF
            "PRO-2000",
            "PRO-4000",
            "PRO-4000S",
            "PRO-6000S",
            "PRO-520",
            "PRO-540",
            "PRO-540S",
            "PRO-560S",

            // PIXMA
            "TS9000series",
            "TS8000series",
            "TS6000series",
            "TS5000series",
            "MG3000series",
            "E470series",
            "G4000series",
            "E410series",

            // imagePROGRAF
            "PRO-6000",
            "PRO-560",

            // PIXMA
            "TS3100series",
            "E3100series",
            "TS9100series",
            "TS9180series",
            "XK70series",
            "TS8100series",
            "TS8180series",
            "TS8130series",
            "XK50series",
            "TS6100series",
            "TS6180series",
            "TS6130series",
            "TS5100series",
            "TR7500series",
            "TR7530series",
            "TR8500series",
            "TR8580series",
            "TR8530series",
            "TS200series",
            "E200series",
            "TS300series",
            "E300series",

            // CanoScanLiDE
            "TX-2000",
            "TX-3000",
            "TX-4000",
            "TX-5200",
            "TX-5300",
            "TX-5400",

            // PIXMA
            "G1010series",
            "G2010series",
            "G3010series",
            "G4010series",
            "TS8200series",
            "XK80series",
            "TS8230series",
            "TS8280series",
            "TS6200series",
            "TS6230series",
            "TS6280series",
            "TS9500series",
            "TR9530series",
            "TS9580series",
            "TR4500series",
            "E4200series",

            // CanoScanLiDE less Wi-Fi
            "LiDE400",
            "LiDE300",

            // imagePROGRAF
            "TM-200",
            "TM-205",
            "TM-300",
            "TM-305",
            "TM-5200",
            "TM-5205",
            "TM-5300",
            "TM-5305",

            // PIXMA
            "TS700series",
            "TS708series",
            "TR703series",
            "G6000series",
            "G6080series",
            "GM2000series",
            "GM2080series",
            "G5000series",
            "G5080series",

            //'CanoScanLiDE less Wi-Fi
            "TA-20",
            "TA-30",
            "TA-5200",
            "TA-5300",

            // PIXMA
            "TS8300series",
            "TS8380series",
            "TS8330series",
            "XK60series",
            "TS6300series",
            "TS6380series",
            "TS7330series",
            "TS5300series",
            "TS5380series",
            "TS6330series",
            "TS3300series",
            "E3300series",

            // imagePROGRAF
            "PRO-2100",
            "PRO-4100",
            "PRO-4100S",
            "PRO-6100",
            "PRO-6100S",
            "PRO-521",
            "PRO-541",
            "PRO-541S",
            "PRO-561",
            "PRO-561S",

            // PIXMA
            "G7000series",
            "G7080series",
            "GM4000series",
            "GM4080series",
            "TR150series",

            // imagePROGRAF
            "PRO-G1series",
            "PRO-300series",
            "PRO-S1series",
            "PRO-200series",

            // PIXMA
            "TS3400series",
            "E3400series",
            "TR7000series",
            "TS7400series",
            "TS7430series",
            "XK90series",
            "TS8430series",

            // MAXIFY
            "TR7600series",
            "TR8600series",
            "TR8630series",
            "TS6400series",

            // PIXMA
            "G2020series",
            "G3060series",
            "G2060series",
            "G3020series",
            "G1020series",

            // imagePROGRAF
            "GX6000series",
            "GX7000series",

            // CanoScanLiDE
            "TX-2100",
            "TX-3100",
            "TX-4100",
            "TX-5210",
            "TX-5310",
            "TX-5410",

            // PIXMA
            "TZ-30000",
            "TZ-5300",
            "TS5400series",
            "TS5350iseries",

            // G シリーズ インク
            "G600series",
            "G500series",

            // PIXMA
            "TS3500series",

            // imagePROGRAF
            "GP-200",
            "GP-300",
            "GP-4000",
            "GP-5200",
            "GP-5300",
            "GP-540",
            "GP-2000",
            "GP-520",
            
            // 印刷物自動再生監視アプリ connect.app PRO
            "TS7450iseries",

            // G2000回帰修正
            "TS2600series",
            "TS2400series"
        };

        // The app lists are kept with the other app-code tables in AppDictionaries.
        public IReadOnlyList<string> RequiredAppList { get; } = new AppDictionaries().RequiredAppList;

        /// <summary>
        /// Like RequiredAppList above, this creates its own AppDictionaries just to read one list,
        /// so every AppConstants construction also builds two AppDictionaries objects.
        /// </summary>
        public IReadOnlyList<string> IgnoreAppList { get; } = new AppDictionaries().IgnoreAppList;

        public string COMMON_LATEST_XML_URL { get; } = @"http://downloads.example/rmds/ij/ijs/cd/commonapplist_1/msu/win/0/cd_comp.xml";

        /// <summary>
        /// Two version-file locations are held side by side, and this class does not choose between
        /// them.
        /// </summary>
        public string SEND_DETAILS_MAINTENANCE_XML_URL { get; } = @"https://downloads-staging.example/rmds/ij/ijd/privacy_policy/version.xml";
        public string SEND_DETAILS_XML_URL { get; } = @"https://downloads.example/rmds/ij/ijd/privacy_policy/version.xml";
        /// <summary>
        /// Contains a {0} slot, so it must go through string formatting before use; the common
        /// address above has no slot.
        /// </summary>
        public string MODEL_LATEST_XML_URL { get; } = @"http://downloads.example/rmds/ij/ijs/cd/{0}/msu/win/0/cd_comp.xml";

        /// <summary>
        /// A composite format string with slots {0} through {3}, so the caller must supply four
        /// arguments in that order.
        /// </summary>
        public string SMARTGS_CONTENTS_URL_STR { get; } = @"https://redirect.example/rd.cgi?FNC=SGS&DEV={0}&OSV=W{1}&LNG={2}&SFV=1&RES={3}";

        public string AWI_APPID { get; } = "AWI_";
        public string ESP_APPID { get; } = "EXSP";
        /// <summary>
        /// Kept as dotted text, so ordering against another version needs a version parse: plain
        /// string comparison puts "6.10.0" before "6.6.0".
        /// </summary>
        public string ESP_AVAILABLE_APPVER { get; } = "6.6.0";

        public string COMMON_LATEST_ID { get; } = "Common";
        public string LATEST_XML_NAME { get; } = "Latest.xml";
        public string SEND_DETAILS_XML_NAME { get; } = "SendDetails.xml";
        public string SMARTGS_ZIP_NAME { get; } = "SmartGS.zip";

        /// <summary>
        /// Both extensions include the leading dot, so they append straight to a base name.
        /// </summary>
        public string EXE_EXTENSION { get; } = ".exe";
        public string XML_EXTENSION { get; } = ".xml";

        public string USER_AGENT { get; } = "MasterSetup";

        public string PROXY_NAME { get; } = "jp.co.selnevel.MasterSetup_Proxy";

        public string REG_SERIAL_DEFAULT { get; } = "UNKNOWN_SERIALNUMBER";

        #region URL

        /// <summary>
        /// Both base addresses end in '?', so the first parameter appends directly and later ones
        /// are joined with ParamSep.
        /// </summary>
        public string BaseURL_RD { get; } = @"https://redirect.example/rd.cgi?";
        public string BaseURL_RD2 { get; } = @"https://redirect.example/rd2.cgi?";

        #endregion

        #region Default value for url param

        /// <summary>
        /// Fallbacks for URL parameters; ResDefault holds the same text as
        /// EXEPARAM_RESIDENCE_VALUE_AMERICA but is a separate literal, so both need changing
        /// together to stay equal.
        /// </summary>
        public string DeviceDefault { get; } = "Unknown";

        public string SerialDefault { get; } = "Unknown";

        public string LangDefault { get; } = "EN";

        public string ResDefault { get; } = "america";

        #endregion

        #region be used in RD

        public string ContentsVer { get; } = "1.0";

        public string ParamSep { get; } = "&";

        /// <summary>
        /// Unlike ParamSep, this is a whole key=value pair rather than a single separator
        /// character.
        /// </summary>
        public string RedirectParamSep { get; } = "CNM_SEP=0";

        #endregion

        #region for FireWall
        public string RegisterFireWallAppName { get; } = "Master Setup";

        /// <summary>
        /// Hard-coded rather than taken from the running process, unlike
        /// CommunityNameStoreLocationIndicateFilePath.
        /// </summary>
        public string RegisterFireWallFileName { get; } = "EvleBex.exe";
        #endregion

        /// <summary>
        /// An instance copy of the static AppVersion, taken at construction; building an instance
        /// therefore triggers static initialization, including the folder creation below.
        /// </summary>
        public string AppVersionString { get; } = AppVersion;

        #region File

        /// <summary>
        /// Directory.CreateDirectory creates every missing level of the path, does nothing when the
        /// folder exists, and returns a DirectoryInfo whose FullName is the absolute path. This
        /// runs once during type initialization, so a failure here (for example access denied)
        /// surfaces as a TypeInitializationException on later use of the class's static members.
        /// </summary>
        private static string ApplicationFolder { get; } = Directory
            .CreateDirectory(Path.Combine(CommonAppConstants.RoamingDirectryPath, "Selnevel", "EVLEBEX4"))
            .
            FullName;
        #endregion




        #region Exe mode
        /// <summary>
        /// Switch tokens all begin with '/', while the entries named *_VALUE_* carry no slash.
        /// </summary>
        internal static string EXEMODE_NORMAL { get; } = "/L";
        internal static string EXEMODE_ONLINEAUTO { get; } = "/ONLINEAUTO";
        internal static string EXEMODE_CAPTURE { get; } = "/CAPTURE";
        internal static string EXEMODE_SETTING { get; } = "/SETTING";
        internal static string EXEMODE_DEBUG { get; } = "/DEBUG";
        internal static string EXEMODE_ALMSAMPLE { get; } = "/ALMSAMPLE";
        internal static string EXEMODE_GACAPTURE { get; } = "/GACAPTURE";
        #endregion

        #region Exe parameter
        internal static string EXEPARAM_LANGID { get; } = "/LANGID";
        internal static string EXEPARAM_DOTNET_VERSION { get; } = "/NET";
        internal static string EXEPARAM_DOTNET_INSTALLTIME { get; } = "/TIME";

        internal static string EXEPARAM_LOGINUSERACCOUNT { get; } = "/USER";
        internal static string EXEPARAM_LOGINUSERACCOUNT_VALUE_ADMIN { get; } = "ADMIN";
        internal static string EXEPARAM_LOGINUSERACCOUNT_VALUE_STANDARD { get; } = "STANDARD";

        internal static string EXEPARAM_LOGOUT_LISTENER { get; } = "/LOGOUT";
        internal static string EXEPARAM_RESIDENCE { get; } = "/RESIDENCE";
        
        internal static string EXEPARAM_RESIDENCE_VALUE_ASIA { get; } = "asia";
        internal static string EXEPARAM_RESIDENCE_VALUE_EUROPE { get; } = "europe";
        internal static string EXEPARAM_RESIDENCE_VALUE_AMERICA { get; } = "america";
        internal static string EXEPARAM_RESIDENCE_VALUE_OCEANIA { get; } = "oceania";
        internal static string EXEPARAM_LOGOUT_LISTENER_VALUE_FILE { get; } = "FILE";
        internal static string EXEPARAM_LOGOUT_LISTENER_VALUE_VSCMD { get; } = "VSCMD";
        internal static string EXEPARAM_LOGOUT_LISTENER_VALUE_CMD { get; } = "CMD";

        internal static string EXEPARAM_LOGLEVEL { get; } = "/LOGLEVEL";// 用于修改log的level

        internal static string EXEPARAM_ALMMODE { get; } = "/ALM";

        /// <summary>
        /// Taken from AlmConstants rather than written as literals, so these stay equal to the
        /// values the ALM layer uses.
        /// </summary>
        internal static string EXEPARAM_ALMMODE_VALUE_FILE { get; } = AlmConstants.ALMMODE_FILE;
        internal static string EXEPARAM_ALMMODE_VALUE_FILE_FORCE { get; } = AlmConstants.ALMMODE_FILE_FORCE;
        internal static string EXEPARAM_ALMMODE_VALUE_NONE { get; } = AlmConstants.ALMMODE_NONE;

        internal static string EXEPARAM_GAMODE { get; } = "/GA";

        /// <summary>
        /// Unlike the ALM values, these are literals kept here; "FILE" matches
        /// EXEPARAM_LOGOUT_LISTENER_VALUE_FILE in text only, since the two are separate properties.
        /// </summary>
        internal static string EXEPARAM_GAMODE_VALUE_FILE { get; } = "FILE";
        internal static string EXEPARAM_GAMODE_VALUE_SEND { get; } = "SEND";
        internal static string EXEPARAM_GAMODE_VALUE_NONE { get; } = "NONE";
        internal static string EXEPARAM_GAMODE_VALUE_SENDDEBUG { get; } = "SENDDEBUG";

        internal static string EXEPARAM_ONLINEPATH_IN { get; } = "/ONLINEPATH_IN";
        internal static string EXEPARAM_ONLINEPATH_OUT { get; } = "/ONLINEPATH_OUT";
        internal static string EXEPARAM_OFFLINEPATH_IN { get; } = "/OFFLINEPATH";
        internal static string EXEPARAM_OFFLINEMODE { get; } = "/OFFLINEMODE";

        internal static string EXEPARAM_CHANGETIMEOUT { get; } = "/CHANGETIMEOUT";

        internal static string EXEPARAM_SMARTGSDESKTOPMODE { get; } = "/SGSDESKTOPMODE";

        internal static string EXEPARAM_CHANGESUPPORTEDDEVICE { get; } = "/CHANGESUPPORTEDDEVICE";

        internal static string EXEPARAM_TSHARK_ADAPTERNAME { get; } = "/TSHARKADAPTERNAME";

        internal static string EXEPARAM_TSHARK_ARGS { get; } = "/TSHARKARGS";

        internal static string EXEPARAM_TSHARK_PATH { get; } = "/TSHARKPATH";

        internal static string EXEPARAM_DEFAULT { get; } = "/DEFAULT";
        #endregion

        #region ALM settings
        internal static string AlmAppName { get; } = "EvleBex_AfterV100";
        #endregion



        #region Debug settings
        /// <summary>
        /// DebugTmpFile and DebugModuleName hold the same text.
        /// </summary>
        internal static string DebugTmpFile { get; } = "EvleBex.WPF.Debug.dll";

        internal static string DebugModuleName { get; } = "EvleBex.WPF.Debug.dll";

        /// <summary>
        /// Debug and release identifiers and secrets are held in pairs, and this class does not
        /// pick between them.
        /// </summary>
        internal static string DebugMeasurementID { get; } = "<DEBUG_MEASUREMENT_ID>";

        internal static string ReleaseMeasurementID { get; } = "<RELEASE_MEASUREMENT_ID>";

        internal static string DebugApiSecret { get; } = "<DEBUG_API_SECRET>";

        internal static string ReleaseApiSecret { get; } = "<RELEASE_API_SECRET>";
        #endregion

        #region Application version
        /// <summary>
        /// Computed once during type initialization, from the executing assembly, so it is the
        /// version of the assembly that contains this class.
        /// </summary>
        internal static string AppVersion { get; } = CreateAppVersionString();

        /// <summary>
        /// Calls the builder again and appends the char 'd' through string concatenation, so
        /// "2.1.30" becomes "2.1.30d".
        /// </summary>
        internal static string DevAppVersion { get; } = CreateAppVersionString() + 'd';
        #endregion
    }
}
