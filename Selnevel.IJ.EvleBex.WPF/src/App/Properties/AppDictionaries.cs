/*
 * Holds the wizard's fixed lookup data and derives its screen maps from three row tables kept at
 * the end of the class. A view model row links a screen ID to a view model type, the use case
 * types it needs and the route navigator type for the next step. Popup and message box rows link a
 * screen ID to an enum value and either a view type or a message box setup. The properties near
 * the top build fresh dictionaries from those rows on every read. The startup option tables first
 * turn option names into ExeMode or ExeParamName values and then check each value with a
 * predicate; the remaining tables are plain lookups.
 */
using Selnevel.IJ.Common.View.MessageBox;
using Selnevel.IJ.EvleBex.WPF.App.ExeModes;
using Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexUseCases;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.EvleBex.WPF.Route;
using Selnevel.IJ.EvleBex.WPF.View.PopupViews;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.Net.Cnwidss;
using Selnevel.IJ.Setup.Stubs;
using Selnevel.IJ.Setup.UseCase.AddonPreparation;
using Selnevel.IJ.Setup.UseCase.Connection;
using Selnevel.IJ.Setup.UseCase.DriverSetup;
using Selnevel.IJ.Setup.UseCase.InitialSetup;
using Selnevel.IJ.Setup.UseCase.MyPreparation;
using Selnevel.IJ.Setup.UseCase.OnlineProcess;
using Prop = Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using ViewProp = Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using ViewResources = Selnevel.IJ.EvleBex.WPF.View.Properties.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Selnevel.IJ.EvleBex.WPF.App.Properties
{
    /// <summary>
    /// One object serves three interfaces, and its instance properties read only static tables, so
    /// every instance returns identical data. Static initialisers run in textual order, and the row
    /// tables at the end are declared last. That is why they are read only inside expression-bodied
    /// properties or lambdas, which run after type initialisation. An initialiser of the form {
    /// get; } = placed above them that read a row table would see null.
    /// </summary>
    internal class AppDictionaries : IViewDictionaries, ViewProp.IViewModelDictionaries, IAppModelDictionaries
    {
        /// <summary>
        /// Rebuilt from the popup rows on every read, keyed by PopupType with the popup view type
        /// as value. The Where keeps rows whose second cell is exactly a PopupType; a null cell
        /// gives a null GetType result and drops out rather than throwing. ToDictionary throws
        /// ArgumentException if two rows share a PopupType. So each enum value may appear once,
        /// while one view type may serve several, e.g. UniqueDownloadErrorPopupView backs three
        /// popup types.
        /// </summary>
        public IReadOnlyDictionary<ViewProp.PopupType, Type> PopupTypeDictionary =>
            DataLinkedToPopup
            .Where(x => x[1]?.GetType() == typeof(ViewProp.PopupType))
            .ToDictionary(x => (ViewProp.PopupType)x[1], x => x[2] as Type);

        /// <summary>
        /// Same pattern for message boxes: rows whose second cell is a MessageBoxType, mapped to
        /// the setup in their third cell. The as cast yields null for a third cell that is not an
        /// IMessageBoxInfo instead of throwing, so such a row would show up later as a null value,
        /// not here. A repeated MessageBoxType throws ArgumentException on read.
        /// </summary>
        public IReadOnlyDictionary<ViewProp.MessageBoxType, IMessageBoxInfo> MessageBoxTypeInfoDictonary =>
            DataLinkedToMessageBox
            .Where(x => x[1]?.GetType() == typeof(ViewProp.MessageBoxType))
            .ToDictionary(x => (ViewProp.MessageBoxType)x[1], x => x[2] as IMessageBoxInfo);

        /// <summary>
        /// Merges all three row tables into one map from a name to its screen ID. View model type
        /// names, popup enum names and message box enum names all become keys of the same
        /// dictionary.
        /// </summary>
        public IReadOnlyDictionary<string, string> AllScreenIdDictionary
        {
            // Nothing is cached: every read builds the three partial dictionaries and then a
            // fourth merged one, so code that looks up many names should keep the returned
            // dictionary rather than read the property in a loop.
            get
            {
                // Keys are the simple type name without namespace, e.g. WelcomeViewModel gives
                // 1-1-1. Several view models share an ID, three of them map to 3-8-1, which is
                // allowed because only keys must be unique.
                var viewModel = DataLinkedToViewModel
                    .ToDictionary(x => (x[1] as Type)?.Name, x => x[0]?.ToString());
                // Popup keys come from the enum's ToString, i.e. the member name, e.g.
                // CLSConfirmConnect gives 2-3-4. Busy and SmartGSCaution carry string.Empty as
                // their ID and still get entries.
                var popup = DataLinkedToPopup.
                    ToDictionary(x => x[1]?.ToString(), x => x[0]?.ToString());
                // Message box keys likewise use the member name, e.g. ArrivalError gives 3-5-3 and
                // CancelDLInEULA gives 1-3-2.
                var messageBox = DataLinkedToMessageBox
                    .ToDictionary(x => x[1]?.ToString(), x => x[0]?.ToString());

                // The final ToDictionary throws ArgumentException when a name occurs in more than
                // one source. A new view model class therefore must not share its simple name with
                // any PopupType or MessageBoxType member, and the two enums must not share a
                // member name that both appear in the rows.
                return viewModel
                    .Concat(popup).Concat(messageBox)
                    .ToDictionary(x => x.Key, x => x.Value);
            }
        }

        /// <summary>
        /// Maps an execution-mode option string to its ExeMode. The dictionary has no custom
        /// comparer, so matching is exact and case-sensitive. A string not listed has no entry: the
        /// indexer throws KeyNotFoundException and TryGetValue returns false.
        /// </summary>
        internal static IReadOnlyDictionary<string, ExeMode> ExeModeDictionary { get; } =
            new Dictionary<string, ExeMode>
            {
                [AppConstants.EXEMODE_NORMAL]       = ExeMode.Normal,
                [AppConstants.EXEMODE_DEBUG]        = ExeMode.Debug,
                [AppConstants.EXEMODE_ONLINEAUTO]   = ExeMode.OnlineAuto,
                [AppConstants.EXEMODE_CAPTURE]      = ExeMode.Capture,
                [AppConstants.EXEMODE_SETTING]      = ExeMode.Setting,
                [AppConstants.EXEMODE_ALMSAMPLE]    = ExeMode.AlmSample,
                [AppConstants.EXEMODE_GACAPTURE]    = ExeMode.GaCapture,
            };

        /// <summary>
        /// Gives the class that implements each ExeMode. OnlineAuto is a key but holds null, so
        /// TryGetValue returns true with a null type for it; any code that creates an instance from
        /// this value receives null for that mode. The other six modes each have their own type.
        /// </summary>
        internal static IReadOnlyDictionary<ExeMode, Type> ExeModeTypeDictionary { get; } =
            new Dictionary<ExeMode, Type>
            {
                [ExeMode.Normal]        = typeof(NormalMode),
                [ExeMode.Debug]         = typeof(DebugMode),
                [ExeMode.OnlineAuto]    = null,
                [ExeMode.Capture]       = typeof(CaptureMode),
                [ExeMode.Setting]       = typeof(SettingMode),
                [ExeMode.AlmSample]     = typeof(AlmSampleMode),
                [ExeMode.GaCapture]     = typeof(GaCaptureMode),
            };

        /// <summary>
        /// Maps each recognised parameter name to an ExeParamName. The predicate table below is
        /// keyed by the same enum, so a name and value pair is checked in two steps: the name is
        /// looked up here, then the value goes to that member's predicate. All nineteen
        /// ExeParamName members used here also have a predicate.
        /// </summary>
        internal static IReadOnlyDictionary<string, ExeParamName> ExeParamDictionary { get; } =
            new Dictionary<string, ExeParamName>
            {
                [AppConstants.EXEPARAM_LANGID]                  = ExeParamName.LangID,
                [AppConstants.EXEPARAM_DOTNET_VERSION]          = ExeParamName.DotNetVersion,
                [AppConstants.EXEPARAM_DOTNET_INSTALLTIME]      = ExeParamName.DotNetInstallTime,
                [AppConstants.EXEPARAM_RESIDENCE]               = ExeParamName.Residence,
                [AppConstants.EXEPARAM_LOGINUSERACCOUNT]        = ExeParamName.LoginUserAccount,
                [AppConstants.EXEPARAM_LOGOUT_LISTENER]         = ExeParamName.LogOutListner,
                [AppConstants.EXEPARAM_ALMMODE]                 = ExeParamName.ALMMode,
                [AppConstants.EXEPARAM_GAMODE]                  = ExeParamName.GAMode,
                [AppConstants.EXEPARAM_ONLINEPATH_IN]           = ExeParamName.OnlinePathIn,
                [AppConstants.EXEPARAM_ONLINEPATH_OUT]          = ExeParamName.OnlinePathOut,
                [AppConstants.EXEPARAM_OFFLINEPATH_IN]          = ExeParamName.OfflinePathIn,
                [AppConstants.EXEPARAM_OFFLINEMODE]             = ExeParamName.OfflineMode,
                [AppConstants.EXEPARAM_CHANGETIMEOUT]           = ExeParamName.ChangeTimeout,
                [AppConstants.EXEPARAM_SMARTGSDESKTOPMODE]      = ExeParamName.SmartGSDesktopMode,
                [AppConstants.EXEPARAM_CHANGESUPPORTEDDEVICE]   = ExeParamName.ChangeSupportedDevice,
                [AppConstants.EXEPARAM_TSHARK_ADAPTERNAME]      = ExeParamName.TsharkAdapterName,
                [AppConstants.EXEPARAM_TSHARK_ARGS]             = ExeParamName.TsharkArgs,
                [AppConstants.EXEPARAM_TSHARK_PATH]             = ExeParamName.TsharkPath,
                [AppConstants.EXEPARAM_DEFAULT]                 = ExeParamName.Default,
            };

        /// <summary>
        /// One value check per ExeParamName; a predicate returns true when the value is acceptable.
        /// LangID accepts "1041" but not "abc" or null. DotNetInstallTime parses to an int and
        /// needs it above zero, so "0", "-5" and "x" all fail, since a failed parse leaves intTime
        /// at 0. The bool options accept "true" or "false" in any letter case, and Default accepts
        /// anything, null included. The list checks read static properties declared lower down only
        /// when invoked, after type initialisation, so they see filled lists.
        /// </summary>
        internal static IReadOnlyDictionary<ExeParamName, Predicate<string>> ExeParamNameValueConditionDictionary { get; } =
            new Dictionary<ExeParamName, Predicate<string>>
            {
                [ExeParamName.LangID]               = v => int.TryParse(v, out _),
                [ExeParamName.DotNetVersion]        = v => !string.IsNullOrWhiteSpace(v),
                [ExeParamName.DotNetInstallTime]    = v => { _ = int.TryParse(v, out int intTime); return intTime > 0; },
                [ExeParamName.Residence]            = v => ResidenceValue.Contains(v),
                [ExeParamName.LoginUserAccount]     = v => LoginUserAccountDictionary.Keys?.Contains(v) ?? false,
                [ExeParamName.LogOutListner]        = v => LogOutListnerValueList.Contains(v),
                [ExeParamName.ALMMode]              = v => ALMModeValueList.Contains(v),
                [ExeParamName.GAMode]               = v => GAModeValueList.Contains(v),
                [ExeParamName.OnlinePathIn]         = v => !string.IsNullOrWhiteSpace(v),
                [ExeParamName.OnlinePathOut]        = v => !string.IsNullOrWhiteSpace(v),
                [ExeParamName.OfflinePathIn]        = v => !string.IsNullOrWhiteSpace(v),
                [ExeParamName.OfflineMode]          = v => bool.TryParse(v, out _),
                [ExeParamName.ChangeTimeout]        = v => bool.TryParse(v, out _),
                [ExeParamName.SmartGSDesktopMode]   = v => bool.TryParse(v, out _),
                [ExeParamName.ChangeSupportedDevice]= v => !string.IsNullOrWhiteSpace(v),
                [ExeParamName.TsharkAdapterName]    = v => !string.IsNullOrWhiteSpace(v),
                [ExeParamName.TsharkArgs]           = v => !string.IsNullOrWhiteSpace(v),
                [ExeParamName.TsharkPath]           = v => !string.IsNullOrWhiteSpace(v),
                [ExeParamName.Default]              = v => true,
            };

        /// <summary>
        /// Names the setting key for the eight parameters that have one. Every other ExeParamName
        /// is absent, so for LangID or Residence, for example, the indexer throws
        /// KeyNotFoundException and TryGetValue returns false.
        /// </summary>
        internal static IReadOnlyDictionary<ExeParamName, string> ExeParamSettingDictionary { get; } =
            new Dictionary<ExeParamName, string>
            {
                [ExeParamName.LogOutListner]        = "LogOutListner",
                [ExeParamName.OnlinePathOut]        = "OnlineModePath_Out",
                [ExeParamName.OfflinePathIn]        = "OfflineModePath",
                [ExeParamName.ALMMode]              = "ALMSetting",
                [ExeParamName.GAMode]               = "GASetting",
                [ExeParamName.TsharkAdapterName]    = "TsharkAdapterName",
                [ExeParamName.TsharkArgs]           = "TsharkArgs",
                [ExeParamName.TsharkPath]           = "TsharkPath",
            };

        /// <summary>
        /// Four two-letter area codes. Unlike the read-only tables, this is exposed as a mutable
        /// List. Any code in the assembly can add or remove entries, and the change then holds for
        /// the whole process. A Contains check on it is exact and case-sensitive, so "cn" does not
        /// match "CN".
        /// </summary>
        internal static List<string> AnalyzeProhibitAreaLists { get; } =
            new List<string>
            {
                "CN",
                "IR",
                "SY",
                "KP",
            };

        /// <summary>
        /// Rebuilt on every read: view model type to the use case types it needs. Rows built with
        /// Array.Empty give an empty sequence rather than null, so the result can be enumerated
        /// without a null check. The key is the view model type itself, so a type listed twice in
        /// the row table would make every read throw ArgumentException.
        /// </summary>
        internal static IReadOnlyDictionary<Type, IEnumerable<Type>> ViewModelEvleBexUseCaseTypeDictionary =>
            DataLinkedToViewModel
            .ToDictionary(x => x[1] as Type, x => x[2] as IEnumerable<Type>);

        /// <summary>
        /// View model type to the route navigator type that picks the next screen.
        /// CommonProductsDLCancelingViewModel maps to null. One navigator may serve many screens:
        /// ConnectionSuccessRouteNavigator backs six success view models, and
        /// InductionToTRLRouteNavigator backs both search-fail views.
        /// </summary>
        internal static IReadOnlyDictionary<Type, Type> ViewModelRouteNavigatorTypeDictionary =>
            DataLinkedToViewModel
            .ToDictionary(x => x[1] as Type, x => x[3] as Type);

        /// <summary>
        /// View model class name to screen ID: the same pairs that start the merge in
        /// AllScreenIdDictionary, but without the popup and message box names, so no cross-table
        /// name clash can make it throw.
        /// </summary>
        internal static IReadOnlyDictionary<string, string> ViewModelNameScreenIdDictionary =>
            DataLinkedToViewModel
            .ToDictionary(x => (x[1] as Type)?.Name, x => x[0]?.ToString());

        /// <summary>
        /// Keys are the boxed PopupType values themselves, not their names, so a lookup must pass
        /// the enum value. A boxed enum equals only a value of the same enum type, so a
        /// MessageBoxType with the same underlying number will not match. Unlike
        /// PopupTypeDictionary, there is no type filter here, and both empty-ID popups are
        /// included.
        /// </summary>
        internal static IReadOnlyDictionary<object, string> PopupScreenIdDictionary =>
            DataLinkedToPopup
            .ToDictionary(x => x[1], x => x[0]?.ToString());

        /// <summary>
        /// Message box counterpart of the previous map, keyed by boxed MessageBoxType values and
        /// rebuilt on every read.
        /// </summary>
        internal static IReadOnlyDictionary<object, string> MessageBoxScreenIdDictionary =>
            DataLinkedToMessageBox
            .ToDictionary(x => x[1], x => x[0]?.ToString());

        /// <summary>
        /// The accepted values of the login account parameter and the AccountType each one selects.
        /// The LoginUserAccount predicate accepts exactly these two keys, compared
        /// case-sensitively.
        /// </summary>
        internal static IReadOnlyDictionary<string, AccountType> LoginUserAccountDictionary { get; } =
            new Dictionary<string, AccountType>
            {
                [AppConstants.EXEPARAM_LOGINUSERACCOUNT_VALUE_ADMIN]    = AccountType.Admin,
                [AppConstants.EXEPARAM_LOGINUSERACCOUNT_VALUE_STANDARD] = AccountType.Standard,
            };

        /// <summary>
        /// Download kind to the folder name used for it. Folder strings are written out rather than
        /// taken from the enum, so SMARTGS gives "SmartGS" and SEND_DETAILS gives "SendDetails". A
        /// kind not listed has no entry.
        /// </summary>
        public IReadOnlyDictionary<Prop.DLProcessType, string> DLProcessTypeFolderDictionary { get; }
            = new Dictionary<Prop.DLProcessType, string>
            {
                [Prop.DLProcessType.LATEST_XML]         = "LATEST_XML",
                [Prop.DLProcessType.APP_XML]            = "APP_XML",
                [Prop.DLProcessType.APP_MODULE]         = "APP_MODULE",
                [Prop.DLProcessType.SMARTGS]            = "SmartGS",
                [Prop.DLProcessType.SEND_DETAILS]       = "SendDetails",
            };

        /// <summary>
        /// App codes listed as required. Each of the three is also a key of DriverAppDictionary, so
        /// a lookup there succeeds for every required code.
        /// </summary>
        public IReadOnlyList<string> RequiredAppList { get; }
            = new List<string>
            {
                "MD__",
                "PD__",
                "PD68",
            };

        /// <summary>
        /// App codes listed to be ignored. Neither code is in RequiredAppList or
        /// DriverAppDictionary.
        /// </summary>
        public IReadOnlyList<string> IgnoreAppList { get; }
            = new List<string>
            {
                "NSPH",
                "AWI_",
            };

        /// <summary>
        /// Maps a driver app code to one of two type strings, with PD__ and PD68 sharing the same
        /// one. Codes not listed, including both in IgnoreAppList, have no entry.
        /// </summary>
        public IReadOnlyDictionary<string, string> DriverAppDictionary { get; }
            = new Dictionary<string, string>
            {
                ["MD__"] = "MFP",
                ["PD__"] = "SFP",
                ["PD68"] = "SFP",
            };

        /// <summary>
        /// Culture name to a language name string, covering 34 cultures. Keys use the
        /// language-region form, and the default comparer is case-sensitive, so "en-US" gives
        /// English while "en-us" or plain "en" finds nothing. Values are used as written, including
        /// "Rumanian" for ro-RO and underscores in the two Chinese names.
        /// </summary>
        public IReadOnlyDictionary<string, string> ESPIniPathDictionary { get; }
            = new Dictionary<string, string>
            {
                ["ja-JP"] = "Japanese",
                ["en-US"] = "English",
                ["fr-FR"] = "French",
                ["de-DE"] = "German",
                ["it-IT"] = "Italian",
                ["es-ES"] = "Spanish",
                ["pt-BR"] = "Portuguese",
                ["nl-NL"] = "Dutch",
                ["da-DK"] = "Danish",
                ["nb-NO"] = "Norwegian",
                ["sv-SE"] = "Swedish",
                ["fi-FI"] = "Finnish",
                ["el-GR"] = "Greek",
                ["pl-PL"] = "Polish",
                ["cs-CZ"] = "Czech",
                ["ru-RU"] = "Russian",
                ["hu-HU"] = "Hungarian",
                ["tr-TR"] = "Turkish",
                ["ar-SA"] = "Arabic",
                ["hr-HR"] = "Croatian",
                ["et-EE"] = "Estonian",
                ["lv-LV"] = "Latvian",
                ["lt-LT"] = "Lithuanian",
                ["sl-SI"] = "Slovenian",
                ["uk-UA"] = "Ukrainian",
                ["sk-SK"] = "Slovak",
                ["ro-RO"] = "Rumanian",
                ["bg-BG"] = "Bulgarian",
                ["zh-CN"] = "Simplified_Chinese",
                ["zh-TW"] = "Traditional_Chinese",
                ["ko-KR"] = "Korean",
                ["th-TH"] = "Thai",
                ["id-ID"] = "Indonesian",
                ["vi-VN"] = "Vietnamese",
            };

        /// <summary>
        /// Three-letter country codes to one of four region strings: europe, asia, america or
        /// oceania. The grouping is this table's own; entries further down, such as EGY, KEN and
        /// ZAF, also map to europe, and there is no fifth region. An unlisted code throws on the
        /// indexer. Because these tables use index initialisers, a repeated key would overwrite the
        /// earlier value silently instead of throwing, so a duplicate added here would go
        /// unnoticed.
        /// </summary>
        public IReadOnlyDictionary<string, string> RegidenceDictionary { get; }
            = new Dictionary<string, string>
            {
                ["AUT"] = "europe",
                ["BEL"] = "europe",
                ["BGR"] = "europe",
                ["HRV"] = "europe",
                ["CYP"] = "europe",
                ["CZE"] = "europe",
                ["DNK"] = "europe",
                ["EST"] = "europe",
                ["FIN"] = "europe",
                ["FRA"] = "europe",
                ["DEU"] = "europe",
                ["GRC"] = "europe",
                ["HUN"] = "europe",
                ["ISL"] = "europe",
                ["IRL"] = "europe",
                ["ISR"] = "europe",
                ["ITA"] = "europe",
                ["LVA"] = "europe",
                ["LIE"] = "europe",
                ["LTU"] = "europe",
                ["LUX"] = "europe",
                ["MLT"] = "europe",
                ["NLD"] = "europe",
                ["NOR"] = "europe",
                ["POL"] = "europe",
                ["PRT"] = "europe",
                ["ROU"] = "europe",
                ["SVK"] = "europe",
                ["SVN"] = "europe",
                ["ESP"] = "europe",
                ["SWE"] = "europe",
                ["CHE"] = "europe",
                ["TUR"] = "europe",
                ["GBR"] = "europe",
                ["AUS"] = "oceania",
                ["NZL"] = "oceania",
                ["HKG"] = "asia",
                ["IND"] = "asia",
                ["IDN"] = "asia",
                ["MAC"] = "asia",
                ["MYS"] = "asia",
                ["PHL"] = "asia",
                ["SGP"] = "asia",
                ["THA"] = "asia",
                ["VNM"] = "asia",
                ["TWN"] = "asia",
                ["ARG"] = "america",
                ["BRA"] = "america",
                ["CHL"] = "america",
                ["COL"] = "america",
                ["DMA"] = "america",
                ["CUW"] = "america",
                ["DOM"] = "america",
                ["ECU"] = "america",
                ["MEX"] = "america",
                ["NIC"] = "america",
                ["PAN"] = "america",
                ["PRY"] = "america",
                ["PER"] = "america",
                ["KNA"] = "america",
                ["VCT"] = "america",
                ["SXM"] = "america",
                ["URY"] = "america",
                ["VEN"] = "america",
                ["BHR"] = "europe",
                ["BLR"] = "europe",
                ["EGY"] = "europe",
                ["IRN"] = "europe",
                ["IRQ"] = "europe",
                ["JOR"] = "europe",
                ["KAZ"] = "europe",
                ["KEN"] = "europe",
                ["KWT"] = "europe",
                ["MAR"] = "europe",
                ["NAM"] = "europe",
                ["NGA"] = "europe",
                ["OMN"] = "europe",
                ["QAT"] = "europe",
                ["RUS"] = "europe",
                ["SAU"] = "europe",
                ["ZAF"] = "europe",
                ["ARE"] = "europe",
                ["UKR"] = "europe",
                ["JPN"] = "asia",
                ["KOR"] = "asia",
                ["USA"] = "america",
                ["CHN"] = "asia",
                ["CAN"] = "america",
            };

        /// <summary>
        /// Only two numeric string keys have a sub-language value, "2052" giving "2" and "1028"
        /// giving "1". Keys are strings, so an int must be converted to a string first, and any
        /// other value has no entry.
        /// </summary>
        public IReadOnlyDictionary<string, string> AppInstallSubLangDictionary  { get; }
            = new Dictionary<string, string>
            {
                ["2052"] = "2",
                ["1028"] = "1",
            };

        /// <summary>
        /// Manual page parameters for three manual types. The values are already percent-encoded,
        /// with %2F standing for a slash, so they go into a URL as they are. Encoding them again
        /// would turn %2F into %252F and point at a different path.
        /// </summary>
        public IReadOnlyDictionary<ViewProp.WebManualType, string> CTNParamDictionary { get; }
            = new Dictionary<ViewProp.WebManualType, string>
            {
                [ViewProp.WebManualType.WEB_NWTrouble] = "NTR%2Fntr_t_01_r.html",
                [ViewProp.WebManualType.WEB_ChangePCSsid] = "NetworkConfig%2Fnwssid.html",
                [ViewProp.WebManualType.WEB_UnknownPassword] = "NetworkConfig%2Fnwssidpass.html",
            };

        /// <summary>
        /// FNC parameter for 22 manual types. Each value is the manual's FNC name written out, so
        /// renaming an enum member leaves these strings unchanged. WEB_NWTrouble, WEB_ChangePCSsid
        /// and WEB_UnknownPassword also have entries in CTNParamDictionary.
        /// </summary>
        public IReadOnlyDictionary<ViewProp.WebManualType, string> FNCParamDictionary { get; }
            = new Dictionary<ViewProp.WebManualType, string>
            {
                [ViewProp.WebManualType.WEB_Interface] = "MTSU_IFHELP",
                [ViewProp.WebManualType.WEB_USBConnection] = "MTSU_USB",
                [ViewProp.WebManualType.WEB_TUTOCls] = "MTSU_TRL_CABLELESS",
                [ViewProp.WebManualType.WEB_TUTOManual] = "MTSU_TRL_WLAN",
                [ViewProp.WebManualType.WEB_TUTOWired] = "MTSU_TRL_WIRED",
                [ViewProp.WebManualType.WEB_SerialNumber] = "MTSU_RUI_PASS",
                [ViewProp.WebManualType.WEB_IPSearch] = "MTSU_IPADDR",
                [ViewProp.WebManualType.WEB_IPSearchError] = "MTSU_IPADDR_ERR",
                [ViewProp.WebManualType.WEB_NWTrouble] = "MTSU_NTR",
                [ViewProp.WebManualType.WEB_DesktopShortcut] = "MTSU_UF2_DESKTOP",
                [ViewProp.WebManualType.WEB_StartMenuManual] = "MTSU_MANUAL_STARTMENU",
                [ViewProp.WebManualType.WEB_StartMenuLearnMorePrinter] = "MTSU_UF2_MENU",
                [ViewProp.WebManualType.WEB_StartMenuAppDL] = "MTSU_START_APP",
                [ViewProp.WebManualType.WEB_GAOptout] = "MTSU_OPTOUT",
                [ViewProp.WebManualType.WEB_UnsupportedDevice] = "MTSU_UNSUPPORTED",
                [ViewProp.WebManualType.WEB_SGSError] = "MTSU_SGS_FAILED_WGS",
                [ViewProp.WebManualType.WEB_CheckPower] = "MTSU_POWER",
                [ViewProp.WebManualType.WEB_ChangePCSsid] = "MTSU_NWCONF",
                [ViewProp.WebManualType.WEB_UnknownPassword] = "MTSU_NWCONF2",
                [ViewProp.WebManualType.WEB_SGSPrinterError] = "MTSU_SGS_FAILED_ERR",
                [ViewProp.WebManualType.WEB_InitialSetupError] = "MTSU_ERR",
                [ViewProp.WebManualType.WEB_WebGSAfterCLSFail] = "MTSU_CLS_FAILED_WGS",
            };

        /// <summary>
        /// Manual types listed for the CTV parameter: 18 of the 22 types in FNCParamDictionary.
        /// WEB_StartMenuAppDL, WEB_ChangePCSsid, WEB_UnknownPassword and WEB_WebGSAfterCLSFail are
        /// not in it.
        /// Membership is a linear Contains over the list.
        /// </summary>
        public IReadOnlyList<ViewProp.WebManualType> SetCTVParamLists { get; }
            = new List<ViewProp.WebManualType>
            {
                ViewProp.WebManualType.WEB_Interface,
                ViewProp.WebManualType.WEB_USBConnection,
                ViewProp.WebManualType.WEB_TUTOCls,
                ViewProp.WebManualType.WEB_TUTOManual,
                ViewProp.WebManualType.WEB_TUTOWired,
                ViewProp.WebManualType.WEB_SerialNumber,
                ViewProp.WebManualType.WEB_IPSearch,
                ViewProp.WebManualType.WEB_IPSearchError,
                ViewProp.WebManualType.WEB_NWTrouble,
                ViewProp.WebManualType.WEB_DesktopShortcut,
                ViewProp.WebManualType.WEB_StartMenuManual,
                ViewProp.WebManualType.WEB_StartMenuLearnMorePrinter,
                ViewProp.WebManualType.WEB_GAOptout,
                ViewProp.WebManualType.WEB_UnsupportedDevice,
                ViewProp.WebManualType.WEB_SGSError,
                ViewProp.WebManualType.WEB_CheckPower,
                ViewProp.WebManualType.WEB_SGSPrinterError,
                ViewProp.WebManualType.WEB_InitialSetupError,
            };

        /// <summary>
        /// Redirect kind to FNC value. Both learn-more kinds give MTSU_WM and both dashboard kinds
        /// give DBOARD, so this table alone cannot tell an EISR case from a plain one;
        /// CHAParamDictionary keeps them apart.
        /// </summary>
        public IReadOnlyDictionary<ViewProp.WebManualRedirectType, string> FNCRedirectParamDictionary { get; }
            = new Dictionary<ViewProp.WebManualRedirectType, string>
            {
                [ViewProp.WebManualRedirectType.WEB_LearnMorePrinter] = "MTSU_WM",
                [ViewProp.WebManualRedirectType.WEB_LearnMorePrinterViaEISR] = "MTSU_WM",
                [ViewProp.WebManualRedirectType.WEB_DashBoard] = "DBOARD",
                [ViewProp.WebManualRedirectType.WEB_DashBoardViaEISR] = "DBOARD",
            };

        /// <summary>
        /// Redirect kind to CHA value. Unlike the FNC table, each of the four kinds gets its own
        /// string, e.g. WEB_LearnMorePrinter gives UF2_EXIT_ONLINE and WEB_DashBoardViaEISR gives
        /// MS_EISR.
        /// </summary>
        public IReadOnlyDictionary<ViewProp.WebManualRedirectType, string> CHAParamDictionary { get; }
        = new Dictionary<ViewProp.WebManualRedirectType, string>
        {
            [ViewProp.WebManualRedirectType.WEB_LearnMorePrinter] = "UF2_EXIT_ONLINE",
            [ViewProp.WebManualRedirectType.WEB_LearnMorePrinterViaEISR] = "UF2_EXIT_EISR",
            [ViewProp.WebManualRedirectType.WEB_DashBoard] = "MS_EXIT",
            [ViewProp.WebManualRedirectType.WEB_DashBoardViaEISR] = "MS_EISR",
        };

        /// <summary>
        /// App use case type to the core use case type it wraps; the factories build the use cases
        /// from this and the three tables below.
        /// </summary>
        public IReadOnlyDictionary<Type, Type> UseCaseTypeDictionary { get; }
            = new Dictionary<Type, Type>
            {
                [typeof(EvleBexConnectionUseCase)]          = typeof(ConnectionUseCase),
                [typeof(EvleBexDriverSetupUseCase)]         = typeof(DriverSetupUseCase),
                [typeof(EvleBexInitialSetupUseCase)]        = typeof(InitialSetupUseCase),
                [typeof(EvleBexOnlineProcessUseCase)]       = typeof(OnlineProcessUseCase),
                [typeof(EvleBexAddonPreparationUseCase)]    = typeof(AddonPreparationUseCase),
                [typeof(EvleBexMyPreparationUseCase)]       = typeof(MyPreparationUseCase),
            };

        /// <summary>
        /// Core use case type to the service types passed to its constructor. Nothing chooses the
        /// ...ForUserAuthority services by account, so the plain test print and web manual
        /// services are listed.
        /// </summary>
        public IReadOnlyDictionary<Type, IEnumerable<Type>> UseCaseServiceTypeDictionary { get; }
            = new Dictionary<Type, IEnumerable<Type>>
            {
                [typeof(OnlineProcessUseCase)]      = new[] { typeof(LatestProcessService), typeof(ApplicationDLProcessService) },
                [typeof(ConnectionUseCase)]         = new[] { typeof(CablelessSetupService), typeof(SnmpLanSearchService), typeof(UsbSearchService), typeof(WebManualService) },
                [typeof(DriverSetupUseCase)]        = new[] { typeof(DriverSetupService), typeof(DefaultPrinterService), typeof(TestPrintService), typeof(AppInfoRegisterService), typeof(SnmpLanSearchService) },
                [typeof(InitialSetupUseCase)]       = new[] { typeof(SmartGSDLProcessService), typeof(SmartGSService), typeof(PrinterCommunicationService), typeof(GetDeviceStatusService), typeof(WebManualService) },
                [typeof(AddonPreparationUseCase)]   = new[] { typeof(AppInstallService), typeof(AppExecuteService), typeof(AppInfoRegisterService), typeof(WebManualService) },
                [typeof(MyPreparationUseCase)]      = new[] { typeof(AppInfoRegisterService), typeof(AppInstallService), typeof(WebManualService) },
            };

        /// <summary>
        /// Service type to the DLL wrapper types passed to its constructor. The wrappers of the
        /// printer and network libraries are their stand-ins (Selnevel.IJ.Setup.Stubs); cnwidss is
        /// the managed wrapper over its native library.
        /// </summary>
        public IReadOnlyDictionary<Type, IEnumerable<Type>> ServiceDllWrapperTypeDictionary { get; }
            = new Dictionary<Type, IEnumerable<Type>>
            {
                [typeof(AppExecuteService)]                 = new[] { typeof(CnwwapiWrapper), typeof(SetupHelperWrapper) },
                [typeof(AppInfoRegisterService)]            = new[] { typeof(CnwwapiWrapper), typeof(CnwidssWrapper) },
                [typeof(AppInstallService)]                 = new[] { typeof(CnwwapiWrapper) },
                [typeof(ApplicationDLProcessService)]       = new[] { typeof(CnwhdlWrapper) },
                [typeof(CablelessSetupService)]             = new[] { typeof(CnwidifWrapper), typeof(CnwidssWrapper), typeof(CnwwapiWrapper) },
                [typeof(DefaultPrinterService)]             = new[] { typeof(CnwwapiWrapper) },
                [typeof(DriverSetupService)]                = new[] { typeof(CnwiimmWrapper) },
                [typeof(GetDeviceStatusService)]            = new[] { typeof(Cnmpu2Wrapper), typeof(Cnmpu3Wrapper), typeof(CnclxmlWrapper) },
                [typeof(LatestProcessService)]              = new[] { typeof(CnwhdlWrapper), typeof(CnwwapiWrapper) },
                [typeof(PrinterCommunicationService)]       = new[] { typeof(Cnmpu2Wrapper), typeof(Cnmpu3Wrapper), typeof(CnclxmlWrapper) },
                [typeof(SmartGSDLProcessService)]           = new[] { typeof(CnwhdlWrapper) },
                [typeof(SmartGSService)]                    = new[] { typeof(Cnmpu2Wrapper), typeof(Cnmpu3Wrapper), typeof(CnclxmlWrapper) },
                [typeof(SnmpLanSearchService)]              = new[] { typeof(CnwidsdWrapper) },
                [typeof(TestPrintService)]                  = new[] { typeof(CnwwapiWrapper) },
                [typeof(UsbSearchService)]                  = new[] { typeof(CnwiiusWrapper), typeof(Cnmpu3Wrapper), typeof(CnwwapiWrapper) },
                [typeof(WebManualService)]                  = new[] { typeof(CnwwapiWrapper) },
            };

        /// <summary>
        /// DLL wrapper type to its constructor arguments; a wrapper not listed is built without
        /// arguments, and every wrapper above is.
        /// </summary>
        public IReadOnlyDictionary<Type, IEnumerable<object>> DllWrapperArgsDictionary { get; }
            = new Dictionary<Type, IEnumerable<object>>();

        /// <summary>
        /// Allowed values of the residence parameter, checked by its predicate with an exact,
        /// case-sensitive List match. Being private, these lists are read only through the
        /// predicates above.
        /// </summary>
        private static IReadOnlyList<string> ResidenceValue { get; } =
            new List<string>
            {
                AppConstants.EXEPARAM_RESIDENCE_VALUE_AMERICA,
                AppConstants.EXEPARAM_RESIDENCE_VALUE_ASIA,
                AppConstants.EXEPARAM_RESIDENCE_VALUE_EUROPE,
                AppConstants.EXEPARAM_RESIDENCE_VALUE_OCEANIA,
            };

        /// <summary>
        /// Allowed values of the log-out listener parameter; any other string makes its predicate
        /// return false.
        /// </summary>
        private static IReadOnlyList<string> LogOutListnerValueList { get; } =
            new List<string>
            {
                AppConstants.EXEPARAM_LOGOUT_LISTENER_VALUE_CMD,
                AppConstants.EXEPARAM_LOGOUT_LISTENER_VALUE_FILE,
                AppConstants.EXEPARAM_LOGOUT_LISTENER_VALUE_VSCMD,
            };

        /// <summary>
        /// Allowed values of the ALM mode parameter, three choices.
        /// </summary>
        private static IReadOnlyList<string> ALMModeValueList { get; } =
            new List<string>
            {
                AppConstants.EXEPARAM_ALMMODE_VALUE_FILE,
                AppConstants.EXEPARAM_ALMMODE_VALUE_NONE,
                AppConstants.EXEPARAM_ALMMODE_VALUE_FILE_FORCE,
            };

        /// <summary>
        /// Allowed values of the GA mode parameter, four choices against three for ALM mode.
        /// </summary>
        private static IReadOnlyList<string> GAModeValueList { get; } =
            new List<string>
            {
                AppConstants.EXEPARAM_GAMODE_VALUE_FILE,
                AppConstants.EXEPARAM_GAMODE_VALUE_NONE,
                AppConstants.EXEPARAM_GAMODE_VALUE_SEND,
                AppConstants.EXEPARAM_GAMODE_VALUE_SENDDEBUG,
            };

        /// <summary>
        /// Rows of four cells: [0] screen ID, [1] view model type, [2] use case types, [3] route
        /// navigator type or null. The cells are untyped, so a row with cells out of order still
        /// compiles and only shows up as null values from the as casts or as wrong keys. Row order
        /// has no effect on the derived maps. A view model type may appear only once, and its
        /// simple name must not match a popup or message box enum name. Screen IDs may repeat, as
        /// 2-5-6, 3-5-5 and 3-8-1 do.
        /// </summary>
        private static readonly IEnumerable<object[]> DataLinkedToViewModel = new List<object[]>
        {
            new object[] { "1-1-1", typeof(WelcomeViewModel),                               new [] { typeof(EvleBexMyPreparationUseCase) }, typeof(WelcomeRouteNavigator) },
            new object[] { "1-2-1", typeof(CommonProductsDLViewModel),                      new [] { typeof(EvleBexOnlineProcessUseCase), typeof(EvleBexMyPreparationUseCase) }, typeof(CommonProductsDLRouteNavigator) },
            new object[] { "1-2-2", typeof(CommonProductsDLCancelingViewModel),             new [] { typeof(EvleBexOnlineProcessUseCase) }, null },
            new object[] { "1-3-1", typeof(EulaViewModel),                                  new [] { typeof(EvleBexMyPreparationUseCase) }, typeof(EulaRouteNavigator) },
            new object[] { "1-4-1", typeof(SendingInfoDetailsViewModel),                    new [] { typeof(EvleBexMyPreparationUseCase) }, typeof(SendingInfoDetailsRouteNavigator) },
            new object[] { "1-4-6", typeof(SendingInfoDetailsForCNViewModel),               new [] { typeof(EvleBexMyPreparationUseCase) }, typeof(SendingInfoDetailsRouteNavigator) },
            new object[] { "1-4-8", typeof(EspInstallViewModel),                            new [] { typeof(EvleBexMyPreparationUseCase) }, typeof(EspInstallRouteNavigator) },
            new object[] { "1-5-3", typeof(CheckLocationServiceViewModel),                  new [] { typeof(EvleBexConnectionUseCase) }, typeof(CheckLocationServiceRouteNavigator) },
            new object[] { "2-1-1", typeof(CheckPowerSupplyViewModel),                      new [] { typeof(EvleBexConnectionUseCase) }, typeof(CheckPowerSupplyRouteNavigator) },
            new object[] { "2-1-2", typeof(WirelessNicEnableViewModel),                     new [] { typeof(EvleBexConnectionUseCase) }, typeof(WirelessNicEnableRouteNavigator) },
            new object[] { "2-2-1", typeof(SearchFullPrinterViewModel),                     new [] { typeof(EvleBexConnectionUseCase) }, typeof(SearchFullPrinterRouteNavigator) },
            new object[] { "2-3-1", typeof(SearchFullPrinterSuccessViewModel),              new [] { typeof(EvleBexConnectionUseCase) }, typeof(SearchFullPrinterSuccessRouteNavigator) },
            new object[] { "2-2-2", typeof(SearchWirelessPrinterViewModel),                 new [] { typeof(EvleBexConnectionUseCase) }, typeof(SearchWirelessPrinterRouteNavigator) },
            new object[] { "2-3-2", typeof(SearchWirelessPrinterSuccessViewModel),          new [] { typeof(EvleBexConnectionUseCase) }, typeof(SearchWirelessPrinterSuccessRouteNavigator) },
            new object[] { "2-2-4", typeof(SearchTargetWirelessPrinterViewModel),           new [] { typeof(EvleBexConnectionUseCase) }, typeof(SearchTargetWirelessPrinterRouteNavigator) },
            new object[] { "2-3-11", typeof(SearchTargetWirelessPrinterSuccessViewModel),   Array.Empty<Type>(), typeof(ConnectionSuccessRouteNavigator) },
            new object[] { "2-2-3", typeof(SearchWiredPrinterViewModel),                    new [] { typeof(EvleBexConnectionUseCase) }, typeof(SearchWiredPrinterRouteNavigator) },
            new object[] { "2-3-3", typeof(SearchWiredPrinterSuccessViewModel),             new [] { typeof(EvleBexConnectionUseCase) }, typeof(SearchWiredPrinterSuccessRouteNavigator) },
            new object[] { "2-2-5", typeof(SearchTargetWiredPrinterViewModel),              new [] { typeof(EvleBexConnectionUseCase) }, typeof(SearchTargetWiredPrinterRouteNavigator) },
            new object[] { "2-3-12", typeof(SearchTargetWiredPrinterSuccessViewModel),      Array.Empty<Type>(), typeof(ConnectionSuccessRouteNavigator) },
            new object[] { "2-4-1", typeof(SearchWirelessPrinterFailViewModel),             new [] { typeof(EvleBexConnectionUseCase) }, typeof(InductionToTRLRouteNavigator) },
            new object[] { "2-4-2", typeof(SearchWiredPrinterFailViewModel),                new [] { typeof(EvleBexConnectionUseCase) }, typeof(InductionToTRLRouteNavigator) },
            new object[] { "2-5-6", typeof(PrinterInfoDLAfterCLSInductionNoContinueViewModel), new [] { typeof(EvleBexOnlineProcessUseCase), typeof(EvleBexConnectionUseCase) }, typeof(PrinterInfoDLAfterCLSInductionNoContinueRouteNavigator) },
            new object[] { "2-5-6", typeof(PrinterInfoDLAfterCLSInductionViewModel),       new [] { typeof(EvleBexOnlineProcessUseCase), typeof(EvleBexConnectionUseCase) }, typeof(PrinterInfoDLAfterCLSInductionRouteNavigator) },
            new object[] { "2-5-5", typeof(PrinterInfoDLViewModel),                         new [] { typeof(EvleBexOnlineProcessUseCase), typeof(EvleBexConnectionUseCase) }, typeof(PrinterInfoDLRouteNavigator) },
            new object[] { "2-5-1", typeof(SelectIFForUniqueProductsViewModel),             new [] { typeof(EvleBexConnectionUseCase) }, typeof(SelectIFForUniqueProductsRouteNavigator) },
            new object[] { "2-5-3", typeof(SelectIFForWirelessViewModel),                   new [] { typeof(EvleBexConnectionUseCase) }, typeof(SelectIFForWirelessRouteNavigator) },
            new object[] { "2-5-2", typeof(SelectIFForCommonProductsViewModel),             new [] { typeof(EvleBexConnectionUseCase) }, typeof(SelectIFForCommonProductsRouteNavigator) },
            new object[] { "2-5-11", typeof(SelectIFForWirelessDirectViewModel),            new [] { typeof(EvleBexConnectionUseCase) }, typeof(SelectIFForWirelessRouteNavigator) },
            new object[] { "2-5-12", typeof(InductionLocationServiceViewModel),             new [] { typeof(EvleBexConnectionUseCase) }, typeof(InductionLocationServiceRouteNavigator) },
            new object[] { "2-5-14", typeof(WirelessRouterCheckViewModel),                  new [] { typeof(EvleBexConnectionUseCase) }, typeof(WirelessRouterCheckRouteNavigator) },
            new object[] { "2-6-1", typeof(WaitConnectUSBViewModel),                        new [] { typeof(EvleBexConnectionUseCase) }, typeof(WaitConnectUSBRouteNavigator) },
            new object[] { "2-6-2", typeof(DetectUSBDeviceViewModel),                       new [] { typeof(EvleBexConnectionUseCase) }, typeof(ConnectionSuccessRouteNavigator) },
            new object[] { "2-7-1", typeof(CLSConnectionViewModel),                         new [] { typeof(EvleBexConnectionUseCase) }, typeof(CLSConnectionRouteNavigator) },
            new object[] { "2-7-5", typeof(CLSSendSettingsViewModel),                       new [] { typeof(EvleBexConnectionUseCase) }, typeof(CLSSendSettingsRouteNavigator) },
            new object[] { "2-7-6", typeof(SearchPrinterAfterCLSViewModel),                 new [] { typeof(EvleBexConnectionUseCase) }, typeof(SearchPrinterAfterCLSRouteNavigator) },
            new object[] { "2-7-6", typeof(SearchPrinterAfterCLSWithPrinterRebootViewModel), new [] { typeof(EvleBexConnectionUseCase) }, typeof(SearchPrinterAfterCLSWithPrinterRebootRouteNavigator) },
            new object[] { "2-7-7", typeof(CLSDisconnectViewModel),                         new [] { typeof(EvleBexConnectionUseCase) }, typeof(CLSDisconnectRouteNavigator) },
            new object[] { "2-7-8", typeof(CLSConnectionSuccessViewModel),                  new [] { typeof(EvleBexConnectionUseCase) }, typeof(ConnectionSuccessRouteNavigator) },
            new object[] { "2-7-9", typeof(CLSFailViewModel),                               new [] { typeof(EvleBexConnectionUseCase) }, typeof(CLSFailRouteNavigator) },
            new object[] { "2-7-13", typeof(CLSChangePCSsidViewModel),                      new [] { typeof(EvleBexConnectionUseCase) }, typeof(CLSChangePCSsidRouteNavigator) },
            new object[] { "2-7-14", typeof(CLSSearchPrinterAfterChangePCSsidViewModel),    new [] { typeof(EvleBexConnectionUseCase) }, typeof(CLSSearchPrinterAfterChangePCSsidRouteNavigator) },
            new object[] { "2-7-16", typeof(CLSReturnPCSsidViewModel),                      new [] { typeof(EvleBexConnectionUseCase) }, typeof(CLSReturnPCSsidRouteNavigator) },
            new object[] { "2-7-17", typeof(CLSConnectWithWifiProfileViewModel),            new [] { typeof(EvleBexConnectionUseCase) }, typeof(CLSConnectWithWifiProfileRouteNavigator) },
            new object[] { "2-7-18", typeof(CLSFailAfterReturnPCSsidViewModel),             new [] { typeof(EvleBexConnectionUseCase) }, typeof(CLSFailRouteNavigator) },
            new object[] { "2-7-19", typeof(CLSSendSettingsViaSelectSsidViewModel),         new [] { typeof(EvleBexConnectionUseCase) }, typeof(CLSSendSettingsViaSelectSsidRouteNavigator) },
            new object[] { "2-7-20", typeof(SearchPrinterAfterCLSViaSelectSsidViewModel),   new [] { typeof(EvleBexConnectionUseCase) }, typeof(SearchPrinterAfterCLSViaSelectSsidRouteNavigator) },
            new object[] { "2-7-20", typeof(SearchPrinterAfterCLSViaSelectSsidWithPrinterRebootViewModel), new [] { typeof(EvleBexConnectionUseCase) }, typeof(SearchPrinterAfterCLSViaSelectSsidWithPrinterRebootRouteNavigator) },
            new object[] { "2-8-2", typeof(WCKeyPushInstructionViewModel),                  new [] { typeof(EvleBexConnectionUseCase) }, typeof(SearchCLSBackgroundRouteNavigator) },
            new object[] { "2-8-3", typeof(WebTRLCLSViewModel),                             new [] { typeof(EvleBexConnectionUseCase) }, typeof(SearchCLSBackgroundRouteNavigator) },
            new object[] { "2-8-4", typeof(WebTRLManualViewModel),                          new [] { typeof(EvleBexConnectionUseCase) }, typeof(WebTRLManualRouteNavigator) },
            new object[] { "2-8-5", typeof(WebTRLManualWithBackButtonViewModel),            new [] { typeof(EvleBexConnectionUseCase) }, typeof(WebTRLManualRouteNavigator) },
            new object[] { "2-8-6", typeof(WebTRLWiredViewModel),                           new [] { typeof(EvleBexConnectionUseCase) }, typeof(WebTRLWiredRouteNavigator) },
            new object[] { "2-8-7", typeof(WCKeyCheckViewModel),                            new [] { typeof(EvleBexConnectionUseCase) }, typeof(WCKeyCheckRouteNavigator) },
            new object[] { "2-8-8", typeof(WebTRLManualWithSelectIFViewModel),              new [] { typeof(EvleBexConnectionUseCase) }, typeof(WebTRLManualWithSelectIFRouteNavigator) },
            new object[] { "2-9-1", typeof(InputIPAddressViewModel),                        new [] { typeof(EvleBexConnectionUseCase) }, typeof(InputIPAddressRouteNavigator) },
            new object[] { "2-9-2", typeof(SearchPrinterWithIPAddressViewModel),            new [] { typeof(EvleBexConnectionUseCase) }, typeof(SearchPrinterWithIPAddressRouteNavigator) },
            new object[] { "2-9-5", typeof(SearchPrinterWithIPAddressSuccessViewModel),     new [] { typeof(EvleBexConnectionUseCase) }, typeof(ConnectionSuccessRouteNavigator) },
            new object[] { "2-10-1", typeof(ConnectionCheckForNWPrinterViewModel),          new [] { typeof(EvleBexConnectionUseCase) }, typeof(ConnectionCheckForNWPrinterRouteNavigator) },
            new object[] { "2-10-2", typeof(ConnectionCheckForUSBPrinterViewModel),         new [] { typeof(EvleBexConnectionUseCase) }, typeof(SearchSelectedUSBPrinterRouteNavigator) },
            new object[] { "2-10-3", typeof(ConnectionCheckForNWPrinterSuccessViewModel),   new [] { typeof(EvleBexConnectionUseCase) }, typeof(ConnectionSuccessRouteNavigator) },
            new object[] { "2-12-1", typeof(GetDeviceStatusForInitialSetupViewModel),       new [] { typeof(EvleBexConnectionUseCase), typeof(EvleBexInitialSetupUseCase) }, typeof(GetDeviceStatusForInitialSetupRouteNavigator) },
            new object[] { "2-12-2", typeof(SmartGSViaUsbDownloadViewModel),                new [] { typeof(EvleBexConnectionUseCase), typeof(EvleBexInitialSetupUseCase) }, typeof(SmartGSViaUsbDownloadRouteNavigator) },
            new object[] { "2-12-3", typeof(SmartGSViaUsbStarterViewModel),                 Array.Empty<Type>(), typeof(SmartGSViaUsbStarterRouteNavigator) },
            new object[] { "2-12-4", typeof(SmartGSViaUsbViewModel),                        new [] { typeof(EvleBexInitialSetupUseCase) }, typeof(SmartGSViaUsbRouteNavigator) },
            new object[] { "2-12-6", typeof(SmartGSViaUsbCompleteViewModel),                new [] { typeof(EvleBexConnectionUseCase), typeof(EvleBexInitialSetupUseCase) }, typeof(SmartGSViaUsbCompleteRouteNavigator) },
            new object[] { "3-1-1", typeof(UniqueProductsDLViewModel),                      new [] { typeof(EvleBexOnlineProcessUseCase) }, typeof(UniqueProductsDLRouteNavigator) },
            new object[] { "3-1-2", typeof(UniqueProductsDLCancelingViewModel),             new [] { typeof(EvleBexOnlineProcessUseCase) }, typeof(UniqueProductsDLCancelingRouteNavigator) },
            new object[] { "3-2-1", typeof(DriverInstallViewModel),                         new [] { typeof(EvleBexDriverSetupUseCase), typeof(EvleBexAddonPreparationUseCase) }, typeof(DriverInstallRouteNavigator) },
            new object[] { "3-3-1", typeof(SearchPrinterAfterDriverInstallViewModel),       new [] { typeof(EvleBexDriverSetupUseCase) }, typeof(SearchPrinterAfterDriverInstallRouteNavigator) },
            new object[] { "3-3-2", typeof(QueueCreatingViewModel),                         new [] { typeof(EvleBexDriverSetupUseCase), typeof(EvleBexAddonPreparationUseCase) }, typeof(QueueCreatingRouteNavigator) },
            new object[] { "3-10-1", typeof(GetDeviceCapabilityViewModel),                  new [] { typeof(EvleBexInitialSetupUseCase) }, typeof(GetDeviceCapabilityRouteNavigator) },
            new object[] { "3-4-1", typeof(SmartGSDownloadViewModel),                       new [] { typeof(EvleBexInitialSetupUseCase) }, typeof(SmartGSDownloadRouteNavigator) },
            new object[] { "3-4-5", typeof(SmartGSStarterViewModel),                        Array.Empty<Type>(), typeof(SmartGSStarterRouteNavigator) },
            new object[] { "3-4-2", typeof(SmartGSViewModel),                               new [] { typeof(EvleBexInitialSetupUseCase) }, typeof(SmartGSRouteNavigator) },
            new object[] { "3-5-1", typeof(GetDeviceStatusFirstViewModel),                  new [] { typeof(EvleBexInitialSetupUseCase) }, typeof(GetDeviceStatusFirstRouteNavigator) },
            new object[] { "3-5-5", typeof(GetDeviceStatusAfterSecondCheckOffViewModel),    new [] { typeof(EvleBexInitialSetupUseCase) }, typeof(GetDeviceStatusAfterSecondCheckOffRouteNavigator) },
            new object[] { "3-5-5", typeof(GetDeviceStatusAfterSecondCheckOnViewModel),     new [] { typeof(EvleBexInitialSetupUseCase) }, typeof(GetDeviceStatusAfterSecondCheckOnRouteNavigator) },
            new object[] { "3-5-2", typeof(ArrivalErrorNotifyFirstViewModel),               new [] { typeof(EvleBexInitialSetupUseCase) }, typeof(ArrivalErrorNotifyFirstRouteNavigator) },
            new object[] { "3-5-4", typeof(ArrivalErrorNotifySecondViewModel),              new [] { typeof(EvleBexInitialSetupUseCase) }, typeof(ArrivalErrorNotifySecondRouteNavigator) },
            new object[] { "3-5-6", typeof(GetDeviceStatusForAutoRomUpdateViewModel),       new [] { typeof(EvleBexInitialSetupUseCase) }, typeof(GetDeviceStatusForAutoRomUpdateRouteNavigator) },
            new object[] { "3-5-7", typeof(AutoRomUpdateNotSetViewModel),                   new [] { typeof(EvleBexInitialSetupUseCase) }, typeof(AutoRomUpdateNotSetRouteNavigator) },
            new object[] { "3-5-8", typeof(AutoRomUpdateSetEnableViewModel),                new [] { typeof(EvleBexInitialSetupUseCase) }, typeof(AutoRomUpdateSetEnableRouteNavigator) },
            new object[] { "3-5-9", typeof(AutoRomUpdateSetDisableViewModel),               new [] { typeof(EvleBexInitialSetupUseCase) }, typeof(AutoRomUpdateSetDisableRouteNavigator) },
            new object[] { "3-5-10", typeof(HeadAlignmentGuideViewModel),                   Array.Empty<Type>(), typeof(HeadAlignmentGuideRouteNavigator) },
            new object[] { "3-6-3", typeof(GetDeviceStatusForSubScriptionViewModel),       new [] { typeof(EvleBexInitialSetupUseCase), typeof(EvleBexAddonPreparationUseCase), typeof(EvleBexDriverSetupUseCase) }, typeof(GetDeviceStatusForSubScriptionRouteNavigator) },
            new object[] { "3-6-4", typeof(InstallEISRDecisionViewModel),                   new [] { typeof(EvleBexAddonPreparationUseCase) }, typeof(InstallEISRDecisionRouteNavigator) },
            new object[] { "3-6-1", typeof(InstallEISRViewModel),                           new [] { typeof(EvleBexInitialSetupUseCase), typeof(EvleBexAddonPreparationUseCase), typeof(EvleBexDriverSetupUseCase) }, typeof(InstallEISRRouteNavigator) },
            new object[] { "3-6-2", typeof(ExecuteEISRViewModel),                           new [] { typeof(EvleBexInitialSetupUseCase), typeof(EvleBexAddonPreparationUseCase), typeof(EvleBexDriverSetupUseCase) }, typeof(ExecuteEISRRouteNavigator) },
            new object[] { "3-7-1", typeof(SetupCompleteViewModel),                         new [] { typeof(EvleBexDriverSetupUseCase), typeof(EvleBexAddonPreparationUseCase) }, typeof(SetupCompleteRouteNavigator) },
            new object[] { "3-8-1", typeof(FinishViewModel),                                new [] { typeof(EvleBexAddonPreparationUseCase) }, typeof(FinishRouteNavigator) },
            new object[] { "3-8-2", typeof(FinishRebootPCViewModel),                        new [] { typeof(EvleBexAddonPreparationUseCase) }, typeof(FinishRebootPCRouteNavigator) },
            new object[] { "3-8-1", typeof(FinishLFPViewModel),                             new [] { typeof(EvleBexAddonPreparationUseCase) }, typeof(FinishLFPRouteNavigator) },
            new object[] { "3-8-1", typeof(FinishSubscriptionViewModel),                    new [] { typeof(EvleBexAddonPreparationUseCase) }, typeof(FinishSubscriptionRouteNavigator) },
        };

        /// <summary>
        /// Rows of three cells: [0] screen ID, [1] PopupType, [2] popup view type. Each PopupType
        /// must be unique, while a view type or screen ID may repeat. For example, the three
        /// SelectSsid popups share 2-7-21, and CLSConfirmConnectPopupView backs both the wireless
        /// and wired confirm popups. Busy and SmartGSCaution have string.Empty as their ID. Built
        /// on each read, like the message box rows, so the type initialiser loads no view (WPF)
        /// type and the start-up option tables above can be read without WPF.
        /// </summary>
        private static IEnumerable<object[]> DataLinkedToPopup => new List<object[]>
        {
            new object[] { string.Empty, ViewProp.PopupType.Busy,                               typeof(ProcessingPopupView) },
            new object[] { "1-3-3", ViewProp.PopupType.EULATransition, typeof(CommonEULAPopupView) },
            new object[] { "2-3-4", ViewProp.PopupType.CLSConfirmConnect,                       typeof(CLSConfirmConnectPopupView) },
            new object[] { "2-3-13", ViewProp.PopupType.WiredCLSConfirmConnect,                 typeof(CLSConfirmConnectPopupView) },
            new object[] { "2-3-7", ViewProp.PopupType.CLSConfirmPrinterName,                   typeof(CLSConfirmPrinterNamePopupView) },
            new object[] { "2-5-4", ViewProp.PopupType.NicDisable,                              typeof(NicDiablePopupView) },
            new object[] { "2-10-4", ViewProp.PopupType.ConnectionFail,                         typeof(ConnectionFailPopupView) },
            new object[] { "2-7-21", ViewProp.PopupType.SelectSsidApSearch,                     typeof(SelectSsidApSearchPopupView) },
            new object[] { "2-7-21", ViewProp.PopupType.SelectSsid5GHz,                         typeof(SelectSsid5GHzPopupView) },
            new object[] { "2-7-21", ViewProp.PopupType.SelectSsidNotConnected,                 typeof(SelectSsidNotConnectedPopupView) },
            new object[] { "2-9-3", ViewProp.PopupType.IPSearchFail,                            typeof(IPSearchFailPopupView) },
            new object[] { "2-9-4", ViewProp.PopupType.IPSearchFailUnsupport,                   typeof(IPSearchFailUnsupportPopupView) },
            new object[] { "1-2-4", ViewProp.PopupType.CommonDownloadError,                     typeof(CommonDownloadErrorPopupView) },
            new object[] { "3-1-4", ViewProp.PopupType.UniqueDownloadError,                     typeof(UniqueDownloadErrorPopupView) },
            new object[] { "2-5-7", ViewProp.PopupType.PrinterInfoDLAfterCLSUniqueDownloadError, typeof(UniqueDownloadErrorPopupView) },
            new object[] { "2-5-9", ViewProp.PopupType.PrinterInfoDLUniqueDownloadError,        typeof(UniqueDownloadErrorPopupView) },
            new object[] { "1-2-3", ViewProp.PopupType.CommonDownloadCancel,                    typeof(CommonDownloadCancelPopupView) },
            new object[] { "3-1-3", ViewProp.PopupType.UniqueDownloadCancel,                    typeof(UniqueDownloadCancelPopupView) },
            new object[] { "3-2-2", ViewProp.PopupType.DriverInstallError,                      typeof(DriverInstallErrorPopupView) },
            new object[] { "3-4-3", ViewProp.PopupType.GetDeviceStatusError,                    typeof(GetDeviceStatusErrorPopupView) },
            new object[] { string.Empty, ViewProp.PopupType.SmartGSCaution,                     typeof(SmartGSCautionPopupView) },
            new object[] { "2-3-10", ViewProp.PopupType.WiredConfirmConnectMethod,              typeof(WiredConfirmConnectMethodPopupView) },
            new object[] { "2-3-9", ViewProp.PopupType.USBConfirmConnectMethod,                 typeof(USBConfirmConnectMethodPopupView) },
            new object[] { "2-3-8", ViewProp.PopupType.WirelessConfirmConnectMethod,            typeof(WirelessConfirmConnectMethodPopupView) },
            new object[] { "2-7-15", ViewProp.PopupType.CheckChangePCSsid,                      typeof(CheckChangePCSsidPopupView) },
            new object[] { "2-7-22", ViewProp.PopupType.ProcessingForPassCheck,                 typeof(ProcessingPopupViewForPassCheckView) },
            new object[] { "2-7-23", ViewProp.PopupType.InputPassword,                          typeof(InputPasswordPopupView) },
            new object[] { "2-3-15", ViewProp.PopupType.ConfirmNWSetup,                         typeof(ConfirmNWSetupPopupView) },
            new object[] { "2-5-13", ViewProp.PopupType.WiFiInfraInduction,                     typeof(WiFiInfraInductionPopupView) },
        };

        /// <summary>
        /// Rows of three cells: [0] screen ID, [1] MessageBoxType, [2] a MessageBoxInfo built from
        /// two string keys (the second is MSID_MYAPPNAME in every row), a MessageBoxButton set and
        /// a MessageBoxImage. Every row uses MessageBoxImage.None. CLSConnectTimeout and
        /// DetectUsbTimeout share the same keys and buttons but keep separate screen IDs, so both
        /// enum values are needed.
        /// </summary>
        private static IEnumerable<object[]> DataLinkedToMessageBox => new List<object[]>
        {
            new object[] { "2-11-1", ViewProp.MessageBoxType.CLSConnectTimeout, new MessageBoxInfo<ViewResources>("MSID_MSG_111", "MSID_MYAPPNAME", MessageBoxButton.OKCancel, MessageBoxImage.None) },
            new object[] { "2-11-2", ViewProp.MessageBoxType.DetectUsbTimeout, new MessageBoxInfo<ViewResources>("MSID_MSG_111", "MSID_MYAPPNAME", MessageBoxButton.OKCancel, MessageBoxImage.None) },
            new object[] { "2-3-6", ViewProp.MessageBoxType.CheckPrinterSecondTime, new MessageBoxInfo<ViewResources>("MSID_MSG_031", "MSID_MYAPPNAME", MessageBoxButton.OKCancel, MessageBoxImage.None) },
            new object[] { "2-6-3", ViewProp.MessageBoxType.DetectUsbBackToAfterNwInit, new MessageBoxInfo<ViewResources>("MSID_MSG_046", "MSID_MYAPPNAME", MessageBoxButton.YesNo, MessageBoxImage.None) },
            new object[] { "3-7-2", ViewProp.MessageBoxType.UnfreezeInputFile, new MessageBoxInfo<ViewResources>("MSID_MSG_101", "MSID_MYAPPNAME", MessageBoxButton.OK, MessageBoxImage.None) },
            new object[] { "1-3-2", ViewProp.MessageBoxType.CancelDLInEULA, new MessageBoxInfo<ViewResources>("MSID_MSG_019", "MSID_MYAPPNAME", MessageBoxButton.YesNo, MessageBoxImage.None) },
            new object[] { "1-4-2", ViewProp.MessageBoxType.CancelDLInSendingInfoDetails, new MessageBoxInfo<ViewResources>("MSID_LEGAL_017", "MSID_MYAPPNAME", MessageBoxButton.OKCancel, MessageBoxImage.None) },
            new object[] { "1-4-5", ViewProp.MessageBoxType.AskAgeForSendingInformation, new MessageBoxInfo<ViewResources>("MSID_LEGAL_018", "MSID_MYAPPNAME", MessageBoxButton.YesNo, MessageBoxImage.None) },
            new object[] { "3-5-3", ViewProp.MessageBoxType.ArrivalError, new MessageBoxInfo<ViewResources>("MSID_MSG_094", "MSID_MYAPPNAME", MessageBoxButton.OK, MessageBoxImage.None) },
            new object[] { "2-7-30", ViewProp.MessageBoxType.InductWebManualAfterCLSFail, new MessageBoxInfo<ViewResources>("MSID_MSG_168", "MSID_MYAPPNAME", MessageBoxButton.OKCancel, MessageBoxImage.None) },
        };
    }
}
