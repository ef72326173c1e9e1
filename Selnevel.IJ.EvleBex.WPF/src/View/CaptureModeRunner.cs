/*
 * Starts capture mode. It picks the language and residence options out of the start-up parameters,
 * then applies view-model and app-model settings followed by their resources. It raises the
 * capture flag and shows the capture window. The flag is raised before the window is built, and
 * the window's field initializer already constructs a main window.
 */
using Selnevel.IJ.EvleBex.WPF.ViewModel.Factories;
using System;
using System.Collections.Generic;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.View
{
    /// <summary>
    /// LCID等のパラメータが付加された実行をした場合に実行されるwindowを生成するためのクラス
    /// </summary>
    internal class CaptureModeRunner
    {
        internal static void Run(IEnumerable<ExeParam> exeParams)
        {
            var exeParamList = new List<ExeParam>(exeParams);
            var langIDParam = exeParamList?.Find(x => x.ParamName == ExeParamName.LangID);
            var residenceParam = exeParamList?.Find(x => x.ParamName == ExeParamName.Residence);

            // A missing or non-numeric language value leaves the language ID unchanged. For
            // example, "1041" sets 1041, while "ja" sets nothing.
            if (Int32.TryParse(langIDParam?.ParamValue, out var langID))
            {
                AppSettingHandler.SetLangID(langID);
            }

            AppSettingHandler.SetViewModelSettings(residenceParam);
            AppSettingHandler.SetAppModelSettings(false);
            AppSettingHandler.SetViewModelResources();
            AppSettingHandler.SetAppModelResources();
            Debug.Properties.DebugSettings.IsCaptureMode = true;

            var captureMode = new CaptureModeWindow();
            captureMode.Show();
        }
    }
}
