/*
 * Runs the normal start-up path with debug extras. After the base class handles its parameters,
 * the override reads the offline, timeout, desktop-mode and device-support parameters and writes
 * them into the shared debug and app-model settings. The window it then shows uses the debug
 * use-case factory and opens on the first registered view model. Its title gets a suffix that
 * reads the same debug settings written during parameter handling.
 */
using Selnevel.IJ.EvleBex.WPF.Debug.Factories;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Factories;
using Selnevel.IJ.Setup.Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Selnevel.IJ.EvleBex.WPF.View
{
    /// <summary>
    /// デバッグ用の実行パラメータに基づいた実行モードのWindow生成クラス
    /// </summary>
    internal class DebugModeRunner : NormalModeRunner
    {
        internal static void Run(IEnumerable<ExeParam> exeParams)
        {
            new DebugModeRunner().RunBase(exeParams);
        }

        protected override void SetExeParams(List<ExeParam> exeParamList)
        {
            // Base handling runs first, so the debug parameters below are applied after whatever
            // it set.
            base.SetExeParams(exeParamList);

            var offlineModeParam = exeParamList?.Find(x => x.ParamName == ExeParamName.OfflineMode);
            var changeTimeoutParam = exeParamList?.Find(x => x.ParamName == ExeParamName.ChangeTimeout);
            var smartgsDesktopModeParam = exeParamList?.Find(x => x.ParamName ==
                ExeParamName.SmartGSDesktopMode);
            var changeSupportedDeviceParam = exeParamList?.Find(x => x.ParamName ==
                ExeParamName.ChangeSupportedDevice);

            // A parameter absent from the list arrives as null. The offline and desktop helpers
            // then treat it as false, and the device helper returns without changes.
            SetOfflineMode(offlineModeParam);
            SetChangeTimeout(changeTimeoutParam);
            SetSmartGSDesktopMode(smartgsDesktopModeParam);
            SetChangeSupportedDevice(changeSupportedDeviceParam);
        }

        protected override void CreateAndShowWindow()
        {
            var mainWindow = new MainWindow(DebugEvleBexUseCaseFactory.CreateEvleBexUseCaseList, ViewModelFactory.CreateInstance,
                AppDictionaries.ViewModelEvleBexUseCaseTypeDictionary, DebugEvleBexUseCaseFactory.Cleanup);

            // The window opens on the view model named by the dictionary's first key. First throws
            // InvalidOperationException if the dictionary is empty.
            var firstVMName = AppDictionaries.ViewModelEvleBexUseCaseTypeDictionary.Keys.First().Name;
            mainWindow.VmNameOnCreateWindow = firstVMName;

            mainWindow.Title += CreateDebugModeTitle();

            mainWindow.Show();
        }

        private static void SetOfflineMode(ExeParam offlineModeParam)
        {
            // TryParse yields false for null or unparsable text and accepts "true" in any letter
            // case, so offline mode is on only for a true value.
            _ = Boolean.TryParse(offlineModeParam?.ParamValue, out var isOfflineMode);
            Debug.Properties.DebugSettings.IsOfflineMode = isOfflineMode;
            // The path is copied from the application settings even when offline mode is off. The
            // flag alone decides whether the title and the log show it.
            Debug.Properties.DebugSettings.OfflineModeFilePath = Properties.Settings.Default.OfflineModePath;

            if (isOfflineMode)
            {
                LoggerFactory.GetLogger()?.TraceLog("RunOfflineMode:" + Debug.Properties.DebugSettings.OfflineModeFilePath);
            }
        }

        private static void SetChangeTimeout(ExeParam changeTimeoutParam)
        {
            _ = Boolean.TryParse(changeTimeoutParam?.ParamValue, out _);
        }

        private static void SetSmartGSDesktopMode(ExeParam smartgsDesktopModeParam)
        {
            _ = Boolean.TryParse(smartgsDesktopModeParam?.ParamValue, out var isSmartGSDesktopMode);
            Debug.Properties.DebugSettings.IsSmartGSDesktopMode = isSmartGSDesktopMode;
            // This runs whenever the parameters are handled. Without the parameter, the app model
            // is set up with false.
            AppSettingHandler.SetAppModelSettings(isSmartGSDesktopMode);

            if(isSmartGSDesktopMode)
            {
                LoggerFactory.GetLogger()?.TraceLog("RunSmartGSDesktopMode");
            }
        }

        private static void SetChangeSupportedDevice(ExeParam changeSupportedDeviceParam)
        {
            // The value is a comma-separated list processed left to right. ALL empties the
            // unsupported list, a leading minus adds the rest of the ID to it, and a plain ID
            // removes it. For example, "ALL,-A1,B2" clears the list, adds A1, then removes B2 if
            // present. "-A1,ALL" ends empty because later entries win. Entries are not trimmed, so
            // " B2" does not match B2.
            var paramValue = changeSupportedDeviceParam?.ParamValue;
            if (paramValue == null)
            {
                return;
            }

            var deviceIDList = paramValue.Split(',');
            foreach (var deviceID in deviceIDList)
            {
                if (deviceID == "ALL")
                {
                    AppModel.Properties.AppModelDictionaries.UnsupportedDeviceIDList.Clear();
                    LoggerFactory.GetLogger()?.TraceLog("All DeviceID is Supported");
                    continue;
                }

                // 未サポートの機種の場合は登録する
                // チェックするdevice idの先頭が「-」なら未サポート機種
                if (deviceID.StartsWith("-", StringComparison.InvariantCulture))
                {
                    AppModel.Properties.AppModelDictionaries.UnsupportedDeviceIDList.Add(deviceID.Substring(1));
                    LoggerFactory.GetLogger()?.TraceLog(deviceID + " is Unsupported");
                    continue;
                }

                // 一致するDeviceIDが存在する場合、
                // Device ID Resultで一致するIDを削除する
                if (AppModel.Properties.AppModelDictionaries.UnsupportedDeviceIDList.Remove(deviceID))
                {
                    LoggerFactory.GetLogger()?.TraceLog(deviceID + " is Supported");
                }
            }
        }

        private static string CreateDebugModeTitle()
        {
            // Each active mode adds a suffix with a leading space. With both modes on and path P,
            // the result is " OfflineMode:P SmartGSDesktopMode". With neither on, it is empty and
            // the title stays as it was.
            var debugModeTitle = String.Empty;
            if(Debug.Properties.DebugSettings.IsOfflineMode)
            {
                debugModeTitle += " OfflineMode:" + Debug.Properties.DebugSettings.OfflineModeFilePath;
            }

            if(Debug.Properties.DebugSettings.IsSmartGSDesktopMode)
            {
                debugModeTitle += " SmartGSDesktopMode";
            }

            return debugModeTitle;
        }
    }
}
