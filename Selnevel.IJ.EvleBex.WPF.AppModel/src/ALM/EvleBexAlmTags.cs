/*
 * Computes, at send time, the string reported for each ALM usage tag. Each tag is a static string
 * property whose value is its own name. AlmTagActionDictionary maps those names to callbacks. Each
 * callback builds its value from values read through the base class's ExtractUsageInfoValue and
 * ExtractAlmUsageInfoValue helpers, from the screen history in ActivityHistory read through
 * ActivitiesFor, or from both. When nothing is recorded, a callback returns a fixed code such as
 * "NONE" or "0". The tag properties must stay declared above the dictionary, because static
 * initializers run in textual order and the dictionary reads them as keys while it is built.
 */
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.ALM
{
    /// <summary>
    /// MSetup固有のALMに登録する情報を定義したクラス
    /// </summary>
    public class EvleBexAlmTags : AlmTagsBase
    {
        #region プロパティ

        /// <summary>
        /// DeviceIDのName（APP固有）
        /// </summary>
        public static string DevIDName { get; } = "DevIDName";

        /// <summary>フォントサイズ</summary>
        public static string FontSize { get; } = "FontSize";

        /// <summary>インストール時間が記録されているプロパティ名</summary>
        public static string InstallDate { get; } = "InstallDate";

        /// <summary>「Intro_プロダクトライブラリ一覧取得中」画面の表示時間[Seconds]</summary>
        public static string OnlineWelcomeProcessing { get; } = "OnlineWelcomeProcessing";

        /// <summary>「Introduction_汎用ライブラリ一覧取得中」画面の表示時間[Seconds]</summary>
        public static string OnlineWelcomeProcessing2 { get; } = "OnlineWelcomeProcessing2";

        /// <summary>設定完了の判定を記録するプロパティ名</summary>
        public static string SETUPEND { get; } = "SETUPEND";

        /// <summary>プリンタ探索条件（国ID） PCの地域情報(GetLocationInformation)を記録するプロパティ名</summary>
        public static string DEFAULTCOUNTRY { get; } = "DEFAULTCOUNTRY";

        /// <summary>AppSizeを記録しているプロパティ名</summary>
        public static string ScreenSize { get; } = "ScreenSize";

        /// <summary>プリンタ探索条件（言語コード）MULTI LNGのCHANGELANGUAGEを参考に、PCデフォルト(GetUserDefaultLCID)をGlobalEnv.csGetUidFromLcid()でUIDに変換したものを記録する</summary>
        public static string DEFAULTLANGID { get; } = "DEFAULTLANGID";

        /// <summary>ドライバ再起動の判定を記録するプロパティ名</summary>
        public static string TROUBLESHOOTING { get; } = "TROUBLESHOOTING";

        /// <summary>PCの無線NICの数を記録するプロパティ名</summary>
        public static string COUNTWIRELESSNIC { get; } = "COUNTWIRELESSNIC";

        /// <summary>PCの有線NICの数を記録するプロパティ名</summary>
        public static string COUNTWIREDNIC { get; } = "COUNTWIREDNIC";

        /// <summary>最後に表示したWeb取扱説明書の種類</summary>
        public static string TUTOWEBLASTCALL { get; } = "TUTOWEBLASTCALL";

        /// <summary>テストプリントの有無を記録するプロパティ名</summary>
        public static string TESTPRINT { get; } = "TESTPRINT";

        /// <summary>セットアップ時間を記録するプロパティ名</summary>
        public static string SetupTime { get; } = "SetupTime";

        /// <summary>プロダクト一覧DL"中止ボタン"押下回数（「Intro_プロダクトライブラリ一覧取得中」画面で中止）</summary>
        public static string OnlineProcessingCancel { get; } = "OnlineProcessingCancel";

        /// <summary>プロダクト一覧DL"中止ボタン"押下回数（「Introduction_汎用ライブラリ一覧取得中」画面で中止）</summary>
        public static string OnlineProcessingCancel2 { get; } = "OnlineProcessingCancel2";

        /// <summary>シリアルNo.確認方法("Web取扱説明書[シリアル番号確認]"遷移)</summary>
        public static string SerialHelp { get; } = "SerialHelp";

        /// <summary>IPアドレス検索 IPアドレス種別</summary>
        public static string IPAddSearch { get; } = "IPAddSearch";

        /// <summary>IPアドレス検索結果 検索結果</summary>
        public static string IPSearchResult { get; } = "IPSearchResult";

        /// <summary>標準プリンタ設定状態 標準プリンタ設定状態</summary>
        public static string DefaultPrinter { get; } = "DefaultPrinter";

        /// <summary>OS再起動状態 OS再起動状態</summary>
        public static string RebootOS { get; } = "RebootOS";

        /// <summary>NICエラー NICエラー</summary>
        public static string NicError { get; } = "NicError";

        /// <summary>CLS設定結果(ホストのSSIDが使用可能な場合)</summary>
        public static string ResultCableless { get; } = "ResultCableless";

        /// <summary>CLS設定結果(ホストのSSIDが使用不可の場合)</summary>
        public static string ResultInfraCablelessFail { get; } = "ResultInfraCablelessFail";

        /// <summary>SSID選択画面でエラー状態</summary>
        public static string SelectSSIDError { get; } = "SelectSSIDError";

        /// <summary>SSID選択画面で入力フォーマットチェックエラー状態</summary>
        public static string SelectSSIDFormatError { get; } = "SelectSSIDFormatError";

        /// <summary>SSID選択画面でのMSetup表示方法</summary>
        public static string SSIDViewMessage { get; } = "SSIDViewMessage";

        /// <summary>接続SSID</summary>
        public static string ConnectSSID { get; } = "ConnectSSID";

        /// <summary>接続チャンネル</summary>
        public static string ConnectChannel { get; } = "ConnectChannel";

        /// <summary>接続セキュリティモード</summary>
        public static string EncryptScheme { get; } = "EncryptScheme";

        /// <summary>プロキシ認証の有無</summary>
        public static string NeedProxy { get; } = "NeedProxy";

        /// <summary>USB接続で接続デバイス検知結果</summary>
        public static string DetectionUSB { get; } = "DetectionUSB";

        /// <summary>USB接続手動接続ガイド遷移有無</summary>
        public static string WebManualConnectingUSB { get; } = "WebManualConnectingUSB";

        /// <summary>ユーザ登録未完了時の理由</summary>
        public static string InitialSetupNotComplete { get; } = "InitialSetupNotComplete";

        /// <summary>最後に取得したユーザー登録未完了時の理由</summary>
        public static string InitialSetupNotCompleteLast { get; } = "InitialSetupNotCompleteLast";

        /// <summary>最後にユーザー登録未完了をスキップした理由</summary>
        public static string InitialSetupNotCompleteSkip { get; } = "InitialSetupNotCompleteSkip";

        /// <summary>有線/無線(非CLS)/USB接続で探索失敗後のアクション状態</summary>
        public static string PrinterSearchResult { get; } = "PrinterSearchResult";

        /// <summary>無線(CLS)接続で探索失敗後のアクション状態</summary>
        public static string PrinterSearchAfterCLS { get; } = "PrinterSearchAfterCLS";

        /// <summary>PCと同じSSIDの装置数</summary>
        public static string CountSameSSIDPCConnecting { get; } = "CountSameSSIDPCConnecting";

        /// <summary>DLサイズ プロダクト情報DLページで取得したCommonProductsの各プロダクトDLサイズの合計値</summary>
        public static string OnlineProcessingDLSize { get; } = "OnlineProcessingDLSize";

        /// <summary>DL時間 プロダクト情報DLページでのCommonProductsの各プロダクトDL所要時間の合計値</summary>
        public static string OnlineProcessingDLTime { get; } = "OnlineProcessingDLTime";

        /// <summary>非対応機器の検知とOKボタン押下の有無</summary>
        public static string UnSupportDeviceDetect { get; } = "UnSupportDeviceDetect";

        /// <summary>探索で見つかった非対応装置のDeviceID</summary>
        public static string UnSupportDeviceID { get; } = "UnSupportDeviceID";

        /// <summary>SmartGSでのSTARTUPエラー有無</summary>
        public static string SmartGSResult { get; } = "SmartGSResult";

        /// <summary>SmartGSでのAPI呼出でConnectorErrorが発生した回数</summary>
        public static string SmartGSConnectionErrorCount { get; } = "SmartGSConnectionErrorCount";

        /// <summary>.NET修復インストールにかかった時間</summary>
        public static string DotNetInstallTime { get; } = "DotNetInstallTime";

        /// <summary>.NET修復インストール後にインストールされたバージョン</summary>
        public static string DotNetInstalledVersion { get; } = "DotNetInstalledVersion";

        /// <summary>インストールした言語 .NET修復インストールで使用した言語</summary>
        public static string SelectedLangID { get; } = "SelectedLangID";

        /// <summary>インストールした地域 .NET修復インストールで使用した地域</summary>
        public static string SelectedResidenceID { get; } = "SelectedResidenceID";

        /// <summary>CLS探索で見つかった件数</summary>
        public static string FirstSearchCLS { get; } = "FirstSearchCLS";

        /// <summary>無線インフラ探索で見つかった件数</summary>
        public static string FirstSearchWifiInfra { get; } = "FirstSearchWifiInfra";

        /// <summary>USB探索で見つかった件数</summary>
        public static string FirstSearchUSB { get; } = "FirstSearchUSB";

        /// <summary>直接接続探索で見つかった件数</summary>
        public static string FirstSearchDirect { get; } = "FirstSearchDirect";

        /// <summary>検索結果一覧で見つかった件数</summary>
        public static string FirstSearchResultsList { get; } = "FirstSearchResultsList";

        /// <summary>CLS探索でヒットしたDeviceID</summary>
        public static string FirstHitCLSDevID { get; } = "FirstHitCLSDevID";

        /// <summary>CLS探索でヒットしたDeviceIDの接続結果</summary>
        public static string FirstHitCLS { get; } = "FirstHitCLS";

        /// <summary>CLSで見つかったプリンタの電波強度</summary>
        public static string CLSSignal { get; } = "CLSSignal";

        /// <summary>セットアッププローブを起動した回数</summary>
        public static string StartSetupFlow { get; } = "StartSetupFlow";

        /// <summary>プリンタにつかった接続IF</summary>
        public static string InterfaceSelect { get; } = "InterfaceSelect";

        /// <summary>ユーザ登録有無</summary>
        public static string UserRegist { get; } = "UserRegist";

        /// <summary>有線探索で見つかった件数</summary>
        public static string FirstSearchWiredInfra { get; } = "FirstSearchWiredInfra";

        /// <summary>無線チュートリアル探索結果</summary>
        public static string WifiTutorialSearchResult { get; } = "WifiTutorialSearchResult";

        /// <summary>有線チュートリアル探索結果</summary>
        public static string WiredTutorialSearchResult { get; } = "WiredTutorialSearchResult";

        /// <summary>無線空気読み探索にかけた時間</summary>
        public static string WifiTutorialSearchSec { get; } = "WifiTutorialSearchSec";

        /// <summary>有線空気読み探索にかけた時間</summary>
        public static string WiredTutorialSearchSec { get; } = "WiredTutorialSearchSec";

        /// <summary>無線NIC状態</summary>
        public static string WirelessNicConnection { get; } = "WirelessNicConnection";

        /// <summary>有線NIC状態</summary>
        public static string WiredNicConnection { get; } = "WiredNicConnection";

        /// <summary>セットアップ成功の状態</summary>
        public static string ConnectionSuccess { get; } = "ConnectionSuccess";

        /// <summary>自動更新状態</summary>
        public static string AutoROMUpdate { get; } = "AutoROMUpdate";

        /// <summary>CLS設定成功後に取得したIPアドレス</summary>
        public static string CablelessSuccessSearchIP { get; } = "CablelessSuccessSearchIP";

        /// <summary>機種サブスクリプションの有効状態</summary>
        public static string SubActivationStatus { get; } = "SubActivationStatus";

        /// <summary>SCG001で取得できたCLS検索結果</summary>
        public static string ResultInductionCableless1 { get; } = "ResultInductionCableless1";

        /// <summary>SCG003で取得できたCLS検索結果</summary>
        public static string ResultInductionCableless2 { get; } = "ResultInductionCableless2";

        /// <summary>ログインユーザの管理者権限の有無</summary>
        public static string ExeAccountType { get; } = "ExeAccountType";

        /// <summary>終了理由（中断か完了か）</summary>
        public static string SetupEndID { get; } = "SetupEndID";

        /// <summary>セットアップのバージョン情報を記録しているプロパティ名</summary>
        public static string Version { get; } = "Version";

        /// <summary>CLS失敗時のそのあとの選択</summary>
        public static string CLSFailSelect { get; } = "CLSFailSelect";

        /// <summary>CLS失敗時の選択</summary>
        public static string TroubleShootingBase { get; } = "TroubleShootingBase";

        /// <summary>ステップ2再DL回数</summary>
        public static string Step2DLRetryCount { get; } = "Step2DLRetryCount";

        /// <summary>ステップ3再DL回数</summary>
        public static string Step3DLRetryCount { get; } = "Step3DLRetryCount";

        /// <summary>チェック方法</summary>
        public static string SendStatusCheckType { get; } = "SendStatusCheckType";

        /// <summary>USB接続 手動接続ガイドの表示</summary>
        public static string USBConnectInfraGuide { get; } = "USBConnectInfraGuide";

        /// <summary>CLS探索失敗後の手動接続ガイド遷移の選択</summary>
        public static string CLSFailManualGuide { get; } = "CLSFailManualGuide";

        /// <summary>無線NICの有効/無効状態の判定と選択</summary>
        public static string WirelessNicState { get; } = "WirelessNicState";

        /// <summary>ホスト設定ツール持ち出し確認結果</summary>
        public static string APPosessionCheck { get; } = "APPosessionCheck";

        /// <summary>SSID選択画面表示後の操作</summary>
        public static string CLSSelectSsidCheck { get; } = "CLSSelectSsidCheck";

        /// <summary>SSIDの暗号化方式</summary>
        public static string CLSSelectSsidEncrypt { get; } = "CLSSelectSsidEncrypt";

        /// <summary>NW経由のドライバインストール結果</summary>
        public static string DriverInstallNw { get; } = "DriverInstallNw";

        /// <summary>NW経由のドライバインストールで探索結果に表示された数</summary>
        public static string DriverInstallNwCount { get; } = "DriverInstallNwCount";

        /// <summary>USB経由のドライバインストール結果</summary>
        public static string DriverInstallUSB { get; } = "DriverInstallUSB";

        /// <summary>USB経由のドライバインストールで作成した表示名</summary>
        public static string DriverInstallFriendly { get; } = "DriverInstallFriendly";

        /// <summary>ドライバインストールで発生したエラーのAPI名</summary>
        public static string DriverInstallErrorAPI { get; } = "DriverInstallErrorAPI";

        /// <summary>ドライバインストールで発生したエラーのログ出力値</summary>
        public static string DriverInstallErrorLog { get; } = "DriverInstallErrorLog";

        /// <summary>プリンタにおけるアクセスポイント電波強度</summary>
        public static string SignalSsidByPrinter { get; } = "SignalSsidByPrinter";

        /// <summary>PCにおけるアクセスポイント電波強度</summary>
        public static string SignalSsidByPC { get; } = "SignalSsidByPC";

        /// <summary>SSID選択画面に同じAPが表示されたかどうか</summary>
        public static string SSIDSelectViewSameAP { get; } = "SSIDSelectViewSameAP";

        /// <summary>プリンタから通知されたアクセスポイント一致状態</summary>
        public static string CLSAPSearchByPrinter { get; } = "CLSAPSearchByPrinter";

        /// <summary>プロファイルから取得した暗号化キー </summary>
        public static string CLSGetPasswordFromProfile { get; } = "CLSGetPasswordFromProfile";
        #endregion

        #region Private関数

        /// <summary>
        /// tagNameについて、ALM送信時点で記録されているViewActivityのリストを取得する
        /// </summary>
        private static List<ViewActivity> ActivitiesFor(string tagName)
        {
            // ToList copies the read-only history into a new List, so the callbacks can use
            // List-only methods such as Find, FindLast, FindLastIndex and FindAll. Every call
            // builds a fresh copy, so callbacks that call ActivitiesFor several times each get
            // their own list.
            List<ViewActivity> allActivities = ActivityHistory.ListAllAsReadOnly().ToList();
            // Tags not in ResetOnSetupStartTagList see the whole history, including earlier passes
            // through the setup flow. For example, StartSetupFlow and Step2DLRetryCount are not in
            // that list, so they count across every restart rather than only the latest one.
            if (!ResetOnSetupStartTagList.Contains(tagName))
            {
                return allActivities;
            }

            // ボタンページで直前にセットアップボタンを押してトップページに戻った場合はここでリセットする
            ViewActivity processingStartPage =
                allActivities.LastOrDefault(va => va.ViewModelName == "WelcomeViewModel" &&
                    (va.ExecutedCommandList?.Exists(vc => vc.CommandName == "DefaultNextButtonCommand") ?? false));
            // If the user never left WelcomeViewModel with DefaultNextButtonCommand, there is no
            // restart point. In that case even a reset tag is computed over the full history. The
            // pattern `is { }` is a plain non-null test.
            if (!(processingStartPage is { }))
            {
                return allActivities;
            }

            // The entry came from LastOrDefault on this same list, so the lookup finds it. Its
            // position is the boundary between earlier runs and the current run.
            int lastIndexOfRestart = allActivities.IndexOf(processingStartPage);
            // Keeps only entries strictly after the restart, so the Welcome entry itself is
            // excluded. Example: with 8 entries and the last qualifying Welcome visit at index 5,
            // only indices 6 and 7 are returned. If the Welcome visit is the final entry, the
            // result is empty and every reset tag falls back to its "no data" value.
            return allActivities.Where((va, index) => index > lastIndexOfRestart).ToList();
        }

        /// <summary>
        /// finishページのViewModel名かどうか判定する
        /// </summary>
        private static bool IsFinishViewModel(string vmName)
        {
            // Matches any of the four finish screens. SETUPEND reports "SUCCESS" as soon as one of
            // them appears anywhere in the history seen for that tag.
            return vmName == "FinishViewModel" ||
                   vmName == "FinishRebootPCViewModel" ||
                   vmName == "FinishLFPViewModel" ||
                   vmName == "FinishSubscriptionViewModel";
        }

        /// <summary>
        /// 99以下の3桁目で切る整数値の文字列変換する
        /// </summary>
        private static string IntToMax99Str(int value)
        {
            // Caps a count at 99 for reporting. Example: 150 gives "99", 99 gives "99" and 7 gives
            // "7". Values below 100, including negatives, pass through unchanged.
            if (value > 99)
            {
                return "99";
            }

            // This uses the current culture's integer formatting, unlike the InvariantCulture
            // formatting used by most other callbacks in the dictionary.
            return value.ToString();
        }

        /// <summary>
        /// 画面遷移前処理のプロセス名
        /// </summary>
        private const string PreNavigateProcessStr = "preNavigateProcess";

        /// <summary>"セットアップ時間"最大値 すでに大きすぎる値が記録に混ざっており、集計費を大きく狂わせているため、それ以上の値をMaxと出す</summary>
        private const uint SetupTimeMax = 99999999;

        /// <summary>
        /// AlmTagの各タグで使われるコールバック定義
        /// </summary>
        public static IReadOnlyDictionary<string, Func<string>> AlmTagActionDictionary { get; } = new Dictionary<string, Func<string>>
        {
            {DevIDName, () => ExtractUsageInfoValueStr("TargetDeviceID", "NONE")},
            {FontSize, () => ExtractAlmUsageInfoValueStr(FontSize, "0")},
            {InstallDate, () => ExtractAlmUsageInfoValueStr(InstallDate, "0")},

            {OnlineWelcomeProcessing, () => ActivitiesFor(OnlineWelcomeProcessing).Find(va => va.ViewModelName == "CommonProductsDLViewModel")?.DisplayTimeSeconds.ToString(CultureInfo.InvariantCulture) ?? "0"},
            {OnlineWelcomeProcessing2, () => ActivitiesFor(OnlineWelcomeProcessing2).Find(va => va.ViewModelName == "UniqueProductsDLViewModel")?.DisplayTimeSeconds.ToString(CultureInfo.InvariantCulture) ?? "0"},

            {SETUPEND, () => ActivitiesFor(SETUPEND).Exists(va => IsFinishViewModel(va.ViewModelName)) ? "SUCCESS" : "NONE"},
            {DEFAULTCOUNTRY, () => ExtractAlmUsageInfoValueStr(DEFAULTCOUNTRY, "NONE")},
            {ScreenSize, () => ExtractAlmUsageInfoValueStr(ScreenSize, "0x0")},
            {DEFAULTLANGID, () => ExtractAlmUsageInfoValueStr(DEFAULTLANGID, "NONE")},
            {TROUBLESHOOTING, () =>
                {
                    // Finds the most recent wireless or wired search-failure screen in the current
                    // run. Only the latest visit counts, so an answer given on an earlier failure
                    // screen is ignored once a newer one exists.
                    ViewActivity lastTroubleShootActivity = ActivitiesFor(TROUBLESHOOTING).FindLast(va => va.ViewModelName=="SearchWirelessPrinterFailViewModel" || va.ViewModelName=="SearchWiredPrinterFailViewModel");
                    if (lastTroubleShootActivity == null)
                    {
                        return "NONE";
                    }
                    // Within that visit, the last OK or Cancel message-box command decides the
                    // outcome. If the screen was left without pressing either button, the tag
                    // stays "NONE".
                    ViewCommand lastTapButtonActivity = lastTroubleShootActivity.ExecutedCommandList.FindLast(vc => vc.CommandName == "InnerMessageBoxOkCommand" || vc.CommandName == "InnerMessageBoxCancelCommand");
                    if (lastTapButtonActivity == null)
                    {
                        return "NONE";
                    }
                    // OK maps to "Accept" and Cancel maps to "refuse"; the lowercase spelling is
                    // the value that is sent.
                    return lastTapButtonActivity.CommandName == "InnerMessageBoxOkCommand" ? "Accept" : "refuse";
                }},
            {COUNTWIRELESSNIC, () => IntToMax99Str(ExtractUsageInfoValue("WirelessNicCount") as int? ?? 0)},
            {COUNTWIREDNIC, () => IntToMax99Str(ExtractUsageInfoValue("WiredNicCount") as int? ?? 0)},
            {
                TUTOWEBLASTCALL, () =>
                              {
                                  // Picks the most recently shown of six manual or instruction
                                  // screens in the current run. An earlier visit to a different
                                  // one of these screens does not matter.
                                  ViewActivity lastWebManualActivity = ActivitiesFor(TUTOWEBLASTCALL).FindLast(va => va.ViewModelName == "WebTRLCLSViewModel" ||
                                                                                                                     va.ViewModelName == "WebTRLManualViewModel" ||
                                                                                                                     va.ViewModelName == "WebTRLManualWithBackButtonViewModel" ||
                                                                                                                     va.ViewModelName == "WebTRLManualWithSelectIFViewModel" ||
                                                                                                                     va.ViewModelName == "WebTRLWiredViewModel" ||
                                                                                                                     va.ViewModelName == "WCKeyPushInstructionViewModel");
                                  // When no such screen was shown, lastWebManualActivity is null,
                                  // no case matches, and the code falls through to "NONE". The
                                  // three manual-screen variants all collapse into "ManualPush".
                                  switch (lastWebManualActivity?.ViewModelName)
                                  {
                                      case "WebTRLCLSViewModel":
                                          return "Cableless";
                                      case "WebTRLManualViewModel":
                                      case "WebTRLManualWithBackButtonViewModel":
                                      case "WebTRLManualWithSelectIFViewModel":
                                          return "ManualPush";
                                      case "WebTRLWiredViewModel":
                                          return "Wired";
                                      case "WCKeyPushInstructionViewModel":
                                          return "WirelessConnectKey";
                                  }
                                  return "NONE";
                              }
            },
            {
                TESTPRINT, () =>
            {
                // Only the latest SetupCompleteViewModel visit in the current run is examined.
                var finishPage = ActivitiesFor(TESTPRINT).FindLast(va => va.ViewModelName == "SetupCompleteViewModel");
                if (finishPage == null)
                {
                    return "NONE";
                }

                // A TestPrintCommand anywhere in that visit reports "Execute", whatever the view
                // state says.
                if (finishPage.ExecutedCommandList.Exists(vc => vc.CommandName == "TestPrintCommand"))
                {
                    return "Execute";
                }

                // The last recorded IsShowTestPrint state is unboxed to bool?. When that state was
                // never recorded, the value is null and the comparison with true is false, so the
                // result is "SkipReboot" rather than "Skip".
                if ((bool?)finishPage.ViewStateList.FindLast(vs => vs.StateName == "IsShowTestPrint")?.StateValue == true)
                {
                    return "Skip";
                }

                // Reached when the test-print option was hidden or its state was not recorded, and
                // no test print was run.
                return "SkipReboot";
            }
            },
            {SetupTime, () =>
                 {
                     // SetupTime is read from the ALM usage info, not from the screen history.
                     var rawValue = ExtractAlmUsageInfoValue(SetupTime);
                     // Only a boxed uint is recognised. A missing value, or a value of any other
                     // numeric type, reports "0".
                     if (rawValue is uint rawUIntValue)
                     {
                         // Clamps outliers to SetupTimeMax so a single huge value cannot distort
                         // the totals. Example: 123456789 becomes "99999999", while 3600 is sent
                         // as "3600".
                         if (rawUIntValue > SetupTimeMax)
                         {
                             rawUIntValue = SetupTimeMax;
                         }

                         return rawUIntValue.ToString(CultureInfo.InvariantCulture);
                     }

                     return "0";
                 }
            },
            {OnlineProcessingCancel, () =>IntToMax99Str(ActivitiesFor(OnlineProcessingCancel).Where(va => va.ViewModelName == "CommonProductsDLCancelingViewModel")?.Count() ?? 0)},
            {OnlineProcessingCancel2, () =>IntToMax99Str(ActivitiesFor(OnlineProcessingCancel2).Where(va => va.ViewModelName == "UniqueProductsDLCancelingViewModel")?.Count() ?? 0)},
            {
                SerialHelp, () =>
            {
                // Collects every visit in the current run to the three printer-list success
                // screens, not just the latest one.
                IEnumerable<ViewActivity> toPrinterListActivities = ActivitiesFor(SerialHelp).Where(va => va.ViewModelName == "SearchFullPrinterSuccessViewModel" ||
                                                                                                           va.ViewModelName == "SearchWirelessPrinterSuccessViewModel" ||
                                                                                                           va.ViewModelName == "SearchWiredPrinterSuccessViewModel");
                // "NONE" means no printer list was shown in this run.
                if (!toPrinterListActivities.Any())
                {
                    return "NONE";
                }

                // "DONOT" means lists were shown but OpenWebManualCommand was never executed on
                // any of them. A single open on any visit gives "OPEN".
                if (!toPrinterListActivities.Where(va => va.ExecutedCommandList.Exists(vc => vc.CommandName == "OpenWebManualCommand")).Any())
                {
                    return "DONOT";
                }

                return "OPEN";
            }
            },
            {
                IPAddSearch, () =>
            {
                // Gathers all visits to the IP address input screen in the current run.
                IEnumerable<ViewActivity> inputIPAddressActivities = ActivitiesFor(IPAddSearch).Where(va => va.ViewModelName == "InputIPAddressViewModel");
                if (!inputIPAddressActivities.Any())
                {
                    return "NONE";
                }
                // Keeps only visits that were left with DefaultNextButtonCommand. If none were,
                // the user saw the screen but never submitted it, and the result is "Back".
                IEnumerable<ViewActivity> exitIPAddressActivities = inputIPAddressActivities.Where(va => va.ExecutedCommandList.Exists(vc => vc.CommandName == "DefaultNextButtonCommand"));
                if (!exitIPAddressActivities.Any())
                {
                    return "Back";
                }
                // Takes the last submitted visit and reads its SelectedIPSearchType. This uses
                // Find, so the first recorded state on that visit is used, and the value is
                // unboxed to IPSearchType?.
                IPSearchType? searchType = (IPSearchType?)exitIPAddressActivities.LastOrDefault()?.ViewStateList.Find(vs => vs.StateName == "SelectedIPSearchType")?.StateValue;
                if (searchType != null)
                {
                    switch (searchType)
                    {
                        case IPSearchType.Ipv4: return "IPv4";
                        case IPSearchType.Ipv6: return "IPv6";
                        case IPSearchType.Host: return "HOST";
                    }
                }
                // Reached when the state is missing or holds a value other than the three handled
                // search types.
                return "Error!";
            }
            },
            {
                IPSearchResult, () =>
            {
                // A success screen anywhere in the current run wins, even if a later search
                // attempt failed.
                var successActivity = ActivitiesFor(IPSearchResult).FindLast(va => va.ViewModelName == "SearchPrinterWithIPAddressSuccessViewModel");
                if (successActivity is { })
                {
                    return "SUCCESS";
                }

                // Without a success, the outcome is taken from the latest search screen, which is
                // looked up in a freshly built activity list.
                var lastSearchPageActivity = ActivitiesFor(IPSearchResult).FindLast(va => va.ViewModelName == "SearchPrinterWithIPAddressViewModel");
                if (!(lastSearchPageActivity is { }))
                {
                    return "NONE";
                }

                // The unsupported-device popup on that search screen is reported as "OtherDevice";
                // any other ending counts as "FAIL".
                if (lastSearchPageActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "ShowPopupCommandUnsupported"))
                {
                    return "OtherDevice";
                }

                return "FAIL";
            }
            },
            {
                DefaultPrinter, () =>
            {
                // Uses the latest SetupCompleteViewModel visit in the history. DefaultPrinter is
                // not in the reset list, so that visit may come from an earlier run.
                var lastPrinterSearchSuccessActivity =
                    ActivitiesFor(DefaultPrinter).FindLast(va => va.ViewModelName == "SetupCompleteViewModel");
                if (lastPrinterSearchSuccessActivity is null)
                {
                    return "NONE";
                }

                // Both flags are unboxed from the last recorded state of each name, and a missing
                // state becomes null.
                bool? isDefaultPrinter = (bool?)lastPrinterSearchSuccessActivity.ViewStateList.FindLast(vc => vc.StateName == "IsDefaultPrinter")?.StateValue;
                bool? isShowDefaultPrinter = (bool?)lastPrinterSearchSuccessActivity.ViewStateList.FindLast(vc => vc.StateName == "IsShowDefaultPrinter")?.StateValue;
                // Only an explicit false for IsShowDefaultPrinter produces "OSDefaultSettingON". A
                // missing state falls through to the IsDefaultPrinter check.
                if (isShowDefaultPrinter == false)
                {
                    return "OSDefaultSettingON";
                }

                // A null IsDefaultPrinter is not true, so it reports "NotDefault".
                return isDefaultPrinter == true ? "Default" : "NotDefault";
            }
            },
            {
                RebootOS, () =>
            {
                // Uses the latest FinishRebootPCViewModel visit anywhere in the history.
                var rebootPCActivity = ActivitiesFor(RebootOS).FindLast(va => va.ViewModelName == "FinishRebootPCViewModel");
                if (!(rebootPCActivity is { }))
                {
                    return "NONE";
                }

                // Only RestartNowCommand counts as a reboot; any other way of leaving that screen
                // is "NotReboot".
                if (rebootPCActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "RestartNowCommand"))
                {
                    return "Reboot";
                }

                return "NotReboot";
            }
            },
            {
                NicError, () =>
            {
                // Collects all visits to the three interface-selection screens.
                IEnumerable<ViewActivity> selectIfActivities = ActivitiesFor(NicError).Where(va =>va.ViewModelName == "SelectIFForCommonProductsViewModel" ||
                                                                                                      va.ViewModelName == "SelectIFForUniqueProductsViewModel" ||
                                                                                                      va.ViewModelName == "SelectIFForWirelessViewModel");
                if (!selectIfActivities.Any())
                {
                    return "NONE";
                }

                // Reports "Error" if a ShowPopupCommand was executed on any of those visits;
                // otherwise the result stays "NONE".
                var error = selectIfActivities.ToList().Exists(va => va.ExecutedCommandList.Exists(vc => vc.CommandName == "ShowPopupCommand" || vc.CommandName == "ShowPopupCommand"));
                return error ? "Error" : "NONE";
            }
            },
            {
                ResultCableless, () =>
            {
                // The CLS result is only reported once CLSConnectionViewModel has been shown at
                // least once.
                ViewActivity clsConnectActivity = ActivitiesFor(ResultCableless)?.FindLast(va => va.ViewModelName == "CLSConnectionViewModel");
                if (clsConnectActivity is null)
                {
                    // セットアップボタンの結果送信時に、結果が入っていない可能性を考慮
                    return "NONE";
                }
                // Finds the latest of the four CLS result screens. Each ActivitiesFor call here
                // builds a new list from the history.
                var resultPageActivity = ActivitiesFor(ResultCableless)?.FindLast(va => va.ViewModelName == "CLSConnectionSuccessViewModel" ||
                                                                                        va.ViewModelName == "CLSFailAfterReturnPCSsidViewModel" ||
                                                                                        va.ViewModelName == "CLSFailViewModel" ||
                                                                                        va.ViewModelName == "CLSDisconnectViewModel");

                if (resultPageActivity != null)
                {
                    // Finds the index of that same latest result screen, using the same four
                    // names. It falls back to -1 only when the call yields null.
                    int lastResultIndex = ActivitiesFor(ResultCableless)?.FindLastIndex(va => va.ViewModelName == "CLSConnectionSuccessViewModel" ||
                                                                                va.ViewModelName == "CLSFailAfterReturnPCSsidViewModel" ||
                                                                                va.ViewModelName == "CLSFailViewModel" ||
                                                                                va.ViewModelName == "CLSDisconnectViewModel") ?? -1;
                    // Picks the screen immediately before the result, which tells the caller how
                    // the result was reached. When the result is the first entry,
                    // ElementAtOrDefault(-1) returns null and none of the predecessor checks below
                    // match.
                    ViewActivity preResultPageActivity = ActivitiesFor(ResultCableless)?.ElementAtOrDefault(lastResultIndex-1);
                    // A success is split by its predecessor screen. Example:
                    // [CLSConnectionViewModel, SearchPrinterAfterCLSViaSelectSsidViewModel,
                    // CLSConnectionSuccessViewModel] with IsConnectAutoPW true gives
                    // "SSIDSuccessAutoPW".
                    if (resultPageActivity?.ViewModelName == "CLSConnectionSuccessViewModel")
                    {
                        // The `as bool?` conversion yields null for a missing or non-bool value,
                        // which counts as not automatic.
                        var isAutoPW = ExtractUsageInfoValue("IsConnectAutoPW") as bool?;

                        if (preResultPageActivity?.ViewModelName == "CLSConnectWithWifiProfileViewModel")
                        {
                            return isAutoPW == true ? "HostSSIDSuccessAutoPW" : "HostSSIDSuccess";
                        }
                        if (preResultPageActivity?.ViewModelName == "SearchPrinterAfterCLSViaSelectSsidViewModel" ||
                            preResultPageActivity?.ViewModelName == "SearchPrinterAfterCLSViaSelectSsidWithPrinterRebootViewModel")
                        {
                            return isAutoPW == true ? "SSIDSuccessAutoPW" : "SSIDSuccess";
                        }
                        // Success through any other predecessor screen is reported as plain
                        // "Success".
                        return "Success";
                    }
                    if (resultPageActivity?.ViewModelName == "CLSFailAfterReturnPCSsidViewModel")
                    {
                        return "HostSSIDFail";
                    }
                    // A failure reached straight after CLSSendSettingsViaSelectSsidViewModel is
                    // "SSIDFail"; any other failure is "Fail".
                    if (resultPageActivity?.ViewModelName == "CLSFailViewModel")
                    {
                        if (preResultPageActivity?.ViewModelName == "CLSSendSettingsViaSelectSsidViewModel")
                        {
                            return "SSIDFail";
                        }
                        return "Fail";
                    }
                    if (resultPageActivity?.ViewModelName == "CLSDisconnectViewModel")
                    {
                        // CLSDisconnectViewModel as the latest result is reported as "SSIDSkip".
                        return "SSIDSkip";
                    }
                }
                return "NONE";
            }
            },
            {
                ResultInfraCablelessFail, () =>
            {
                // Reads the single stored ClsFailResult and tests it against several enum types in
                // turn. A boxed enum only matches its own type, so at most one of these blocks can
                // apply.
                if (ExtractUsageInfoValue("ClsFailResult") is CLSProcessResult clsFailResult)
                {
                    switch (clsFailResult)
                    {
                        // Maps each handled CLSProcessResult to a failure code. Unhandled values
                        // leave the switch and fall through to the history checks further down.
                        case CLSProcessResult.CLSChangePCSsidExecuteFail:
                            return "Fail_APSearch";
                        case CLSProcessResult.CLSSearchFail:
                            return "Fail_Connect";
                        case CLSProcessResult.NextActionSelectIf:
                            return "Fail_DetectCLS";
                        case CLSProcessResult.CLSChangePCSsidResultUnknown:
                        case CLSProcessResult.CLSCheckStatusResultUnknown:
                        case CLSProcessResult.CLSSetExceedMaxNetwork:
                            return "Fail_Setting";
                        case CLSProcessResult.CLSChangePCSsidIpv4DisabledFail:
                            // IPv4無効時と判別つかないケースとあるので呼分け
                            if ((bool)ExtractUsageInfoValue("IsExistIpv4EnableNic"))
                            {
                                return "Fail_Network";
                            }
                            else
                            {
                                return "Fail_IPv4Disabled";
                            }

                    }
                }
                // A disconnect with or without a temporary profile is reported the same way, as
                // "Fail_DisConnect".
                if (ExtractUsageInfoValue("ClsFailResult") is CLSDisconnectResult clsDisconnectResult &&
                         (clsDisconnectResult == CLSDisconnectResult.Disconnected ||
                          clsDisconnectResult == CLSDisconnectResult.DisconnectedWithTemporaryProfile))
                {
                    return "Fail_DisConnect";
                }
                // Only the Fail value of CLSChangePCSsidResult is reported; other values continue
                // to the next checks.
                if (ExtractUsageInfoValue("ClsFailResult") is CLSChangePCSsidResult clsChangeSsidResult)
                {
                    if (clsChangeSsidResult == CLSChangePCSsidResult.Fail)
                    {
                        return "Fail_Change";
                    }
                }
                // Only two CLSAfterChangePCSsidResult values have codes; other values continue.
                if (ExtractUsageInfoValue("ClsFailResult") is CLSAfterChangePCSsidResult clsAfterChangeResult)
                {
                    switch (clsAfterChangeResult)
                    {
                        case CLSAfterChangePCSsidResult.CLSSearchManual:
                            return "Fail_SearchAfterChange";
                        case CLSAfterChangePCSsidResult.FailToConnectInternet:
                            return "Fail_InternetConnect";
                    }
                }
                if (ExtractUsageInfoValue("ClsFailResult") is CLSReconnectPCSsidResult clsChangeConnectResult)
                {
                    if (clsChangeConnectResult == CLSReconnectPCSsidResult.Fail)
                    {
                        return "Fail_ChangeWithProfile";
                    }
                }

                // ViewProcessResult.Fail as the stored result means the search itself failed.
                if (ExtractUsageInfoValue("ClsFailResult") is ViewProcessResult clsViewFailResult)
                {
                    if (clsViewFailResult == ViewProcessResult.Fail)
                    {
                        return "Fail_Search";
                    }
                }

                // With no reportable stored result, the history decides. Returning to the original
                // SSID on the latest post-change search screen counts as a refusal of the SSID
                // change.
                var clsSearchFailActivity = ActivitiesFor(ResultInfraCablelessFail).FindLast(va => va.ViewModelName == "CLSSearchPrinterAfterChangePCSsidViewModel");
                if (clsSearchFailActivity != null)
                {
                    if (clsSearchFailActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "ReturnToOriginalSsidCommand"))
                    {
                        return "Fail_SsidChangeRefuse";
                    }
                }

                // As a last resort, any CLSFailViewModel in the current run gives the generic
                // "Fail".
                var clsFailActivity =
                    ActivitiesFor(ResultInfraCablelessFail).FindLast(va => va.ViewModelName == "CLSFailViewModel");
                if (clsFailActivity != null)
                {
                    return "Fail";
                }


                return "NONE";
            }
            },
            {SelectSSIDError, () => IntToMax99Str(ExtractUsageInfoValue("PasswordErrorCount") as int? ?? 0)},
            {SelectSSIDFormatError, () => IntToMax99Str(ExtractUsageInfoValue("PasswordFormatErrorCount") as int? ?? 0)},
            {SSIDViewMessage, () =>
                                {
                                    // Only the latest CLSConnectionViewModel visit is checked for
                                    // popups.
                                    var clsActivity = ActivitiesFor(SSIDViewMessage).FindLast(va => va.ViewModelName == "CLSConnectionViewModel");
                                    if (clsActivity != null)
                                    {
                                        // The checks run in priority order: the 5 GHz warning,
                                        // then the not-connected SSID popup, then the AP search
                                        // failure. If one visit showed several of these popups,
                                        // the earliest check in this order wins.
                                        if (clsActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "InnerShow5GHzWarningPopupCommand"))
                                        {
                                            return "5GHz";
                                        }
                                        if (clsActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "InnerShowNotConnectedSsidPopupCommand"))
                                        {
                                            return "NoProfile";
                                        }

                                        if (clsActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "InnerShowApSearchFailPopupCommand"))
                                        {
                                            return "Normal";
                                        }

                                    }

                                    return "NONE";
                                }},
            {ConnectSSID, () =>
                                {
                                    // A switch on the boxed value with enum constants only matches
                                    // a WifiFrequencyBand holding that value. Null or any other
                                    // object reports "Unknown".
                                    switch (ExtractUsageInfoValue("ConnectedSsidFrequency"))
                                    {
                                        case WifiFrequencyBand._24GHz:
                                            return "24";
                                        case WifiFrequencyBand._5GHz:
                                            return "5";
                                    }

                                    return "Unknown";
                                }},
            {ConnectChannel, () => ((uint?)ExtractUsageInfoValue("ConnectedSsidChannel"))?.ToString(CultureInfo.InvariantCulture) ?? "0"},
            {EncryptScheme, () =>
                            {
                                // Groups the detailed authentication types into three report
                                // buckets. Open networks count as "NONE".
                                switch (ExtractUsageInfoValue("ConnectedSsidEncrypt"))
                                {
                                    case ApPassAuthentication.None:
                                        return "NONE";
                                    case ApPassAuthentication.WpaEap:
                                    case ApPassAuthentication.WpaPsk:
                                    case ApPassAuthentication.WpaWpa2mixEap:
                                    case ApPassAuthentication.Wpa2Eap:
                                    case ApPassAuthentication.Wpa2Psk:
                                    case ApPassAuthentication.WpaWpa2mixPsk:
                                        return "WPA_WPA2";
                                    // Mixed WPA2/WPA3 modes count as WPA3, while WPA/WPA2 mixed
                                    // modes count as WPA_WPA2.
                                    case ApPassAuthentication.Wpa2Wpa3mixPsk:
                                    case ApPassAuthentication.Wpa3Eap:
                                    case ApPassAuthentication.Wpa3192Eap:
                                    case ApPassAuthentication.Wpa3Sae:
                                    case ApPassAuthentication.Wpa2Wpa3mixEap:
                                        return "WPA3";
                                }

                                // Reached for a missing value or an authentication type not listed
                                // above.
                                return "Unknown";
                            }},
            {NeedProxy, () => (bool?)ExtractUsageInfoValue("IsNeedProxyAuth") == true ? "Proxy" : "NONE"},
            {
                DetectionUSB, () =>
                {
                    // The default result "NONE" stays in place unless one of the branches below
                    // overwrites it.
                    var result = "NONE";
                    var waitConnectUsb =
                        ActivitiesFor(DetectionUSB).FindLast(va => va.ViewModelName == "WaitConnectUSBViewModel");
                    var connectionCheck = ActivitiesFor(DetectionUSB).FindLast(va =>
                        va.ViewModelName == "ConnectionCheckForUSBPrinterViewModel");
                    // When the USB wait screen was never shown, the result depends on the USB
                    // connection-check screen instead.
                    if (waitConnectUsb == null)
                    {
                        if (connectionCheck == null)
                        {
                            result = "NONE";
                        }
                        else
                        {
                            // Reads the last StartupProcess result of that screen as an object
                            // array. A missing process or a non-array result gives null.
                            var rawResult = connectionCheck?.ExecutedProcessList
                                .FindLast(vp => vp.ProcessName == "StartupProcess")?.ProcessResult as object[];
                            if (rawResult?[0] is ViewProcessResult viewResult)
                            {
                                // Needs Success in element 0 and a boxed true anywhere in the
                                // array. Example: [Success, false, true] gives "Success_Before",
                                // while [Success, false] leaves "NONE".
                                if (viewResult == ViewProcessResult.Success && rawResult.Contains(true))
                                {
                                    result = "Success_Before";
                                }
                            }
                        }
                    }
                    else if (waitConnectUsb.ExecutedCommandList.Exists(vc =>
                        vc.CommandName == "AutoNavigateCommand"))
                    {
                        // The USB wait screen takes precedence over the connection-check screen:
                        // AutoNavigateCommand on its latest visit gives "Success".
                        result = "Success";
                    }
                    else
                    {
                        // Any other exit from the USB wait screen is "Fail", even if a
                        // connection-check screen was also shown.
                        result = "Fail";
                    }

                    return result;
                }
            },
            {
                WebManualConnectingUSB, () =>
                                     {
                                         // Only the latest USB wait screen visit is examined for
                                         // the guide prompt.
                                         var lastActivity = ActivitiesFor(WebManualConnectingUSB)
                                             .FindLast(va => va.ViewModelName == "WaitConnectUSBViewModel");
                                         if (lastActivity == null)
                                             return "NONE";
                                         // Uses the last Yes or No answer, so if the prompt was
                                         // answered more than once, the final answer is reported.
                                         var tapButton = lastActivity.ExecutedCommandList.FindLast(vc =>
                                             vc.CommandName == "InnerMessageBoxYesCommand" ||
                                             vc.CommandName == "InnerMessageBoxNoCommand");
                                         if (tapButton == null)
                                             return "NONE";
                                         return tapButton.CommandName == "InnerMessageBoxYesCommand"
                                             ? "Guide"
                                             : "Cancel";
                                     }
            },
            {InitialSetupNotComplete, () => ExtractUsageInfoValueStr("FirstSupportCode", "NONE")},
            {InitialSetupNotCompleteLast, () => ExtractUsageInfoValueStr("LatestSupportCode", "NONE")},
            {InitialSetupNotCompleteSkip, () => ExtractUsageInfoValueStr("LatestSupportCodeOnSkip", "NONE")},
            {
                PrinterSearchResult, () =>
            {
                // Takes the latest of the three printer-list success screens in the current run.
                var lastPrinterSearchSuccessActivity =
                    ActivitiesFor(PrinterSearchResult).FindLast(va => va.ViewModelName == "SearchFullPrinterSuccessViewModel" ||
                                                                        va.ViewModelName == "SearchWiredPrinterSuccessViewModel" ||
                                                                        va.ViewModelName == "SearchWirelessPrinterSuccessViewModel");
                if (lastPrinterSearchSuccessActivity is null)
                {
                    return "NONE";
                }

                // Commands are checked in a fixed priority: OtherPrinterCommand, then back, then
                // next. If one visit executed more than one of them, the earlier check decides.
                if (lastPrinterSearchSuccessActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "OtherPrinterCommand"))
                {
                    return "NotInList";
                }

                if (lastPrinterSearchSuccessActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "DefaultBackButtonCommand"))
                {
                    return "Back";
                }

                if (lastPrinterSearchSuccessActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "NextButtonCommand"))
                {
                    return "Next";
                }
                return "NONE";
            }
            },
            {PrinterSearchAfterCLS, () =>
                                     {
                                         // Takes the display time of the latest after-CLS search
                                         // screen.
                                         var lastSearchActivity = ActivitiesFor(PrinterSearchAfterCLS).FindLast(va => va.ViewModelName == "SearchPrinterAfterCLSViewModel");
                                         // That time is reported only if a CLS success screen
                                         // exists in the current run; otherwise the result is "0".
                                         // InvariantCulture keeps the format independent of the
                                         // PC's regional settings.
                                         return ActivitiesFor(PrinterSearchAfterCLS).Exists(va => va.ViewModelName == "CLSConnectionSuccessViewModel") ?
                                             lastSearchActivity?.DisplayTimeSeconds.ToString(CultureInfo.InvariantCulture) ?? "0"
                                             : "0";
                                     }
            },
            {CountSameSSIDPCConnecting, () => IntToMax99Str(ExtractUsageInfoValue("SameSsidCount") as int? ?? 0)},
            {
                OnlineProcessingDLSize, () => ExtractUsageInfoValueStr("CommonProductsTotalDLSize", "0")
            },
            {
                OnlineProcessingDLTime, () => ExtractUsageInfoValueStr("CommonProductsTotalDLTime", "0")
            },
            {
                UnSupportDeviceDetect, () =>
                {
                    // Collects visits to the full search screen and the USB wait screen, where an
                    // unsupported device can be announced.
                    var lastActivities = ActivitiesFor(UnSupportDeviceDetect).FindAll(va => va.ViewModelName == "SearchFullPrinterViewModel" ||
                                                                                            va.ViewModelName == "WaitConnectUSBViewModel");
                    if (lastActivities != null)
                    {
                        // Takes the latest of those visits that showed a message box. Visits
                        // without ShowMessageBoxCommand are ignored.
                        var error = lastActivities.FindLast(va => va.ExecutedCommandList.Exists(vc => vc.CommandName == "ShowMessageBoxCommand"));
                        if (error is { })
                        {
                            // userSelect is null when the box was never answered with one of these
                            // two commands, and the result is then "NONE".
                            var userSelect = error.ExecutedCommandList.FindLast(vc => vc.CommandName == "InnerCommandForSelectOKUnsupportedDevice" || vc.CommandName == "InnerMessageBoxCancelCommand");
                            if (userSelect == null)
                            {
                                return "NONE";
                            }
                            // The code combines the button with the screen. OK or Cancel on the
                            // full search screen gives the AllPrinterSearch codes, and OK or
                            // Cancel on the USB wait screen gives the USBConnect codes.
                            if (userSelect.CommandName == "InnerCommandForSelectOKUnsupportedDevice" && error.ViewModelName == "SearchFullPrinterViewModel")
                            {
                                return "OKAtAllPrinterSearch";
                            }
                            if (userSelect.CommandName == "InnerMessageBoxCancelCommand" && error.ViewModelName == "SearchFullPrinterViewModel")
                            {
                                return "CancelAtAllPrinterSearch";
                            }
                            if (userSelect.CommandName == "InnerCommandForSelectOKUnsupportedDevice" && error.ViewModelName == "WaitConnectUSBViewModel")
                            {
                                return "OKAtUSBConnect";
                            }
                            if (userSelect.CommandName == "InnerMessageBoxCancelCommand" && error.ViewModelName == "WaitConnectUSBViewModel")
                            {
                                return "CancelAtUSBConnect";
                            }
                        }
                    }
                    return "NONE";
                }
            },
            {
                UnSupportDeviceID, () =>
                {
                    // Device IDs are joined with commas, and the result is limited to 255
                    // characters.
                    string splitStr = ",";
                    int maxLength = 255;
                    // The stored value must be an IList<object>; any other shape reports "NONE".
                    if (ExtractUsageInfoValue("UnSupportDeviceIDList") is IList<object> unSupportPrinterList)
                    {
                        // Entries that are not IPrinter become null IDs, and string.Join writes
                        // each null as an empty string between commas.
                        var unSupportDeviceIDList = unSupportPrinterList.ToList()?.ConvertAll(p => (p as IPrinter)?.DeviceID);
                        if (unSupportDeviceIDList == null)
                        {
                            return "NONE";
                        }

                        // The IDs are joined in their list order.
                        var result = string.Join(splitStr, unSupportDeviceIDList);
                        if (result.Length > maxLength)
                        {
                            // Truncates the joined string at a comma boundary so that no partial
                            // ID is sent. Example: thirteen 20-character IDs join to 272
                            // characters. The first 255 characters end 3 characters into the 13th
                            // ID. The last comma is at index 251, so the result is the first
                            // twelve IDs, 251 characters long.
                            result = result.Substring(0, maxLength);
                            result = result.Substring(0, result.LastIndexOf(splitStr, StringComparison.InvariantCulture));
                        }

                        return result;
                    }

                    return "NONE";
                }
            },
            {
                SmartGSResult, () =>
            {
                // Takes the latest of the four SmartGS screens in the history.
                var smartGSComplete = ActivitiesFor(SmartGSResult).FindLast(va => va.ViewModelName == "SmartGSDownloadViewModel"||
                                                                                  va.ViewModelName == "SmartGSViewModel"||
                                                                                  va.ViewModelName == "SmartGSViaUsbViewModel"||
                                                                                  va.ViewModelName == "SmartGSViaUsbDownloadViewModel");

                if (smartGSComplete==null)
                {
                    return "NONE";
                }

                //Wifi繋ぎの画面で挟まれるかどうか
                if (smartGSComplete.ViewModelName == "SmartGSDownloadViewModel")
                {
                    // An error popup on the download screen reports "DownloadFail" immediately.
                    if (smartGSComplete?.ExecutedCommandList?.Exists(vc => vc.CommandName == "ShowErrorPopupCommand")==true)
                    {
                        return "DownloadFail";
                    }

                    //WifiインフラへのユーザーによるConnect発生で、USBへの繋ぎまで継続するかの判定をやり直す

                    smartGSComplete = ActivitiesFor(SmartGSResult).FindLast(va => va.ViewModelName == "SmartGSViaUsbViewModel"||
                                                                                      va.ViewModelName == "SmartGSViaUsbDownloadViewModel");

                    // Without that popup, the outcome is taken from the latest USB SmartGS screen
                    // instead. If no USB SmartGS screen exists, the result is "NONE", even though
                    // the download screen was shown.
                    if (smartGSComplete == null)
                    {
                        return "NONE";
                    }
                }

                switch (smartGSComplete.ViewModelName)
                {
                    case "SmartGSViaUsbDownloadViewModel":
                        // On the USB download screen only a stored IsDownloadError of true is
                        // reported. Otherwise the code breaks out and reports "NONE".
                        var rowResult = ExtractUsageInfoValue("IsDownloadError");
                        if (rowResult is bool isDLError)
                        {
                            if (isDLError)
                            {
                                return "DownloadFail";
                            }
                        }

                        break;

                    case "SmartGSViewModel":
                    case "SmartGSViaUsbViewModel":

                        // The connection-error manual button marks a connection failure, whatever
                        // happened afterwards.
                        if (smartGSComplete.ExecutedCommandList
                            .Exists(vc => vc.CommandName == "ShowWebManualButtonForConnectionError"))
                        {
                            return "ConnectionFail";
                        }

                        // If this SmartGS screen is the very last activity in the history, the
                        // flow never moved past it, and the result is "Fail". Otherwise a later
                        // screen followed and the result is "Success".
                        if (smartGSComplete == ActivitiesFor(SmartGSResult).FindLast(va => true))
                        {
                            return "Fail";
                        }

                        return "Success";
                }

                return "NONE";
            }
            },
            {
                SmartGSConnectionErrorCount, () => IntToMax99Str(ExtractUsageInfoValue("ConnectionErrorCount") as int? ?? 0)
            },
            {
                DotNetInstallTime, () => ExtractAlmUsageInfoValueStr(DotNetInstallTime, "0")
            },
            {
                DotNetInstalledVersion, () => ExtractAlmUsageInfoValueStr(DotNetInstalledVersion, "0")
            },
            {
                SelectedLangID, () => ExtractAlmUsageInfoValueStr(SelectedLangID, "NONE")
            },
            {
                SelectedResidenceID, () => ExtractAlmUsageInfoValueStr(SelectedResidenceID, "NONE")
            },
            {
                FirstSearchCLS, () => IntToMax99Str(ExtractAlmUsageInfoValue(FirstSearchCLS) as int? ?? 0)
            },
            {
                FirstSearchWifiInfra, () => IntToMax99Str(ExtractAlmUsageInfoValue(FirstSearchWifiInfra) as int? ?? 0)
            },
            {
                FirstSearchUSB, () => IntToMax99Str(ExtractAlmUsageInfoValue(FirstSearchUSB) as int? ?? 0)
            },
            {
                FirstSearchDirect, () => IntToMax99Str(ExtractAlmUsageInfoValue(FirstSearchDirect) as int? ?? 0)
            },
            {
                FirstSearchResultsList, () => IntToMax99Str(ExtractAlmUsageInfoValue(FirstSearchResultsList) as int? ?? 0)
            },
            {
                FirstHitCLSDevID, () => (ExtractUsageInfoValue("DetectedClsDevID") as IPrinter)?.DeviceID ?? "NONE"
            },
            {
                FirstHitCLS, () =>
                 {
                     // Only the latest full search visit in the current run is examined.
                     var lastSearchActivity = ActivitiesFor(FirstHitCLS).FindLast(va =>
                         va.ViewModelName == "SearchFullPrinterViewModel");
                     if (lastSearchActivity == null)
                     {
                         return "NONE";
                     }
                     // ConnectCommand takes priority over choosing another interface from the
                     // popup.
                     if (lastSearchActivity.ExecutedCommandList.Exists(vc =>
                         vc.CommandName == "ConnectCommand"))
                     {
                         return "Connect";
                     }
                     if (lastSearchActivity.ExecutedCommandList.Exists(vc =>
                         vc.CommandName == "OtherConnectIFInPopupCommand"))
                     {
                         return "OtherConnection";
                     }

                     return "NONE";
                 }
            },
            {
                CLSSignal, () => ExtractUsageInfoValueStr("SignalLevelOfClsPrinter", "NONE")
            },
            {
                StartSetupFlow, () => IntToMax99Str(ActivitiesFor(StartSetupFlow)
                    .Where(va => va.ViewModelName == "WelcomeViewModel")
                    .Where(va =>
                        va.ExecutedCommandList.Exists(vc =>
                            vc.CommandName == "DefaultNextButtonCommand"))
                    .Count())
            },
            {
                InterfaceSelect, () =>
                {
                    // Takes the latest of nine screens where a connection interface can be chosen
                    // or confirmed. Which screen it is decides how the interface is read.
                    var lastActivity = ActivitiesFor(InterfaceSelect)
                        .FindLast(va => va.ViewModelName == "SearchFullPrinterViewModel" ||
                                        va.ViewModelName == "SearchFullPrinterSuccessViewModel" ||
                                        va.ViewModelName == "SelectIFForCommonProductsViewModel" ||
                                        va.ViewModelName == "SelectIFForUniqueProductsViewModel" ||
                                        va.ViewModelName == "SelectIFForWirelessViewModel" ||
                                        va.ViewModelName == "PrinterInfoDLViewModel" ||
                                        va.ViewModelName == "GetDeviceStatusForInitialSetupViewModel" ||
                                        va.ViewModelName == "SmartGSViaUsbDownloadViewModel" ||
                                        va.ViewModelName == "SmartGSViaUsbCompleteViewModel");
                    if (lastActivity != null)
                    {
                        switch (lastActivity.ViewModelName)
                        {
                            // On the full search screen, only a ConnectCommand counts, as the
                            // automatic CLS route. Without it the code breaks out to "NONE".
                            case "SearchFullPrinterViewModel":
                                if (lastActivity.ExecutedCommandList.Exists(vc =>
                                    vc.CommandName == "ConnectCommand"))
                                {
                                    return "CLS_Auto";
                                }

                                break;
                            // ConnectCommand on the printer-list screen is the list-based CLS
                            // route.
                            case "SearchFullPrinterSuccessViewModel":
                                if (lastActivity.ExecutedCommandList.Exists(vc =>
                                    vc.CommandName == "ConnectCommand"))
                                {
                                    return "CLS_List";
                                }

                                break;
                            case "SelectIFForCommonProductsViewModel":
                                // Selects the latest visit to this screen that was left with
                                // NextButtonCommand, which can be earlier than the latest visit
                                // overall. Without any such visit, the result is "NONE".
                                var filteredSelectIf = ActivitiesFor(InterfaceSelect)
                                    .FindAll(va => va.ViewModelName == "SelectIFForCommonProductsViewModel");
                                lastActivity = filteredSelectIf.FindLast(va => va.ExecutedCommandList.Exists(vc =>
                                    vc.CommandName == "NextButtonCommand"));
                                if (lastActivity is null)
                                {
                                    return "NONE";
                                }

                                // The last SelectedIF state is unboxed to ConnectIF?. Missing or
                                // unhandled values break out to "NONE".
                                var connectIF = (ConnectIF?)lastActivity.ViewStateList
                                    .FindLast(vs => vs.StateName == "SelectedIF")?.StateValue;
                                if (connectIF != null)
                                {
                                    switch (connectIF)
                                    {
                                        case ConnectIF.USB: return "USB";
                                        case ConnectIF.WIFI_INFRA: return "WirelessInfra";
                                        case ConnectIF.WIRED_INFRA:
                                            return "WiredInfra";
                                    }
                                }

                                break;
                            case "SelectIFForUniqueProductsViewModel":
                                var filteredSelectIfUnique = ActivitiesFor(InterfaceSelect)
                                    .FindAll(va => va.ViewModelName == "SelectIFForUniqueProductsViewModel");
                                // Uses the same rule as the common-products screen: the latest
                                // visit left with NextButtonCommand decides, and without one the
                                // result is "NONE".
                                lastActivity = filteredSelectIfUnique.FindLast(va => va.ExecutedCommandList.Exists(vc =>
                                    vc.CommandName == "NextButtonCommand"));
                                if (lastActivity is null)
                                {
                                    return "NONE";
                                }

                                var connectIFUnique = (ConnectIF?)lastActivity.ViewStateList
                                    .FindLast(vs => vs.StateName == "SelectedIF")?.StateValue;
                                if (connectIFUnique != null)
                                {
                                    switch (connectIFUnique)
                                    {
                                        case ConnectIF.USB:
                                            // Gathers the activities whose IDtoBack equals the
                                            // chosen visit's ID. A DetectUSBDeviceViewModel among
                                            // them with no WaitConnectUSBViewModel is reported as
                                            // "USB_List_Connect"; otherwise the result is
                                            // "USB_List".
                                            var usbInfoList = ActivitiesFor(InterfaceSelect).Where(va => va.IDtoBack == lastActivity.ID).ToList();
                                            var usbInfoActivity = usbInfoList.Find(va => va.ViewModelName == "WaitConnectUSBViewModel");
                                            var isDetect = usbInfoList.Find(va => va.ViewModelName == "DetectUSBDeviceViewModel");
                                            if (isDetect != null && usbInfoActivity == null)
                                            {
                                                return "USB_List_Connect";
                                            }

                                            return "USB_List";
                                        case ConnectIF.WIFI_INFRA:
                                            // Element 0 of the last preNavigateProcess result is
                                            // read as the wireless connect flag. A missing process
                                            // or missing value gives null and reports the plain
                                            // "WirelessInfra_List".
                                            var isConnectWireless = (bool?)((object[])lastActivity.ExecutedProcessList
                                                .FindLast(vp => vp.ProcessName == PreNavigateProcessStr)?.ProcessResult)?[0];
                                            if (isConnectWireless == true)
                                            {
                                                return "WirelessInfra_List_Connect";
                                            }

                                            return "WirelessInfra_List";
                                        case ConnectIF.WIRED_INFRA:
                                            // Element 2 of the same preNavigateProcess result
                                            // array is read for the wired connection case.
                                            var isConnectWired = (bool?)((object[])lastActivity.ExecutedProcessList
                                                .FindLast(vp => vp.ProcessName == PreNavigateProcessStr)?.ProcessResult)?[2];
                                            if (isConnectWired == true)
                                            {
                                                return "WiredInfra_List_Connect";
                                            }

                                            return "WiredInfra_List";
                                    }
                                }

                                break;

                            case "SelectIFForWirelessViewModel":
                                var filteredSelectIfWireless = ActivitiesFor(InterfaceSelect)
                                    .FindAll(va => va.ViewModelName == "SelectIFForWirelessViewModel");
                                // Uses the same latest-Next-visit rule, but reads SelectedWifiIF
                                // and distinguishes infrastructure from direct connection.
                                lastActivity = filteredSelectIfWireless.FindLast(va => va.ExecutedCommandList.Exists(vc =>
                                    vc.CommandName == "NextButtonCommand"));
                                if (lastActivity is null)
                                {
                                    return "NONE";
                                }
                                var connectWifiIF = (ConnectWifiIF?)lastActivity.ViewStateList
                                    .FindLast(vs => vs.StateName == "SelectedWifiIF")?.StateValue;
                                if (connectWifiIF != null)
                                {
                                    switch (connectWifiIF)
                                    {
                                        case ConnectWifiIF.Infra:
                                            // Infrastructure is read from element 0 of the
                                            // preNavigateProcess result, as in the unique-products
                                            // case.
                                            var isConnectWireless = (bool?)((object[])lastActivity.ExecutedProcessList
                                                .FindLast(vp => vp.ProcessName == PreNavigateProcessStr)?.ProcessResult)?[0];
                                            if (isConnectWireless == true)
                                            {
                                                return "WirelessInfra_List_Connect";
                                            }

                                            return "WirelessInfra_List";
                                        case ConnectWifiIF.Direct: return "Direct_List";
                                    }
                                }

                                break;

                            case "PrinterInfoDLViewModel":
                                // On the printer information screen, the connect commands are
                                // checked in the order wireless, wired, USB. The first one found
                                // decides.
                                if (lastActivity.ExecutedCommandList.Exists(vc =>
                                    vc.CommandName == "ConnectByWirelessCommand"))
                                {
                                    return "WirelessInfra_List_Connect";
                                }

                                if (lastActivity.ExecutedCommandList.Exists(vc =>
                                    vc.CommandName == "ConnectByWiredCommand"))
                                {
                                    return "WiredInfra_List_Connect";
                                }

                                if (lastActivity.ExecutedCommandList.Exists(vc =>
                                    vc.CommandName == "ConnectByUSBCommand"))
                                {
                                    return "USB_List_Connect";
                                }

                                break;

                            //SmartGSで対象機種ありの場合
                            case "SmartGSViaUsbDownloadViewModel":
                            case "SmartGSViaUsbCompleteViewModel":
                            case "GetDeviceStatusForInitialSetupViewModel":
                                // On these SmartGS and status screens, the Wi-Fi setup command
                                // gives "WirelessInfra_List" without the _Connect suffix. The two
                                // USB commands give "USB_List_Connect".
                                if (lastActivity.ExecutedCommandList.Exists(vc =>
                                    vc.CommandName == "WifiInfraSetupCommand"))
                                {
                                    return "WirelessInfra_List";
                                }

                                if (lastActivity.ExecutedCommandList.Exists(vc =>
                                    vc.CommandName == "ConnectByUSBCommand") ||
                                    lastActivity.ExecutedCommandList.Exists(vc =>
                                    vc.CommandName == "UsbSetupCommand"))
                                {
                                    return "USB_List_Connect";
                                }

                                break;
                        }
                    }

                    return "NONE";
                }
            },
            {
                UserRegist, () =>
                {
                    // Reads the download, install and execute results; they are checked in reverse
                    // order below.
                    var eisrUseRegistDLStatus = ExtractUsageInfoValue("EISRDownloadResult");
                    var eisrUseRegistInstallStatus = ExtractUsageInfoValue("EISRInstallResult");
                    var eisrUseRegistExeStatus = ExtractUsageInfoValue("EISRExecuteResult");
                    // The execute result is checked first, so a stored execution outcome overrides
                    // the install and download outcomes.
                    if (eisrUseRegistExeStatus is ViewProcessResult exeResult)
                    {
                        if (exeResult == ViewProcessResult.Success)
                        {
                            return "EIS_SilentSuccess";
                        }

                        if (exeResult == ViewProcessResult.Fail)
                        {
                            return "EIS_SilentFail";
                        }
                    }

                    if (eisrUseRegistInstallStatus is ViewProcessResult installResult)
                    {
                        if (installResult == ViewProcessResult.Success)
                        {
                            // A successful install with no execution outcome is reported as
                            // "EIS_Incompatible".
                            return "EIS_Incompatible";
                        }

                        if (installResult == ViewProcessResult.Fail)
                        {
                            return "EIS_InstallFail";
                        }
                    }

                    // Only a download failure is reported; a successful download with no later
                    // result stays "NONE".
                    if (eisrUseRegistDLStatus is ViewProcessResult dlResult)
                    {
                        if (dlResult == ViewProcessResult.Fail)
                        {
                            return "EIS_DownloadFail";
                        }
                    }
                    return "NONE";
                }
            },
            {FirstSearchWiredInfra, () => IntToMax99Str(ExtractAlmUsageInfoValue(FirstSearchWiredInfra) as int? ?? 0)},
            {
                WifiTutorialSearchResult, () =>
                    {
                        // Takes the latest of the wireless search success, targeted success and
                        // failure screens in the current run.
                        var lastActivity = ActivitiesFor(WifiTutorialSearchResult).FindLast(va =>
                            va.ViewModelName == "SearchWirelessPrinterSuccessViewModel" ||
                            va.ViewModelName == "SearchTargetWirelessPrinterSuccessViewModel" ||
                            va.ViewModelName == "SearchWirelessPrinterFailViewModel");

                        switch (lastActivity?.ViewModelName)
                        {
                            case "SearchWirelessPrinterSuccessViewModel":
                                return "Success";
                            case "SearchTargetWirelessPrinterSuccessViewModel":
                                return "Success_Callback";
                            case "SearchWirelessPrinterFailViewModel":
                                return "Failed";
                            default:
                                return "NONE";
                        }
                    }
            },
            {
                WiredTutorialSearchResult, () =>
                    {
                        // The same as the wireless case, using the wired search screens.
                        var lastActivity = ActivitiesFor(WiredTutorialSearchResult).FindLast(va =>
                            va.ViewModelName == "SearchWiredPrinterSuccessViewModel" ||
                            va.ViewModelName == "SearchTargetWiredPrinterSuccessViewModel" ||
                            va.ViewModelName == "SearchWiredPrinterFailViewModel");

                        switch (lastActivity?.ViewModelName)
                        {
                            case "SearchWiredPrinterSuccessViewModel":
                                return "Success";
                            case "SearchTargetWiredPrinterSuccessViewModel":
                                return "Success_Callback";
                            case "SearchWiredPrinterFailViewModel":
                                return "Failed";
                            default:
                                return "NONE";
                        }
                    }
            },
            {
                WifiTutorialSearchSec, () =>
                      {
                          // Only search visits whose last StartupProcess result is
                          // ViewProcessResult.Success count. Failed or unfinished searches cannot
                          // supply a time.
                          var lastActivity = ActivitiesFor(WifiTutorialSearchSec).FindLast(va =>
                              (va.ViewModelName == "SearchTargetWirelessPrinterViewModel" ||
                               va.ViewModelName == "SearchWirelessPrinterViewModel") &&
                              va.ExecutedProcessList.LastOrDefault(vp => vp.ProcessName == "StartupProcess")?.ProcessResult is ViewProcessResult result &&
                              result == ViewProcessResult.Success);
                          // Both screen names report their display time, and anything else reports
                          // "0".
                          switch (lastActivity?.ViewModelName)
                          {
                              case "SearchTargetWirelessPrinterViewModel":
                                  return lastActivity?.DisplayTimeSeconds.ToString(CultureInfo.InvariantCulture) ?? "0";

                              case "SearchWirelessPrinterViewModel":
                                  return lastActivity?.DisplayTimeSeconds.ToString(CultureInfo.InvariantCulture) ?? "0";
                              default:
                                  return "0";
                          }
                      }
            },
            {
                WiredTutorialSearchSec, () =>
                    {
                        var lastActivity = ActivitiesFor(WiredTutorialSearchSec).FindLast(va =>
                            (va.ViewModelName == "SearchTargetWiredPrinterViewModel" ||
                             va.ViewModelName == "SearchWiredPrinterViewModel") &&
                            va.ExecutedProcessList.LastOrDefault(vp => vp.ProcessName == "StartupProcess")?.ProcessResult is ViewProcessResult result &&
                            result == ViewProcessResult.Success);
                        switch (lastActivity?.ViewModelName)
                        {
                            case "SearchTargetWiredPrinterViewModel":
                                return lastActivity?.DisplayTimeSeconds.ToString(CultureInfo.InvariantCulture) ?? "0";

                            case "SearchWiredPrinterViewModel":
                                return lastActivity?.DisplayTimeSeconds.ToString(CultureInfo.InvariantCulture) ?? "0";
                            default:
                                return "0";
                        }
                    }
            },
            {
                WirelessNicConnection, () =>
                                     {
                                         // LatestNicList must be stored as a List<INic>; otherwise
                                         // the result is "Initial", meaning no NIC list was
                                         // recorded.
                                         if (ExtractUsageInfoValue("LatestNicList") is List<INic> nicList)
                                         {
                                             // Wireless states are checked in priority order: any
                                             // connected, then any enabled, then none present,
                                             // then "Disabled". Example: one enabled but
                                             // unconnected NIC plus one disabled NIC gives
                                             // "NotConnected".
                                             if (nicList.Exists(n => n.NicType == NicType.Wireless && n.IsConnected))
                                             {
                                                 return "Connected";
                                             }
                                             if (nicList.Exists(n => n.NicType == NicType.Wireless && n.IsEnabled))
                                             {
                                                 return "NotConnected";
                                             }
                                             if (!nicList.Exists(n => n.NicType == NicType.Wireless))
                                             {
                                                 return "NoNics";
                                             }
                                             return "Disabled";
                                         }
                                         return "Initial";
                                     }
            },
            {
                WiredNicConnection, () =>
                                    {
                                        // Mirrors the wireless check, restricted to wired NICs.
                                        if (ExtractUsageInfoValue("LatestNicList") is List<INic> nicList)
                                        {
                                            if (nicList.Exists(n => n.NicType == NicType.Wired && n.IsConnected))
                                            {
                                                return "Connected";
                                            }
                                            if (nicList.Exists(n => n.NicType == NicType.Wired && n.IsEnabled))
                                            {
                                                return "NotConnected";
                                            }
                                            if (!nicList.Exists(n => n.NicType == NicType.Wired))
                                            {
                                                return "NoNics";
                                            }
                                            return "Disabled";
                                        }
                                        return "Initial";
                                    }
            },
            {
                ConnectionSuccess, () =>
            {
                // Takes the latest of six success screens in the current run. If none is present,
                // the result is "Failed".
                var lastActivity = ActivitiesFor(ConnectionSuccess).FindLast(va =>
                    va.ViewModelName == "DetectUSBDeviceViewModel" ||
                    va.ViewModelName == "CLSConnectionSuccessViewModel" ||
                    va.ViewModelName == "ConnectionCheckForNWPrinterSuccessViewModel" ||
                    va.ViewModelName == "SearchPrinterWithIPAddressSuccessViewModel" ||
                    va.ViewModelName == "SearchTargetWirelessPrinterSuccessViewModel" ||
                    va.ViewModelName == "SearchTargetWiredPrinterSuccessViewModel");

                switch (lastActivity?.ViewModelName)
                {
                    case "DetectUSBDeviceViewModel":
                        return "Success_USB";
                    case "CLSConnectionSuccessViewModel":
                        return "Success_CLS";
                    case "SearchTargetWirelessPrinterSuccessViewModel":
                        return "Success_Wifi";
                    case "SearchTargetWiredPrinterSuccessViewModel":
                        return "Success_Wired";
                    case "ConnectionCheckForNWPrinterSuccessViewModel":
                        // After a network connection check, the stored SelectedIFStr decides
                        // between wifi, direct and wired. Any other value breaks out to "Failed".
                        var selectIf = ExtractUsageInfoValueStr("SelectedIFStr","Failed");
                        if (selectIf == "wifi")
                        {
                            return "Success_Wifi";
                        }
                        else if (selectIf == "direct")
                        {
                            return "Success_Direct";

                        }
                        else if (selectIf == "wired")
                        {
                            return "Success_Wired";
                        }

                        break;
                    case "SearchPrinterWithIPAddressSuccessViewModel":
                        return "Success_IP";
                }
                return "Failed";
            }
            },
            {
                AutoROMUpdate, () =>
                               {
                                   // Takes the latest enable or disable screen for automatic
                                   // updates in the current run.
                                   var autoRomUpdateActivities = ActivitiesFor(AutoROMUpdate);
                                   var lastActivity = autoRomUpdateActivities.FindLast(va =>
                                       va.ViewModelName == "AutoRomUpdateSetEnableViewModel" ||
                                       va.ViewModelName == "AutoRomUpdateSetDisableViewModel");
                                   switch (lastActivity?.ViewModelName)
                                   {
                                       case "AutoRomUpdateSetEnableViewModel":
                                           return "Enable";
                                       case "AutoRomUpdateSetDisableViewModel":
                                           return "Disable";
                                       default:
                                           return "NONE";
                                   }
                               }
            },
            {CablelessSuccessSearchIP, () => ExtractAlmUsageInfoValueStr(CablelessSuccessSearchIP, "NONE")},
            {
                SubActivationStatus, () =>
            {
                // The subscription state is reported only if the subscription status screen
                // appears in the history.
                var lastActivity = ActivitiesFor(SubActivationStatus).FindLast(va => va.ViewModelName == "GetDeviceStatusForSubScriptionViewModel");
                if (lastActivity == null)
                {
                    return "NONE";
                }

                // The stored value is unboxed to SubScriptionState?. Null or unlisted states fall
                // through to "NONE".
                var subState = (SubScriptionState?)ExtractUsageInfoValue("SubScriptionStatus");
                if (subState == SubScriptionState.SUB_UNKNOWN)
                {
                    return "UnknownSubscription";
                }
                if (subState == SubScriptionState.SUB_NOTSUPPORT)
                {
                    return "NonSubscriptionModel";
                }
                if (subState == SubScriptionState.SUB_SUPPORT_UNKNOWN)
                {
                    return "UnknownActivation";
                }
                if (subState == SubScriptionState.SUB_SUPPORT_ACTIVE)
                {
                    return "Active";
                }
                if (subState == SubScriptionState.SUB_SUPPORT_INACTIVE)
                {
                    return "Inactive";
                }

                return "NONE";
            }
            },
            {ResultInductionCableless1, () => ExtractUsageInfoValueStr("ResultInductionClsBeforeSelectIF", "NONE")},
            {ResultInductionCableless2, () => ExtractUsageInfoValueStr("ResultInductionClsAfterSelectIF", "NONE")},
            {
                ExeAccountType, () =>
            {
                // Reads the account type from AppModelSettings rather than from the history. Any
                // value other than Admin or Standard reports "NONE".
                switch (AppModelSettings.LoginUserAccount)
                {
                    case AccountType.Admin:
                        return "Administrator";
                    case AccountType.Standard:
                        return "Others";
                    default:
                        return "NONE";
                }
            }
            },
            {SetupEndID, () => ExtractUsageInfoValueStr("ShowViewContentsId", "NONE")},
            {Version, () => ExtractAlmUsageInfoValueStr(Version, "NONE")},
            {
                CLSFailSelect, () =>
                {
                    // Uses the latest of the two CLS failure screens in the history.
                    var lastActivity = ActivitiesFor(CLSFailSelect).FindLast(va =>
                        va.ViewModelName == "CLSFailAfterReturnPCSsidViewModel" ||
                        va.ViewModelName == "CLSFailViewModel");
                    if (lastActivity == null)
                    {
                        return "NONE";
                    }

                    // NextButtonCommand is checked before OtherConnectIFCommand, so Next wins if
                    // both were executed.
                    if (lastActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "NextButtonCommand"))
                    {
                        return "Next";
                    }

                    if (lastActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "OtherConnectIFCommand"))
                    {
                        return "OtherConnect";
                    }

                    return "NONE";
                }
        },
            {
                TroubleShootingBase, () =>
                               {
                                   // Only the latest wireless or wired search failure screen is
                                   // examined.
                                   var lastActivity = ActivitiesFor(TroubleShootingBase).FindLast(va =>
                                       va.ViewModelName == "SearchWirelessPrinterFailViewModel" ||
                                       va.ViewModelName == "SearchWiredPrinterFailViewModel");
                                 if (lastActivity != null)
                                   {
                                       // Choosing another interface reports "refuse" before the
                                       // message-box check, so it wins if both were executed.
                                       if (lastActivity.ExecutedCommandList.Exists(vc =>
                                           vc.CommandName == "OtherConnectIFCommand"))
                                       {
                                           return "refuse";
                                       }
                                       if (lastActivity.ExecutedCommandList.Exists(vc =>
                                           vc.CommandName == "ShowMessageBoxCommand"))
                                       {
                                           return "Accept";
                                       }
                                   }
                                   return "NONE";
                               }
            },
            {
                Step2DLRetryCount, () =>
                {
                    // Collects every visit in the history to the three printer information
                    // download screens.
                    var dlActivities = ActivitiesFor(Step2DLRetryCount).FindAll(va =>
                        va.ViewModelName == "PrinterInfoDLViewModel" ||
                        va.ViewModelName == "PrinterInfoDLAfterCLSInductionViewModel" ||
                        va.ViewModelName == "PrinterInfoDLAfterCLSInductionNoContinueViewModel"
                        );
                    if (dlActivities == null || dlActivities.Count == 0)
                    {
                        return "0";
                    }

                    var count = 0;
                    // Sums the RetryCommand executions over all those visits. Example: two retries
                    // on PrinterInfoDLViewModel plus one on
                    // PrinterInfoDLAfterCLSInductionViewModel gives "3".
                    foreach (var dlActivity in dlActivities)
                    {
                        if (dlActivity.ViewModelName == "PrinterInfoDLViewModel")
                        {
                            count += dlActivity.ExecutedCommandList
                                ?.Where(vc => vc.CommandName == "RetryCommand")?.Count() ?? 0;
                        }
                        if (dlActivity.ViewModelName == "PrinterInfoDLAfterCLSInductionViewModel")
                        {
                            count += dlActivity.ExecutedCommandList
                                ?.Where(vc => vc.CommandName == "RetryCommand")?.Count() ?? 0;
                        }
                        if (dlActivity.ViewModelName == "PrinterInfoDLAfterCLSInductionNoContinueViewModel")
                        {
                            count += dlActivity.ExecutedCommandList
                                ?.Where(vc => vc.CommandName == "RetryCommand")?.Count() ?? 0;
                        }

                    }
                    // The sum is capped at "99".
                    return IntToMax99Str(count);
                }
            },
            {
                Step3DLRetryCount, () =>
                {
                    // Collects all visits to the unique-products download screen and its
                    // cancelling screen.
                    var dlActivities = ActivitiesFor(Step3DLRetryCount).FindAll(va =>
                        va.ViewModelName == "UniqueProductsDLViewModel" || va.ViewModelName == "UniqueProductsDLCancelingViewModel");
                    if (dlActivities == null || dlActivities.Count == 0)
                    {
                        return "0";
                    }

                    var count = 0;
                    // Sums the RetryCommand executions on both screens, then caps the total at 99.
                    foreach (var dlActivity in dlActivities)
                    {
                        if (dlActivity.ViewModelName == "UniqueProductsDLViewModel")
                        {
                            count += dlActivity.ExecutedCommandList
                                ?.Where(vc => vc.CommandName == "RetryCommand")?.Count() ?? 0;
                        }
                        if (dlActivity.ViewModelName == "UniqueProductsDLCancelingViewModel")
                        {
                            count += dlActivity.ExecutedCommandList
                                ?.Where(vc => vc.CommandName == "RetryCommand")?.Count() ?? 0;
                        }

                    }
                    return IntToMax99Str(count);
                }
            },
            {
                SendStatusCheckType, () =>
                {
                    // The stored CheckStatus value is unboxed to bool?. True, false and missing
                    // map to three different codes.
                    var isAllCheck = (bool?)ExtractUsageInfoValue("CheckStatus");
                    if (isAllCheck == true)
                    {
                        return "AllCheck";
                    }

                    if (isAllCheck == false)
                    {
                        return "UnitCheck";
                    }

                    return "NONE";
                }
            },
            {
                USBConnectInfraGuide, () =>
            {
                // Takes the latest of three screens offering a choice between Wi-Fi and USB setup.
                var lastActivity = ActivitiesFor(USBConnectInfraGuide).FindLast(va =>
                    va.ViewModelName == "GetDeviceStatusForInitialSetupViewModel" ||
                    va.ViewModelName == "SmartGSViaUsbDownloadViewModel" ||
                    va.ViewModelName == "SmartGSViaUsbCompleteViewModel");
                if (lastActivity == null)
                {
                    return "NONE";
                }
                // The Wi-Fi setup command is checked before the USB one, so Wi-Fi wins if both
                // were executed.
                if (lastActivity.ExecutedCommandList.Exists(vc =>
                    vc.CommandName == "WifiInfraSetupCommand"))
                {
                    return "Wifi";
                }

                if (lastActivity.ExecutedCommandList.Exists(vc =>
                    vc.CommandName == "UsbSetupCommand"))
                {
                    return "USB";
                }

                return "NONE";
            }
            },
            {
                CLSFailManualGuide, () =>
                {
                    // Takes the latest of the two CLS failure screens.
                    var lastClsFailActivity = ActivitiesFor(CLSFailManualGuide).FindLast(va =>
                        va.ViewModelName == "CLSFailViewModel" || va.ViewModelName == "CLSFailAfterReturnPCSsidViewModel");
                    if (lastClsFailActivity == null)
                    {
                        return "NONE";
                    }

                    // Only an exit through NextButtonCommand is classified; any other exit reports
                    // "NONE".
                    if (lastClsFailActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "NextButtonCommand"))
                    {
                        // InnerGotoNextCommand is checked first. Without it, the message-box OK
                        // gives "InitState_OK", and anything else, including no answer, gives
                        // "InitState_Cancel".
                        if (lastClsFailActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "InnerGotoNextCommand"))
                        {
                            return "NotInitState";
                        }

                        if (lastClsFailActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "InnerMessageBoxOkCommand"))
                        {
                            return "InitState_OK";
                        }
                        return "InitState_Cancel";
                    }

                    return "NONE";
                }
            },
            {
                WirelessNicState, () =>
                {
                    // Only the latest wireless NIC enabling screen is examined.
                    var lastWirelessNicActivity = ActivitiesFor(WirelessNicState).FindLast(va =>
                        va.ViewModelName == "WirelessNicEnableViewModel");
                    if (lastWirelessNicActivity == null)
                    {
                        return "NONE";
                    }

                    if (lastWirelessNicActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "DefaultNextButtonCommand"))
                    {
                        // After Next, the stored IsChangeWirelessNicState flag, unboxed as a plain
                        // bool, decides between "change" and "no_change".
                        if (!(bool)ExtractUsageInfoValue("IsChangeWirelessNicState"))
                        {
                            return "no_change";
                        }

                        return "change";
                    }
                    // Leaving the screen without Next is reported as "close".
                    return "close";
                }
            },
            {
                APPosessionCheck, () =>
                {
                    // Takes the latest wireless router check screen.
                    var lastClsPosessionCheckActivity = ActivitiesFor(APPosessionCheck).FindLast(va =>
                        va.ViewModelName == "WirelessRouterCheckViewModel");
                    if (lastClsPosessionCheckActivity == null)
                    {
                        return "NONE";
                    }

                    // Continue takes priority over choosing another interface; any other exit is
                    // "Close".
                    if (lastClsPosessionCheckActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "ContinueCommand"))
                    {
                        return "Next";
                    }

                    if (lastClsPosessionCheckActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "OtherConnectIFCommand"))
                    {
                        return "AnotherConnect";
                    }
                    return "Close";
                }
            },
            {
                CLSSelectSsidCheck, () =>
                {
                    // The stored SSID check result is unboxed to InputPaswordCheckResult?. Null or
                    // unlisted values report "NONE".
                    var checkResult =
                        (InputPaswordCheckResult?)ExtractUsageInfoValue("SsidCheck");
                    if (checkResult != null)
                    {
                        switch (checkResult)
                        {
                            case InputPaswordCheckResult.SkipBecauseWpa3FailConnect:
                                return "WPA3Skip";
                            case InputPaswordCheckResult.SsidNotDetect:
                                return "NotDetectSSID";
                            case InputPaswordCheckResult.PasswordNotInput:
                                return "PasswordNotInput";
                            case InputPaswordCheckResult.Failed:
                                return "PasswordError";
                            case InputPaswordCheckResult.FormatError:
                                return "PasswordFormatError";
                            case InputPaswordCheckResult.Success:
                                return "SuccessConnect";
                        }
                    }

                    return "NONE";
                }
            },
            {
                CLSSelectSsidEncrypt, () =>
                {
                    // Only the latest CLS connection screen is examined.
                    var lastSsidSelectActivity =
                        ActivitiesFor(CLSSelectSsidEncrypt).FindLast(va =>
                            va.ViewModelName == "CLSConnectionViewModel");
                    if (lastSsidSelectActivity == null)
                    {
                        return "NONE";
                    }

                    // The encryption is reported only when the SSID was chosen with
                    // SelectSSIDNextButtonCommand; otherwise the result is "NONE".
                    if (lastSsidSelectActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "SelectSSIDNextButtonCommand"))
                    {
                        var ssidEncrypt =
                            (ApPassAuth?)ExtractUsageInfoValue("SelectSsidEncrypt");
                        if (ssidEncrypt != null)
                        {
                            switch (ssidEncrypt.Value)
                            {
                                // ApPassAuth.Empty and an unrecognised value both report "NONE".
                                case ApPassAuth.Empty:
                                    return "NONE";
                                case ApPassAuth.Open:
                                    return "OPEN";
                                case ApPassAuth.Wpa_Wpa2:
                                    return "WPA_WPA2";
                                case ApPassAuth.Wpa2Wpa3:
                                    return "WPA2_WPA3";
                                case ApPassAuth.Wpa3:
                                    return "WPA3";
                            }
                        }
                    }

                    return "NONE";
                }
            },
            {
                DriverInstallNw, () =>
                {
                    // Combines the network install result with whether the printer was detected. A
                    // null detection flag counts as not detected.
                    var installResult =
                        (DriverInstallResult?)ExtractUsageInfoValue("InstallDriverResultNW");
                    var IsDetect = (bool?)ExtractUsageInfoValue("IsDetectForDriverInstall");
                    if (installResult != null)
                    {
                        switch (installResult)
                        {
                            case DriverInstallResult.FailDriverInstall:
                                return "failed_driver_install";
                            case DriverInstallResult.FailQueueCreate:
                                // Queue creation failures and successes are each split by
                                // detection. Driver install failures are not split.
                                if (IsDetect == true)
                                {
                                    return "failed_queue_create_detect_printer";
                                }

                                return "failed_queue_create_not_detect_printer";
                            case DriverInstallResult.Success:
                                if (IsDetect == true)
                                {
                                    return "success_detect_printer";
                                }
                                return "success_not_detect_printer";
                        }
                    }

                    return "NONE";
                }
            },
            {
                DriverInstallNwCount, () => ((int?)ExtractUsageInfoValue("CheckPrinterCount"))?.ToString(CultureInfo.InvariantCulture) ?? "NONE"
            },
            {
                DriverInstallUSB, () =>
                {
                    // The same result codes as the network install are used here, but without the
                    // detection split.
                    var installResult =
                        (DriverInstallResult?)ExtractUsageInfoValue("InstallDriverResultUSB");
                    if (installResult != null)
                    {
                        switch (installResult)
                        {
                            case DriverInstallResult.FailDriverInstall:
                                return "failed_driver_install";
                            case DriverInstallResult.FailQueueCreate:
                                return "failed_queue_create";
                            case DriverInstallResult.Success:
                                return "success";
                        }
                    }

                    return "NONE";
                }
            },
            {
                DriverInstallFriendly, () =>
                {
                    // A null friendly name reports "NONE". A stored empty string reports "empty",
                    // and any other text reports "not_empty".
                    var friendlyName =
                        (string)ExtractUsageInfoValue("CreatedFriendlyName");
                    if (friendlyName != null)
                    {
                        return  string.IsNullOrEmpty(friendlyName) ? "empty" : "not_empty";
                    }
                    return "NONE";
                }
            },
            {
                DriverInstallErrorAPI, () => ExtractUsageInfoValueStr("DriverInstallerErrorApiName", "NONE")
            },
            {
                DriverInstallErrorLog, () => ExtractUsageInfoValueStr("DriverInstallerApiErrorCode","NONE")
            },
            {
                SignalSsidByPrinter, () =>
                {
                    // Without a CLS connection screen, there is no signal to report.
                    var lastSsidSelectActivity =
                        ActivitiesFor(SignalSsidByPrinter).FindLast(va =>
                            va.ViewModelName == "CLSConnectionViewModel");
                    if (lastSsidSelectActivity == null)
                    {
                        return "NONE";
                    }

                    // If the SSID was picked from the list, the signal of the selected SSID is
                    // reported. Otherwise the signal of the connected SSID is used.
                    if (lastSsidSelectActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "SelectSSIDNextButtonCommand"))
                    {
                        return ExtractUsageInfoValueStr("SelectSsidSignal", "NONE");
                    }

                    return ExtractUsageInfoValueStr("ConnectedSsidSignal", "NONE");
                }
            },
            {SignalSsidByPC, () => ExtractUsageInfoValueStr("SignalLevelOfTargetAP", "NONE")},
            {SSIDSelectViewSameAP, () =>
            {
                // The three-state flag maps true, false and missing to separate codes.
                var sameAp = ExtractUsageInfoValue("IsExistGroupedAP") as bool?;
                if (sameAp == true)
                {
                    return "same_ap_exist";
                }
                if (sameAp == false)
                {
                    return "same_ap_not_exist";
                }
                return "NONE";
            }},
            {
                CLSAPSearchByPrinter, () =>
            {
                // The `as` conversion yields null for a missing or mistyped value, which reports
                // "NONE".
                var matchResult = ExtractUsageInfoValue("DetectedTargetApByPrinter") as MatchApWithPcConnectedResult?;
                if(matchResult != null)
                {
                    switch(matchResult)
                    {
                        case MatchApWithPcConnectedResult.DetectSameSsidAndMacAddress:
                            return "detect_same_ssid_and_macaddress";
                        case MatchApWithPcConnectedResult.DetectSameSsidAndEncrypt:
                            return "detect_same_ssid_and_encrypt";
                        case MatchApWithPcConnectedResult.DetectSameSsidOnly:
                            return "detect_same_ssid_only";
                        case MatchApWithPcConnectedResult.NotDetectSsid:
                            return "not_detect_ssid_same";
                    }
                }
                return "NONE";
            }},
            {
                CLSGetPasswordFromProfile, () =>
                {
                    // Null means the password lookup never ran; true and false map to "success"
                    // and "failed".
                    var isGetPw = ExtractUsageInfoValue("IsGetSuccessfulPW") as bool?;
                    if (isGetPw == null)
                    {
                        return "NONE";
                    }
                    if (isGetPw == true)
                    {
                        return "success";
                    }
                    return "failed";
                }
            }
        };

        /// <summary>
        /// ALM送信で送信対象になることのある、AlmTagsで定義された、stringのプロパティ名のリスト
        /// </summary>
        public static IReadOnlyList<string> AllAlmTagNameList { get; } = typeof(EvleBexAlmTags).GetProperties().ToList().FindAll(p => p.PropertyType == typeof(string))
            .ConvertAll(p => p.Name.ToString(CultureInfo.InvariantCulture));

        /// <summary>
        /// 処理開始(セットアップボタン押下)時、ALMデータをリセットする必要があるタグのリスト
        /// </summary>
        public static IReadOnlyList<string> ResetOnSetupStartTagList { get; } = new List<string>()
        {
            "TargetDeviceID",
            "SignalLevelOfClsPrinter",
            "SelectedIFStr",
            TROUBLESHOOTING,
            TUTOWEBLASTCALL,
            SerialHelp,
            IPAddSearch,
            IPSearchResult,
            PrinterSearchResult,
            PrinterSearchAfterCLS,
            FirstSearchCLS,
            FirstSearchWifiInfra,
            FirstSearchWiredInfra,
            FirstSearchUSB,
            FirstSearchDirect,
            FirstSearchResultsList,
            FirstHitCLSDevID,
            FirstHitCLS,
            InterfaceSelect,
            WifiTutorialSearchResult,
            WiredTutorialSearchResult,
            WifiTutorialSearchSec,
            WiredTutorialSearchSec,
            ConnectionSuccess,
            AutoROMUpdate,
            SendStatusCheckType
        };

        #endregion
    }
}
