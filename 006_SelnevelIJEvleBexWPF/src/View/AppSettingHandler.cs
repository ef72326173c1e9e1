/*
 * Bridges command-line parameters, the persisted user settings and the culture used by the other
 * layers. Incoming parameters are mapped through a name-to-setting dictionary, parsed to the type
 * of each setting's current value and saved; if the Default parameter is present, all settings are
 * reset instead. The chosen language and the localized strings are then pushed into static
 * properties of the ViewModel and AppModel layers. Those setters read the resource culture at call
 * time, so SetLangID has to run first for a language change to reach them. A debug marker file
 * next to the executable switches on development behavior.
 */
namespace Selnevel.IJ.EvleBex.WPF.View
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows.Documents;
    using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
    using Selnevel.IJ.EvleBex.WPF.View.Properties;

    /// <summary>
    /// アプリケーション設定を管理する
    /// </summary>
    internal class AppSettingHandler
    {
        /// <summary>
        /// 現在設定中のISOコードCountry
        /// </summary>
        public static string CurrentCountry => new RegionInfo(CultureInfo.CurrentCulture.Name).TwoLetterISORegionName;

        /// <summary>
        /// 現在設定中のISOコードLanguage
        /// </summary>
        public static string CurrentLang => ConvertLCIDtoISOTwoLetterLang(CurrentLangID);

        /// <summary>
        /// Computed once from the thread's culture when the type is first used and stored as an
        /// invariant decimal string, so it does not follow later culture changes.
        /// </summary>
        public static string CurrentLangID { get; } = CultureInfo.CurrentCulture.LCID.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Checked once at type initialization, so creating or removing the marker file only takes
        /// effect after a restart.
        /// </summary>
        public static bool IsDevelopmentVersion { get; } = IsTmpFileForDebugExist();

        /// <summary>
        /// LCIDからISOの言語コードへ変換する
        /// </summary>
        /// <param name="lcid">ConverterConstants内に含まれるLCID</param>
        /// <returns>ConverterConstants内に含まれるISOの言語コード</returns>
        public static string ConvertLCIDtoISOTwoLetterLang(string lcid)
        {
            // A null LCID yields an empty string; an LCID missing from the table yields "OTHER",
            // because TryGetValue leaves result null on a miss.
            if (lcid == null)
            {
                return string.Empty;
            }

            string result;
            AppModelDictionaries.ISOAndLCIDCorrespondenceDictionary.TryGetValue(lcid, out result);
            return result ?? "OTHER";
        }

        /// <summary>
        /// 言語IDを設定する
        /// </summary>
        /// <param name="langID">言語ID</param>
        internal static void SetLangID(int langID)
        {
            try
            {
                // An LCID the system does not know raises one of the exceptions below. Both are
                // swallowed, so Resources.Culture keeps its previous value, and while it is null
                // the setters below fall back to the current culture.
                Resources.Culture = CultureInfo.GetCultureInfo(langID);
            }
            catch (CultureNotFoundException)
            {
                // 無視
            }
            catch (ArgumentOutOfRangeException)
            {
                // 無視
            }
        }

        /// <summary>
        /// 実行パラメータを各アセンブリに設定して読んだ後保存する
        /// </summary>
        /// <param name="exeParams">実行パラメータ</param>
        internal static void SetConfigurations(IEnumerable<ExeParam> exeParams)
        {
            if (exeParams == null)
            {
                throw new ArgumentNullException(nameof(exeParams));
            }

            var exeParamList = new List<ExeParam>(exeParams);

            // A Default parameter overrides all the others: settings are reset to their defaults
            // and nothing else from the command line is applied.
            if (exeParamList.Exists(x => x?.ParamName == ExeParamName.Default))
            {
                Settings.Default.Reset();
                return;
            }

            // Iterates the known parameter names rather than the input, so unknown names never
            // reach the settings. A name absent from the input passes null and keeps its stored
            // value, and everything is saved once at the end.
            foreach (var exeParamName in AppDictionaries.ExeParamSettingDictionary.Keys)
            {
                var param = exeParamList?.Find(x => x?.ParamName == exeParamName);
                SetConfiguration(exeParamName, param?.ParamValue);
            }

            Settings.Default.Save();
        }

        /// <summary>
        /// 現在の実行パラメータを文字列に変換する
        /// </summary>
        /// <returns>実行パラメータの文字列</returns>
        internal static string ConvertConfigurationsToString()
        {
            var exeParamList = ConvertConfigurationsToExeParamList();
            return string.Join(", ", exeParamList);
        }

        /// <summary>
        /// 設定情報の取得
        /// </summary>
        /// <param name="exeParamName">実行パラメータの列挙型</param>
        /// <returns>設定値</returns>
        internal static object GetConfiguration(ExeParamName exeParamName)
        {
            string settingName;
            // An unmapped name throws with the enum name as its message instead of returning null.
            if (AppDictionaries.ExeParamSettingDictionary.TryGetValue(exeParamName, out settingName))
            {
                return Settings.Default[settingName];
            }

            throw new ArgumentException(exeParamName.ToString());
        }

        internal static string GetCurrentCountry()
        {
            string result;
            // Looks up the current LCID in the same table as ConvertLCIDtoISOTwoLetterLang, but
            // returns null on a miss instead of "OTHER".
            AppModelDictionaries.ISOAndLCIDCorrespondenceDictionary.TryGetValue(CurrentLangID, out result);
            return result;
        }

        /// <summary>
        /// ViewModelの初期化
        /// </summary>
        /// <param name="residence">国</param>
        internal static void SetViewModelSettings(ExeParam residence)
        {
            // Resources.Culture is null until SetLangID succeeds, so the thread culture is used
            // until then; the LCID is written in invariant format to match CurrentLangID.
            ViewModel.Properties.ViewModelSettings.ExeLangID = Resources.Culture?.LCID.ToString(CultureInfo.InvariantCulture) ?? CurrentLangID;
            ViewModel.Properties.ViewModelSettings.ExeLangCultureID = Resources.Culture?.Name ?? CultureInfo.CurrentCulture.Name;
            ViewModel.Properties.ViewModelSettings.ExeResidence = residence?.ParamValue;
        }

        /// <summary>
        /// AppModelの初期化
        /// </summary>
        internal static void SetAppModelSettings(bool isSmartGSDesktopMode)
        {
            AppModel.Properties.AppModelSettings.ExeLangID = Resources.Culture?.LCID.ToString(CultureInfo.InvariantCulture) ?? CurrentLangID;
            AppModel.Properties.AppModelSettings.IsUseDeskTopSmartGSXml = isSmartGSDesktopMode;
        }

        /// <summary>
        /// ViewModel.ViewModelResourcesの初期化
        /// </summary>
        internal static void SetViewModelResources()
        {
            // Each property reads the localized string for Resources.Culture at this moment and
            // copies it, so these assignments must come after SetLangID.
            ViewModel.ViewModels.ViewModelResources.AuthNoneString      = Resources.MSID_LABEL_020;
            ViewModel.ViewModels.ViewModelResources.AuthWpa2String      = Resources.MSID_LABEL_021;
            ViewModel.ViewModels.ViewModelResources.MessageForPasswordError    = Resources.MSID_MSG_055;
            ViewModel.ViewModels.ViewModelResources.MessageForPasswordFormatError = Resources.MSID_MSG_056;
            ViewModel.ViewModels.ViewModelResources.CommonCheckDownoadItemString   = Resources.MSID_MSG_006;
            ViewModel.ViewModels.ViewModelResources.CommonDownloadingString       = Resources.MSID_MSG_007;
            ViewModel.ViewModels.ViewModelResources.ModelCheckDownoadItemString = Resources.MSID_MSG_079;
            ViewModel.ViewModels.ViewModelResources.ModelDownloadingString = Resources.MSID_MSG_081;
            ViewModel.ViewModels.ViewModelResources.DownloadProcessFractionString = Resources.MSID_MSG_008;
            ViewModel.ViewModels.ViewModelResources.DriverInstallString = Resources.MSID_MSG_084;
            ViewModel.ViewModels.ViewModelResources.MFPDriverString = Resources.MSID_APPNAME_001;
            ViewModel.ViewModels.ViewModelResources.SFPDriverString = Resources.MSID_APPNAME_002;
            ViewModel.ViewModels.ViewModelResources.SmartGSConnectionErrorTitle = Resources.MSID_MSG_114;
            ViewModel.ViewModels.ViewModelResources.SmartGSConnectionErrorDiscription = Resources.MSID_MSG_109;
            ViewModel.ViewModels.ViewModelResources.SmartGSConnectionErrorButtonString = Resources.MSID_LABEL_043;
            ViewModel.ViewModels.ViewModelResources.ArrivalErrorDiscriptionString = Resources.MSID_MSG_093;
            ViewModel.ViewModels.ViewModelResources.SetupCompleteStringMFP = Resources.MSID_MSG_099;
            ViewModel.ViewModels.ViewModelResources.SetupCompleteStringSFP = Resources.MSID_MSG_100;
            //GS
            ViewModel.ViewModels.ViewModelResources.DesktopShortString = Resources.MSID_FILENAME_001;
            ViewModel.ViewModels.ViewModelResources.StartMenuAppDLString = Resources.MSID_FILENAME_002;
            ViewModel.ViewModels.ViewModelResources.StartMenuManualFolderString = Resources.MSID_FILENAME_003;
            ViewModel.ViewModels.ViewModelResources.StartMenuWebManualString = Resources.MSID_FILENAME_004;
            ViewModel.ViewModels.ViewModelResources.StartMenuLearnMorePrinterString = Resources.MSID_FILENAME_005;
        }

        /// <summary>
        /// AppModel.AppModelResourcesの初期化
        /// </summary>
        internal static void SetAppModelResources()
        {
            AppModel.Properties.AppModelResources.ProxyTitle = Resources.MSID_MSG_116;
            AppModel.Properties.AppModelResources.ProxyDiscription = Resources.MSID_MSG_117;
        }

        /// <summary>
        /// 現在の実行パラメータをExeParam内のListに変換する
        /// </summary>
        /// <returns>ExeParamのList</returns>
        private static List<ExeParam> ConvertConfigurationsToExeParamList()
        {
            var exeParamList = new List<ExeParam>();

            foreach (SettingsProperty setting in Settings.Default.Properties)
            {
                var propertyName = setting.Name;
                // First throws when a settings property has no entry in the dictionary, so every
                // property in Settings must be mapped.
                var exeParamName = AppDictionaries.ExeParamSettingDictionary.First(x => x.Value == propertyName).Key;
                var value = Settings.Default[propertyName];
                // Rebuilding through CreateInstance applies value validation again, so a stored
                // value that fails its check gives a null entry, which string.Join prints as
                // nothing.
                exeParamList.Add(ExeParam.CreateInstance(exeParamName, value.ToString()));
            }

            return exeParamList;
        }

        /// <summary>
        /// 実行パラメータを各アセンブリに設定して読む
        /// </summary>
        /// <param name="exeParamName">実行パラメータ名</param>
        /// <param name="paramValue">パラメータ</param>
        private static void SetConfiguration(ExeParamName exeParamName, string paramValue)
        {
            // Blank values are skipped so that they never overwrite a stored setting.
            if (paramValue == null || string.IsNullOrWhiteSpace(paramValue))
            {
                return;
            }

            string setting;
            if (!AppDictionaries.ExeParamSettingDictionary.TryGetValue(exeParamName, out setting))
            {
                return;
            }

            // The target type is taken from the runtime type of the setting's current value.
            Type type = Settings.Default[setting].GetType();

            int i;
            // Each branch requires both a matching type and a successful parse. For an int
            // setting, "3" stores 3, while "abc" matches no branch and leaves the old value
            // untouched; a setting of any type other than int, bool or string is also left
            // unchanged.
            if (type == typeof(int) && int.TryParse(paramValue, out i))
            {
                Settings.Default[setting] = i;
                return;
            }

            bool b;
            if (type == typeof(bool) && bool.TryParse(paramValue, out b))
            {
                Settings.Default[setting] = b;
                return;
            }

            if (type == typeof(string))
            {
                Settings.Default[setting] = paramValue;
            }
        }

        private static bool IsTmpFileForDebugExist()
        {
            // Uses the folder of the running executable rather than the working directory, so the
            // marker is found however the program is started.
            var exePath = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            var tmpFilePath = Path.Combine(exePath, AppConstants.DebugTmpFile);
            return File.Exists(tmpFilePath);
        }
    }
}
