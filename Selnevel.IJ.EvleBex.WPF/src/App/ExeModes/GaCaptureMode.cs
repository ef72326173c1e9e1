/*
 * Shows the window for GA capture mode instead of the normal flow. Run requires the debug DLL,
 * initializes the logger, sets the debug capture flag and starts GA in file mode, then builds the
 * window from the app's screen-id and use-case tables. Every ViewModel is given the debug
 * navigator, and the window reports language changes back through a callback.
 */
using System;
using System.Collections.Generic;
using Selnevel.IJ.EvleBex.WPF.App.Properties;
using Selnevel.IJ.EvleBex.WPF.Debug.Properties;
using Selnevel.IJ.EvleBex.WPF.Route;
using Selnevel.IJ.EvleBex.WPF.View;
using Selnevel.IJ.Common.App;

namespace Selnevel.IJ.EvleBex.WPF.App.ExeModes
{
    /// <summary>
    /// GA キャプチャーモードの EXE モード
    /// </summary>
    internal class GaCaptureMode : EvleBexExeModeBase
    {
        /// <summary>
        /// EXE パラメーターリストに基づき、
        /// 設定済みの画面及びポップアップを表示します。
        /// </summary>
        /// <param name="exeParamList">EXEコマンドライン引数(型リスト)</param>
        protected override void Run(List<EvleBexExeParam> exeParamList)
        {
            ShutdownIfDebugDllNotFound();

            InitializeLogger(); // GA 初期化のためにロガーも初期化する
            Debug.Properties.DebugSettings.IsCaptureMode = true;
            // GA starts in file mode regardless of the command line; exeParamList is not read in
            // this method.
            InitializeGA(AppConstants.EXEPARAM_GAMODE_VALUE_FILE, true);

            var window = new GaCaptureModeWindow(
                AppDictionaries.ViewModelNameScreenIdDictionary,
                AppDictionaries.PopupScreenIdDictionary,
                AppDictionaries.MessageBoxScreenIdDictionary,
                GetRouteNavigatorDictionary(),
                AppDictionaries.ViewModelEvleBexUseCaseTypeDictionary,
                lcid => ChangeAppSettingsForGaCaptureMode(lcid));
            window.Show();
        }

        /// <summary>
        /// GA キャプチャーモードで言語環境を変更します。
        /// </summary>
        /// <param name="langID">言語 ID</param>
        private static void ChangeAppSettingsForGaCaptureMode(int langID)
        {
            // The window passes a language ID here; the resource culture is switched first, then
            // the app settings are replaced by new AppSettings(null).
            CultureSettingHandler.SetLangID<View.Properties.Resources>(langID);
            AppSettingHandler.SetSettings(new AppSettings(null));
        }

        /// <summary>
        /// GA キャプチャーモードで利用する
        /// ViewModel から Navigator を抽出した Dictionary を取得します。
        /// </summary>
        /// <returns>
        /// ViewModel から Navigator を抽出した Dictionary
        /// </returns>
        private Dictionary<Type, Type> GetRouteNavigatorDictionary()
        {
            var navDictionary = new Dictionary<Type, Type>();
            foreach (KeyValuePair<Type, Type> vmNavKvp in AppDictionaries.ViewModelRouteNavigatorTypeDictionary)
            {
                // Only the ViewModel keys are kept, and each maps to DebugRouteNavigator, so the
                // real navigator types are dropped; the keys come from a dictionary, so Add never
                // meets a duplicate.
                navDictionary.Add(vmNavKvp.Key, typeof(DebugRouteNavigator));
            }

            return navDictionary;
        }
    }
}
