/*
 * Runs the startup that every launch mode shares and offers the setup steps that each mode
 * combines. The public Run stores constants, settings built from the parsed parameters, and
 * dictionaries in AppSettingHandler. It then deletes a leftover download file and hands the
 * wrapped list to the subclass Run. Each static helper starts one service (operation logger, usage
 * statistics, analytics or packet capture) and reads the development flag and configuration held
 * by AppSettingHandler, so the helpers belong after that registration.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

using Selnevel.IJ.Common.App.Launch;
using Selnevel.IJ.Common.Logger;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.Common.App.AutoLog;
using Selnevel.IJ.EvleBex.WPF.App.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel.CoreHandlers;
using Selnevel.IJ.EvleBex.WPF.AppModel.ALM;
using ICrossModel = Selnevel.IJ.Common.Utility.ICrossModel;

namespace Selnevel.IJ.EvleBex.WPF.App.ExeModes
{
    internal abstract class EvleBexExeModeBase : IExeMode<ExeMode, ExeParamName>
    {
        public void Run(IEnumerable<ExeParam<ExeMode, ExeParamName>> exeParams)
        {
            AppSettingHandler.SetConstants(new AppConstants());

            // ToList enumerates the incoming sequence once, and the same wrapped list feeds both
            // the settings and the subclass.
            var exeParamList = exeParams.ToList().ConvertAll(e => new EvleBexExeParam(e));
            var appSettings = new AppSettings(exeParamList);
            AppSettingHandler.SetSettings(appSettings);

            AppSettingHandler.SetDictionaries(new AppDictionaries());

            EvleBexDLSrcDstMakeHandler.DeleteDLFile();

            Run(exeParamList);
        }
        protected abstract void Run(List<EvleBexExeParam> exeParamList);

        /// <summary>
        /// Only development builds get an operation log file. Release builds, and any exception
        /// while creating the file or writing its header, leave the path null. LoggerFactory is
        /// still initialized with a LogHandler built on that null path.
        /// </summary>
        protected static void InitializeLogger()
        {
            string logFilePath = null;
            try
            {
                string dir = AppConstants.LogOutputPath;
                if (AppSettingHandler.IsDevelopmentVersion)
                {
                    // The name carries a timestamp to the second, so each launch normally gets its
                    // own file. Two launches in the same second produce the same name, and
                    // File.Create then replaces the earlier file.
                    string uniqueFileName = "EvleBex_OperationLog_" + System.DateTime.Now.ToString("yyMMddHHmmss", System.Globalization.CultureInfo.CurrentCulture) + ".csv";
                    logFilePath = Path.Combine(dir, uniqueFileName);
                    using (FileStream fs = File.Create(logFilePath))
                    {
                        fs.Close();
                    }
                    // The file is created empty and then reopened in append mode to write one CSV
                    // header row in Shift_JIS.
                    Encoding enc = Encoding.GetEncoding("Shift_JIS");
                    using (var wr = new StreamWriter(logFilePath, true, enc))
                    {
                        wr.WriteLine("年月日,時分秒,実行時間(ミリ秒),スレッドID,モジュール名,クラス名,メソッド名,Input,Output, Return,任意の文字列");
                        wr.Close();
                    }
                }
            }
            catch (Exception)
            {
                logFilePath = null;
            }
            // Logger
            LoggerFactory.Initialize(new LogHandler(logFilePath), new AutoLogProxyFactory());
        }
        /// <summary>
        /// Release builds get AlmHandler. Development builds get DebugAlmHandler, which also
        /// receives the log output path and the ALMMode configuration value. The tags in
        /// ResetOnSetupStartTagList are handed over at initialization, before any value is written.
        /// </summary>
        protected static void InitializeALM(List<EvleBexExeParam> exeParamList,
                                                            IReadOnlyDictionary<string, Func<string>> almTagDictionary)
        {
            ICrossModel.IAlmHandler almHandle = null;
            if (!AppSettingHandler.IsDevelopmentVersion)
            {
                almHandle = new global::EvleBex.WPF.CrossModel.Alm.AlmHandler(AppConstants.AlmAppName, almTagDictionary);
            }
            else
            {
                var almFlag = AppSettingHandler.GetConfiguration(ExeParamName.ALMMode) as string;
                almHandle = new global::EvleBex.WPF.CrossModel.Alm.DebugAlmHandler(AppConstants.AlmAppName, almTagDictionary, AppConstants.LogOutputPath, almFlag);
            }
            CrossModelHandler.InitializeAlm(almHandle, EvleBexAlmTags.ResetOnSetupStartTagList);

            // 起動プロセス初回起動時に行う
            // Dotnetバージョン情報
            var dotnetVersion = exeParamList?.Find(x => x.ParamName == ExeParamName.DotNetVersion)?.ParamValue;  // 引数から取得
            // Dotnetインストール時間
            var dotnetInstallTime = exeParamList?.Find(x => x.ParamName == ExeParamName.DotNetInstallTime)?.ParamValue;    // 引数から取得
            // 言語ID
            var langid = exeParamList?.Find(x => x.ParamName == ExeParamName.LangID)?.ParamValue;    // 引数から取得
            // 居住国
            var residence = exeParamList?.Find(x => x.ParamName == ExeParamName.Residence)?.ParamValue; // 引数から取得
            // A parameter that is absent, or a null list, yields null through the null-conditional
            // lookups, and that null is recorded as it is. The language ID arrives as an LCID
            // string and is stored as a two-letter ISO code.
            EvleBexAlmUsageInfo.CreateAndUpdate(EvleBexAlmTags.DotNetInstalledVersion, dotnetVersion);
            EvleBexAlmUsageInfo.CreateAndUpdate(EvleBexAlmTags.DotNetInstallTime, dotnetInstallTime);
            EvleBexAlmUsageInfo.CreateAndUpdate(EvleBexAlmTags.SelectedLangID, CultureSettingHandler.ConvertLCIDtoISOTwoLetterLang(langid));
            EvleBexAlmUsageInfo.CreateAndUpdate(EvleBexAlmTags.SelectedResidenceID, residence);
            EvleBexAlmUsageInfo.CreateAndUpdate(EvleBexAlmTags.DEFAULTCOUNTRY, CultureSettingHandler.CurrentCountry);
            EvleBexAlmUsageInfo.CreateAndUpdate(EvleBexAlmTags.DEFAULTLANGID, CultureSettingHandler.CurrentLang);

            // Development builds report DevAppVersion as the version tag, and release builds
            // report AppVersion.
            var appVer = AppSettingHandler.IsDevelopmentVersion ? AppConstants.DevAppVersion : AppConstants.AppVersion;
            EvleBexAlmUsageInfo.CreateAndUpdate(EvleBexAlmTags.Version, appVer);
        }

        /// <summary>
        /// The development flag selects the debug or release measurement ID and API secret as a
        /// pair. The version passed is always AppConstants.AppVersion, whatever the flag.
        /// </summary>
        protected static void InitializeGA(string gaMode, bool isDevelopmentVersion)
        {
            var measureId = isDevelopmentVersion ? AppConstants.DebugMeasurementID : AppConstants.ReleaseMeasurementID;
            var apiSecret = isDevelopmentVersion ? AppConstants.DebugApiSecret : AppConstants.ReleaseApiSecret;
            CrossModelHandler.InitializeAppAnalyzeHandler(new global::EvleBex.WPF.CrossModel.AppAnalyze.AppAnalyzeHandler(
                                                                                    gaMode,
                                                                                    AppDictionaries.AnalyzeProhibitAreaLists,
                                                                                    AppModel.AppAnalyze.EventDictionaries.GaParamDictionary,
                                                                                    AppModel.AppAnalyze.AppAnalyzeUserProperties.GaUserPropDictionaryFunc,
                                                                                    AppConstants.TrackingOutputPath,
                                                                                    measureId,
                                                                                    apiSecret,
                                                                                    AppConstants.AppVersion,
                                                                                    null));
        }

        /// <summary>
        /// Works in development builds only. It builds a PacketLogger from the tshark path, adapter
        /// name and arguments in the application settings, with output to the log path, and starts
        /// capturing at once.
        /// </summary>
        protected static void InitializePacketLogger()
        {
            if (!AppSettingHandler.IsDevelopmentVersion)
            {
                return;
            }

            CrossModelHandler.InitializePacketLogger(
                new PacketLogger(
                    Settings.Default.TsharkPath,
                    Settings.Default.TsharkAdapterName,
                    Settings.Default.TsharkArgs,
                    AppConstants.LogOutputPath));
            CrossModelHandler.StartPacketCapture();
        }

        /// <summary>
        /// Requests application shutdown when no file exists at AppConstants.DebugModuleName. The
        /// debug and capture modes call this first.
        /// </summary>
        protected void ShutdownIfDebugDllNotFound()
        {
            if (!File.Exists(AppConstants.DebugModuleName))
            {
                System.Windows.Application.Current.Shutdown();
            }
        }
    }
}
