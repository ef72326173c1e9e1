/*
 * Holds the setting values shared by all layers. One instance implements every layer's settings
 * interface, so SetSettings can give the same object to each. Properties start with fixed timeouts
 * and thresholds, in milliseconds or percent. The constructor then overrides the language, login
 * account, residence, .NET version and selected language from the command-line parameters. It
 * calls SetLangID first, which also changes the culture of the View Resources, before it reads the
 * remaining parameters.
 */
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.EvleBex.WPF.AppModel;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using System;
using System.Globalization;
using Resources = Selnevel.IJ.EvleBex.WPF.View.Properties.Resources;

namespace Selnevel.IJ.EvleBex.WPF.App.Properties
{
    /// <summary>
    /// EvleBexExe内で利用する設定定数クラス。
    /// </summary>
    internal class AppSettings : Common.View.Properties.ICommonViewSettings,
        Common.ViewModel.Properties.ICommonViewModelSettings,
        Common.AppModel.Properties.ICommonAppModelSettings,
        Common.Utility.Properties.IUtilitySettings,
        IViewSettings,
        IViewModelSettings,
        AppModel.Properties.IAppModelSettings
    {
        /// <summary>
        /// 起動時の言語ID.
        /// </summary>
        public string ExeLangID { get; set; } = CultureSettingHandler.CurrentLangID;

        /// <summary>
        /// 起動時の言語culture-(ex en-US)
        /// </summary>
        public string ExeLangCultureID { get; set; } = CultureInfo.CurrentCulture.Name;

        /// <summary>
        /// 起動時の国.
        /// </summary>
        public string ExeResidence { get; set; } = @"america";

        /// <summary>
        /// 次画面への自動遷移における待機時間. (ミリ秒)
        /// </summary>
        public int WaitTimeForAutoNavigated { get; set; } = 1500;

        /// <summary>
        /// プリンタ接続成功時の待機時間. (ミリ秒)
        /// </summary>
        public int WaitTimeForConnectionSuccess { get; set; } = 3000;

        /// <summary>
        /// PCSモード時にプリンタ検索の際に参照する固定待機時間. (ミリ秒)
        /// </summary>
        public int TimeoutForPrinterSearchAfterCLS { get; set; } = 120000;

        /// <summary>
        /// PCSモード時、プリンタ再起動を伴う場合にプリンタ検索の際に参照する固定待機時間. (ミリ秒)
        /// </summary>
        public int TimeoutForPrinterSearchAfterCLSWithRebootPrinter { get; set; } = 150000;

        /// <summary>
        /// PCSモード,又は、HF用アクセスポイント使用時にプリンタ検索の際に参照する固定待機時間. (ミリ秒)
        /// </summary>
        public int TimeoutForPrinterSearchAfterChangePCSsid { get; set; } = 20000;

        /// <summary>
        /// PCSモード時にプリンタ検索の際に参照する固定待機時間. (ミリ秒)
        /// </summary>
        public int TimeoutForNetworkPrinter { get; set; } = 60000;

        /// <summary>
        /// Access Point Mode時にパスワード設定の際に利用する固定待機時間. (ミリ秒)
        /// </summary>
        public int WaitTimeForApPassCheck { get; set; } = 500;

        /// <summary>
        /// ドライバインストールの進捗管理を行っているファイルの待機時間(Win7の場合)
        /// </summary>
        public int WaitTimeForDriverInstallProgressForWin7 { get; set; } = 300000;

        /// <summary>
        /// ドライバインストールの進捗管理を行っているファイルの待機時間(Win8以降の場合)
        /// </summary>
        public int WaitTimeForDriverInstallProgressForWin8Later { get; set; } = 180000;

        /// <summary>
        /// システム情報のキュー作成待機時間
        /// </summary>
        public int WaitTimeForQueueCreatingProgress { get; set; } = 120000;

        /// <summary>
        /// システム情報影取得待機時間
        /// </summary>
        public int WaitTimeForEndProgress { get; set; } = 1500;

        /// <summary>
        /// IVEC認証中に利用する認証操作タイムアウト. (ミリ秒)
        /// </summary>
        public int TimeoutForIVEC { get; set; } = 60000;

        /// <summary>
        /// USB接続時にドライバがプリンタを認識しない場合、
        /// 接続手順のダイアログを表示するまでの時間（ミリ秒）
        /// </summary>
        public int TimerForUSBConnectManualDlg { get; set; } = 180000;

        /// <summary>
        /// 全プリンタ検索のタイムアウト時間（ミリ秒）
        /// </summary>
        public int TimeoutForSearchAllPrinters { get; set; } = 30000;

        /// <summary>
        /// RadioAntennaLevelのLV1判定の境界値.(%)
        /// </summary>
        public int RadioAntennaLevelLow { get; set; } = 50;

        /// <summary>
        /// RadioAntennaLevelのLV2判定の境界値.(%)
        /// </summary>
        public int RadioAntennaLevelHigh { get; set; } = 80;

        /// <summary>
        /// アプリケーション WindowHandle 
        /// </summary>
        public IntPtr ApplicationWindowHandle { get; set; } = IntPtr.Zero;

        /// <summary>
        /// EIR ExecuteTimeOut (msec)
        /// </summary>
        public uint EIRExecuteTimeout { get; set; } = 300000;

        /// <summary>
        /// EIRへ送信するログインアカウント
        /// </summary>
        public AccountType LoginUserAccount { get; set; } = AccountType.Empty;

        /// <summary>
        /// AppAnalyze通信終了待機時間
        /// </summary>
        public uint AppAnalyzeSendTimeout { get; set; } = 3000;

        /// <summary>
        /// Written by the constructor from the DotNetVersion parameter, so it holds null rather
        /// than the empty default when that parameter is absent.
        /// </summary>
        public string DotNetVersion { get; set; } = string.Empty;

        public string SelectedLangId { get; set; } = string.Empty;

        /// <summary>
        /// A null parameter list is tolerated by the null-conditional lookups below; in that case
        /// the account keeps Empty.
        /// </summary>
        public AppSettings(IEnumerable<ExeModes.EvleBexExeParam> exeParams)
        {
            // Runs first, so the Resources culture and ExeLangID reflect the requested language
            // before the rest of this constructor runs.
            SetLangID(exeParams);

            //EIRへ送信するログインアカウント
            AccountType account;
            // ExtractParamValue never returns null, so TryGetValue cannot throw
            // ArgumentNullException when the parameter is missing. A value with no matching entry
            // keeps the Empty default.
            if (AppDictionaries.LoginUserAccountDictionary.TryGetValue(ExtractParamValue(exeParams, ExeParamName.LoginUserAccount), out account))
            {
                LoginUserAccount = account;
            }

            var param = exeParams?.FirstOrDefault(x => x?.ParamName == ExeParamName.Residence);
            // When no Residence parameter exists, the america default is kept.
            ExeResidence = param?.ParamValue ?? ExeResidence;

            var dotNetParam = exeParams?.FirstOrDefault(x => x?.ParamName == ExeParamName.DotNetVersion);
            DotNetVersion = dotNetParam?.ParamValue;

            var langParam = exeParams?.FirstOrDefault(x => x?.ParamName == ExeParamName.LangID);
            // Converts the raw LangID text, not the parsed number, and passes null when the
            // parameter is absent.
            SelectedLangId = CultureSettingHandler.ConvertLCIDtoISOTwoLetterLang(langParam?.ParamValue);
        }

        /// <summary>
        /// EXEパラメータから言語IDを設定する.
        /// </summary>
        /// <param name="exeParams">The exe parameters.</param>
        private void SetLangID(IEnumerable<ExeModes.EvleBexExeParam> exeParams)
        {
            var lcidStr = exeParams?.FirstOrDefault(x => x.ParamName == ExeParamName.LangID)?.ParamValue;
            // Only numeric values are applied. For example, "1033" parses to 1033 and sets the
            // culture, while text such as "en" leaves both language properties at their startup
            // defaults.
            if (int.TryParse(lcidStr, out var lcid))
            {
                CultureSettingHandler.SetLangID<Resources>(lcid);
                // Reads back the culture actually set on Resources, and keeps the startup values
                // if it is null. The invariant culture keeps the LCID text free of
                // culture-specific number formatting.
                ExeLangID = Resources.Culture?.LCID.ToString(CultureInfo.InvariantCulture) ?? ExeLangID;
                ExeLangCultureID = Resources.Culture?.Name ?? ExeLangCultureID;
            }
        }

        /// <summary>
        /// EvleBexExeParamから指定パラメータの値を抽出する。
        /// 抽出できない場合は空文字を返却する。
        /// </summary>
        /// <param name="exeParams">パラメータリスト</param>
        /// <param name="paramName">抽出パラメータ種別</param>
        /// <returns>抽出結果</returns>
        private static string ExtractParamValue(IEnumerable<ExeModes.EvleBexExeParam> exeParams, ExeParamName paramName)
        {
            // Returns the value of the first match, skipping null entries, or an empty string
            // instead of null when nothing matches.
            return exeParams?.FirstOrDefault(ep => ep?.ParamName == paramName)?.ParamValue ?? string.Empty;
        }

        /// <summary>
        /// デスクトップ用のSMARTGSアプリ紹介用XMLファイルを常時チェックするかどうかの設定値。
        /// </summary>
        public bool IsUseDeskTopSmartGSXml { get; set; }
    }
}
