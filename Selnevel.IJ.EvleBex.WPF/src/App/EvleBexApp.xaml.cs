/*
 * Starts the WPF application and wires its shared configuration. Main shows the splash, registers
 * close processes and runs the application, whose Startup handler passes the command-line
 * arguments to a static CommonApp. Afterwards it always runs the close processor and reboots when
 * a window has asked for it. AppSettingHandler copies command-line parameters into the persisted
 * user settings, and turns those settings back into a parameter string. It also hands one
 * constants, settings and dictionaries instance to the static holder of each layer, so every layer
 * reads the same objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.View.Windows;
using Selnevel.IJ.EvleBex.WPF.App.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel;
 using Selnevel.IJ.EvleBex.WPF.View.Properties;
 using Resources = Selnevel.IJ.EvleBex.WPF.View.Properties.Resources;

namespace Selnevel.IJ.EvleBex.WPF.App
{
    /// <summary>
    /// EvleBexApp.xaml の相互作用ロジック
    /// </summary>
    public partial class EvleBexApp
    {
        /// <summary>
        /// Built once, when the class is first used, from the mode and parameter dictionaries.
        /// App_Startup uses it to run and Main uses it to reboot, so both share this instance.
        /// </summary>
        private static readonly CommonApp<ExeMode, ExeParamName> CommonApp =
            new CommonApp<ExeMode, ExeParamName>(
                AppDictionaries.ExeModeDictionary,
                AppDictionaries.ExeModeTypeDictionary,
                AppDictionaries.ExeParamDictionary,
                AppDictionaries.ExeParamNameValueConditionDictionary);

        [STAThread]
        public static void Main()
        {
            // The splash image is loaded from the assembly that holds the View Resources type, not
            // from this executable.
            var splashScreen = new SplashScreen(typeof(Resources).GetTypeInfo().Assembly, @"\Resources\PNG\SplashScreen.png");
            // Passing true lets WPF close the splash by itself once the application has loaded, so
            // no code below closes it.
            splashScreen.Show(true);
            try
            {
                // Runs before the application object is created, so it happens even if
                // construction or startup throws later.
                EvleBexCloseProcesses.RegisterCloseProcess();
                var app = new EvleBexApp();
                // The handler is attached before Run because Run raises Startup, and a
                // subscription made after Run would miss it.
                app.Startup += App_Startup;
                app.InitializeComponent();
                app.Run();
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, not rethrown, so Main returns normally and
                // the finally block still does the close processing and the optional reboot.
                CrossModelHandler.TraceLog(@"Error Close / Exception : " + e.Message + @" / source : " + e.Source + @" / stackTrace : " + e.StackTrace);
                // Walks the whole InnerException chain so that each wrapped cause is logged with
                // its own message, source and stack trace.
                for (var ie = e.InnerException; ie != null; ie = ie.InnerException)
                {
                    CrossModelHandler.TraceLog(@"Error Close / InnerException : " + ie.Message + @" / source : " + ie.Source + @" / stackTrace : " + ie.StackTrace);
                }
            }
            finally
            {
                // Runs on every exit path, normal or failed, and before the reboot check, so the
                // closing work is done before the PC restarts.
                AppCloseProcessor.Execute();
                // The flag is static on MainWindowBase, so it can still be read here after the
                // application has stopped and its windows are gone.
                if (MainWindowBase.IsNeedReboot)
                {
                    CommonApp.RebootPC();
                }
            }
        }

        private static void App_Startup(object sender, StartupEventArgs e)
        {
            if (e?.Args == null)
            {
                Current.Shutdown();
            }
            // Passes the raw argument array to the shared CommonApp, which runs with the mode and
            // parameter dictionaries it was built with.
            CommonApp.Run(e.Args);
        }
    }

    internal class AppSettingHandler
    {
        /// <summary>
        /// Evaluated once, when the type is initialized, so creating or deleting the debug file
        /// after that has no effect until the next start.
        /// </summary>
        public static bool IsDevelopmentVersion { get; } = IsTmpFileForDebugExist();

        internal static void SetConfigurations(IEnumerable<ExeModes.EvleBexExeParam> exeParams)
        {
            if (exeParams == null)
            {
                throw new ArgumentNullException(nameof(exeParams));
            }

            var list = new List<ExeModes.EvleBexExeParam>(exeParams);
            // A Default parameter anywhere in the list overrides all the others: the settings are
            // reset, and the method returns before the per-key copy and the Save call.
            if (list.Exists(x => x?.ParamName == ExeParamName.Default))
            {
                Settings.Default.Reset();
                return;
            }

            foreach (var exeParamName in AppDictionaries.ExeParamSettingDictionary.Keys)
            {
                // Only names mapped in ExeParamSettingDictionary are visited. Find takes the first
                // matching parameter, so a duplicate is ignored. A missing one yields null, which
                // SetConfiguration skips, leaving that setting unchanged.
                var param = list?.Find(x => x?.ParamName == exeParamName);
                SetConfiguration(exeParamName, param?.ParamValue);
            }
            // Saved once after every key has been handled, so the updated values are persisted
            // together with the untouched settings.
            Settings.Default.Save();
        }

        internal static string ConvertConfigurationsToString()
        {
            var exeParams = ConvertConfigurationsToExeParamList();
            // Each element is formatted by its own ToString, and the results are joined with a
            // comma and a space.
            return string.Join(@", ", exeParams);
        }

        internal static object GetConfiguration(ExeParamName exeParamName)
        {
            string propertyName;
            // An unmapped name throws ArgumentException carrying the enum name, instead of
            // returning null.
            if (AppDictionaries.ExeParamSettingDictionary.TryGetValue(exeParamName, out propertyName))
            {
                return Settings.Default[propertyName];
            }
            throw new ArgumentException(exeParamName.ToString());
        }

        internal static void SetConstants(AppConstants appConstants)
        {
            // The same instance goes to each layer's static holder, so all layers share one
            // constants object.
            Common.View.Properties.CommonViewConstants.Constants = appConstants;
            Common.Utility.Properties.UtilityConstants.Constants = appConstants;
            ViewConstants.Constants = appConstants;
            ViewModel.Properties.ViewModelConstants.Constants = appConstants;
            AppModel.Properties.AppModelConstants.Constants = appConstants;
        }

        internal static void SetSettings(AppSettings appSettings)
        {
            Common.View.Properties.CommonViewSettings.Settings = appSettings;
            Common.ViewModel.Properties.CommonViewModelSettings.Settings = appSettings;
            Common.AppModel.Properties.CommonAppModelSettings.Settings = appSettings;
            Common.Utility.Properties.UtilitySettings.Settings = appSettings;
            ViewSettings.Settings = appSettings;
            ViewModel.Properties.ViewModelSettings.Settings = appSettings;
            AppModel.Properties.AppModelSettings.Settings = appSettings;
            // アプリケーションのメッセージリソース設定
            SetAppModelResources();
        }

        internal static void SetDictionaries(AppDictionaries appDictionaries)
        {
            ViewDictionaries.Dictionaries = appDictionaries;
            ViewModel.Properties.ViewModelDictionaries.Dictionaries = appDictionaries;
            AppModel.Properties.AppModelDictionaries.Dictionaries = appDictionaries;
        }

        internal static void SetAppModelResources()
        {
            // Copies the localized strings out of the View Resources at call time, so they follow
            // the culture Resources has when this runs. A later culture change does not update
            // them.
            AppModel.Properties.AppModelResources.ProxyTitle = Resources.MSID_MSG_116;
            AppModel.Properties.AppModelResources.ProxyDescription = Resources.MSID_MSG_117;
            AppModel.Properties.AppModelResources.DesktopShortString = Resources.MSID_FILENAME_001;
            AppModel.Properties.AppModelResources.StartMenuAppDLString = Resources.MSID_FILENAME_002;
            AppModel.Properties.AppModelResources.StartMenuManualFolderString = Resources.MSID_FILENAME_003;
            AppModel.Properties.AppModelResources.StartMenuWebManualString = Resources.MSID_FILENAME_004;
            AppModel.Properties.AppModelResources.StartMenuLearnMorePrinterString = Resources.MSID_FILENAME_005;
        }

        private static List<ExeModes.EvleBexExeParam> ConvertConfigurationsToExeParamList()
        {
            var list = new List<ExeModes.EvleBexExeParam>();

            foreach (System.Configuration.SettingsProperty setting in Settings.Default.Properties)
            {
                var propertyName = setting.Name;
                // Every settings property must appear as a value in ExeParamSettingDictionary.
                // Otherwise First throws InvalidOperationException and aborts the whole
                // conversion.
                var exeParamName = AppDictionaries.ExeParamSettingDictionary.First(x => x.Value == propertyName).Key;
                var paramValue = Settings.Default[propertyName];
                // The stored value is turned back into text, so an int 5 becomes "5" and a bool
                // true becomes "True". Both are forms that SetConfiguration can parse again.
                list.Add(ExeModes.EvleBexExeParam.CreateInstance(exeParamName, paramValue.ToString()));
            }

            return list;
        }

        private static void SetConfiguration(ExeParamName exeParamName, string paramValue)
        {
            // Blank or whitespace values are ignored, so an absent parameter never clears a stored
            // setting.
            if (paramValue == null || string.IsNullOrWhiteSpace(paramValue))
            {
                return;
            }

            string propertyName;
            if (!AppDictionaries.ExeParamSettingDictionary.TryGetValue(exeParamName, out propertyName))
            {
                return;
            }

            // The target type comes from the setting's current value. Only int, bool and string
            // are written; a setting of any other type is left unchanged.
            var valueType = Settings.Default[propertyName].GetType();
            if (valueType == typeof(int))
            {
                // Text that cannot be parsed, such as "abc", fails TryParse and keeps the old
                // value instead of throwing.
                if (int.TryParse(paramValue, out var intResult))
                {
                    Settings.Default[propertyName] = intResult;
                }
            }
            else if (valueType == typeof(bool))
            {
                // bool.TryParse accepts only true or false, in any letter case, so "1" or "yes"
                // leaves the setting unchanged.
                if (bool.TryParse(paramValue, out var boolResult))
                {
                    Settings.Default[propertyName] = boolResult;
                }
            }
            else if (valueType == typeof(string))
            {
                Settings.Default[propertyName] = paramValue;
            }
        }

        private static bool IsTmpFileForDebugExist()
        {
            // Looks beside the running executable rather than in the working directory, so the
            // result does not depend on how the process was launched.
            var currentDir = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            return System.IO.File.Exists(System.IO.Path.Combine(currentDir, AppConstants.DebugTmpFile));
        }
    }
}
