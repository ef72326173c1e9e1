/*
 * Runs the normal startup with debug extras, after first checking that the debug module is
 * present. NormalMode.Run reaches the overrides here through virtual dispatch. Initialize performs
 * the normal setup, then applies the OfflineMode, ChangeTimeout, SmartGSDesktopMode and
 * ChangeSupportedDevice parameters to DebugSettings and AppModelConstants. CreateAndShowWindow
 * builds the window with a debug use-case factory and appends the active debug options to its
 * title.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Logger;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.ViewModel.Factories;
using Selnevel.IJ.Common.View.Windows;
using Selnevel.IJ.EvleBex.WPF.AppModel.Factories;
using Selnevel.IJ.EvleBex.WPF.App.Properties;
using Selnevel.IJ.EvleBex.WPF.Debug.Factories;
using Selnevel.IJ.EvleBex.WPF.View.Windows;
using Selnevel.IJ.EvleBex.WPF.Debug.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel.ALM;

namespace Selnevel.IJ.EvleBex.WPF.App.ExeModes
{
    internal class DebugMode : NormalMode
    {
        protected override void Run(List<EvleBexExeParam> exeParamList)
        {
            base.ShutdownIfDebugDllNotFound();

            base.Run(exeParamList);
        }

        protected override void Initialize(List<EvleBexExeParam> exeParamList)
        {
            base.Initialize(exeParamList);

            // Each lookup yields null when the parameter is absent or the list is null, and the
            // setters below treat null as not given.
            EvleBexExeParam offlineModeParam = exeParamList?.Find(x => x.ParamName == ExeParamName.OfflineMode);
            EvleBexExeParam changeTimeoutParam = exeParamList?.Find(x => x.ParamName == ExeParamName.ChangeTimeout);
            EvleBexExeParam smartgsDesktopModeParam = exeParamList?.Find(x => x.ParamName == ExeParamName.SmartGSDesktopMode);
            EvleBexExeParam changeSupportedDeviceParam = exeParamList?.Find(x => x.ParamName == ExeParamName.ChangeSupportedDevice);

            SetOfflineMode(offlineModeParam);
            SetChangeTimeout(changeTimeoutParam);
            SetSmartGSDesktopMode(smartgsDesktopModeParam);
            SetChangeSupportedDevice(changeSupportedDeviceParam);
        }

        protected override void CreateAndShowWindow()
        {
            var useCaseFacrory = new DebugEvleBexUseCaseFactory(
                    AppModelDictionaries.UseCaseTypeDictionary,
                    AppModelDictionaries.UseCaseServiceTypeDictionary,
                    AppModelDictionaries.ServiceDllWrapperTypeDictionary,
                    AppModelDictionaries.DllWrapperArgsDictionary);

            // Unlike the normal window, the view models get their use cases from
            // DebugEvleBexUseCaseFactory, which is fed the same four type dictionaries.
            var vmFactory = new ViewModelFactory(AppDictionaries.ViewModelRouteNavigatorTypeDictionary,
                                                                    AppDictionaries.ViewModelEvleBexUseCaseTypeDictionary,
                                                                    useCaseFacrory);
            // As in the normal mode, the factory's Cleanup runs when the application closes.
            AppCloseProcessor.RegistProcess(() => vmFactory.Cleanup());
            var window = new MainWindow(vmFactory);
            window.ShowTopView();

            // タイトルの設定
            window.Title += CreateDebugModeTitle();

            // Almの編集
            EvleBexAlmUsageInfo.CreateAndUpdate(EvleBexAlmTags.FontSize, WindowStyler.GetWindowDPI(window));
            EvleBexAlmUsageInfo.CreateAndUpdate(EvleBexAlmTags.ScreenSize, WindowStyler.GetScreenSize(window));
        }

        /// <summary>
        /// TryParse leaves the flag false for a missing or unparsable value, so offline mode is on
        /// only for text such as true or True. The offline file path is copied from settings either
        /// way.
        /// </summary>
        private static void SetOfflineMode(EvleBexExeParam offlineModeParam)
        {
            bool.TryParse(offlineModeParam?.ParamValue, out bool offlineModeFlag);        // 文字列をbool型の判定に
            DebugSettings.IsOfflineMode = offlineModeFlag;                                              // フラグのセット
            DebugSettings.OfflineModeFilePath = Settings.Default.OfflineModePath;   // オフラインパスのセット
            // デバッグモードログの出力（現状は出力のみ）
            if (offlineModeFlag)
            {
                CrossModelHandler.TraceLog("RunOfflineMode:" + DebugSettings.OfflineModeFilePath);
            }
        }

        private static void SetChangeTimeout(EvleBexExeParam changeTimeoutParam)
        {
            bool result = bool.TryParse(changeTimeoutParam?.ParamValue, out bool changeTimeoutFlag);
            if (result == true)
            {
                _ = changeTimeoutFlag;
            }
        }

        private static void SetSmartGSDesktopMode(EvleBexExeParam smartgsDesktopModeParam)
        {
            bool.TryParse(smartgsDesktopModeParam?.ParamValue, out bool smartgsDesktopModeFlag);
            DebugSettings.IsSmartGSDesktopMode = smartgsDesktopModeFlag;
            if (smartgsDesktopModeFlag)
            {
                CrossModelHandler.TraceLog("RunSmartGSDesktopMode");
            }
        }

        /// <summary>
        /// Applies a comma-separated list of device IDs in order. ALL empties the unsupported list,
        /// an ID prefixed with a minus sign is added to it, and a bare ID is removed from it. For
        /// example, ALL,-X1,Y2 clears the list, marks X1 unsupported, and logs Y2 as supported only
        /// if it was listed. Order matters: in -X1,ALL the later ALL clears X1 again.
        /// </summary>
        private static void SetChangeSupportedDevice(EvleBexExeParam changeSupportedDeviceParam)
        {
            var devices = changeSupportedDeviceParam?.ParamValue?.Split(',');
            if (devices == null)
            {
                return;
            }

            foreach (var i in devices)
            {
                if (i == "ALL")
                {
                    AppModelConstants.UnsupportedDeviceIDList?.Clear();
                    CrossModelHandler.TraceLog("All DeviceID is Supported");
                }
                else if (i.StartsWith("-", StringComparison.InvariantCulture))
                {
                    AppModelConstants.UnsupportedDeviceIDList?.Add(i.Substring(1));
                    CrossModelHandler.TraceLog(i + " is Unsupported");
                }
                else
                {
                    // Remove returns false when the ID was not listed, and the null-conditional
                    // yields null when the list itself is null. In either case nothing is logged.
                    if (AppModelConstants.UnsupportedDeviceIDList?.Remove(i) == true)
                    {
                        CrossModelHandler.TraceLog(i + " is Supported");
                    }
                }
            }
        }


        /// <summary>
        /// Builds the suffix appended to the window title. With both flags set it is "
        /// OfflineMode:&lt;path&gt; SmartGSDesktopMode", and with neither set it is an empty
        /// string.
        /// </summary>
        private static string CreateDebugModeTitle()
        {
            string txt = string.Empty;
            if (DebugSettings.IsOfflineMode)
            {
                txt += " OfflineMode:" + DebugSettings.OfflineModeFilePath;
            }

            if (DebugSettings.IsSmartGSDesktopMode)
            {
                txt += " SmartGSDesktopMode";
            }

            return txt;
        }
    }
}
