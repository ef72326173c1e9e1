/*
 * Opens the screen-capture window after checking for the debug module and setting up the logger;
 * statistics, analytics and packet capture are not started. The window receives the screen-ID
 * dictionaries and a callback that it invokes with a language ID.
 */
using System.Windows;
using System.Collections.Generic;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.EvleBex.WPF.Debug.Properties;
using Selnevel.IJ.EvleBex.WPF.View;
using Selnevel.IJ.EvleBex.WPF.App.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels;
using V = Selnevel.IJ.EvleBex.WPF.View.Properties.Resources;

namespace Selnevel.IJ.EvleBex.WPF.App.ExeModes
{
    internal class CaptureMode : EvleBexExeModeBase
    {
        protected override void Run(List<EvleBexExeParam> exeParamList)
        {
            ShutdownIfDebugDllNotFound();

            InitializeLogger();

            DebugSettings.IsCaptureMode = true;

            var window = new CaptureModeWindow(
                                AppDictionaries.ViewModelNameScreenIdDictionary,
                                AppDictionaries.PopupScreenIdDictionary,
                                AppDictionaries.MessageBoxScreenIdDictionary,
                                AppDictionaries.ViewModelEvleBexUseCaseTypeDictionary,
                                (lcid) => { ChangeAppSettingsForCaptureMode(lcid); });
            window.Show();
        }

        /// <summary>
        /// Switches the UI culture to the given LCID, then replaces the stored settings with a new
        /// AppSettings built from no parameter list.
        /// </summary>
        private static void ChangeAppSettingsForCaptureMode(int langID)
        {
            CultureSettingHandler.SetLangID<V>(langID);
            AppSettingHandler.SetSettings(new AppSettings(null));
        }
    }
}
