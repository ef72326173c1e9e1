/*
 * Turns the wizard's recorded screen history and the usage values collected during setup into one
 * short string per usage-statistics tag. A dictionary maps each tag name to a function, and each
 * function works out its answer only when it is called. Most functions search the activities from
 * ActivityHistory for given view-model names, then look at the commands, processes and view states
 * recorded on the latest or on any matching visit. The rest read
 * UsageInfoCollector.CollectedValues and fall back to a default text. ActivitiesFor cuts the
 * history at the last restart of setup for tags in the reset list, and nothing is cached, so every
 * call re-reads both shared sources.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Navigation;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Utility;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.ALM
{
    /// <summary>
    ///     ALMタグとその項目
    /// </summary>
    public static class AlmTags
    {
        #region private 定数

        /// <summary>
        /// Text for "nothing to report": no matching screen was visited, or no value was collected.
        /// EncryptScheme and NeedProxy return the literal "NONE", which is the same text.
        /// </summary>
        private const string NoneStr = "NONE";
        /// <summary>
        /// Returned only by IPAddSearch, when the last searching visit has no SelectedIPSearchType
        /// state or its value is not IPv4, IPv6 or Host.
        /// </summary>
        private const string UnexpectedError = "Error!";
        /// <summary>
        /// Name of the process that InterfaceSelect looks up on the interface-selection screens.
        /// Its result is read as an object array: element 0 is the wireless flag and element 2 is
        /// the wired flag.
        /// </summary>
        private const string PreNavigateProcessStr = "preNavigateProcess";
        #endregion

        #region Tag名
        /// <summary>
        /// DevIDタグ名
        /// </summary>
        public static string DevIDName => "DevIDName";

        /// <summary>
        /// アンケートの表示が適しているか判別するタグ名
        /// </summary>
        public static string FontSize => "FontSize";

        /// <summary>
        /// 製品の導入日
        /// </summary>
        public static string InstallDate => "InstallDate";

        /// <summary>
        /// WiFiでの最初の共通製品DL完了時間
        /// </summary>
        public static string OnlineWelcomeProcessing => "OnlineWelcomeProcessing";

        /// <summary>
        /// USBでの最初のユニーク製品DL完了時間
        /// </summary>
        public static string OnlineWelcomeProcessing2 => "OnlineWelcomeProcessing2";

        /// <summary>
        /// セットアップ終了状態タグ名(正常終了時のみ他エラー時ALM送信しないため実質は成功判定用)
        /// </summary>
        public static string SETUPEND => "SETUPEND";

        /// <summary>
        /// 国・地域コードタグ名
        /// </summary>
        public static string DEFAULTCOUNTRY => "DEFAULTCOUNTRY";

        /// <summary>
        /// 画面解像度タグ名
        /// </summary>
        public static string ScreenSize => "ScreenSize";

        /// <summary>
        /// 言語コードタグ名
        /// </summary>
        public static string DEFAULTLANGID => "DEFAULTLANGID";

        /// <summary>
        /// WebManualの起動回数カウントタグ名
        /// </summary>
        public static string TROUBLESHOOTING => "TROUBLESHOOTING";

        /// <summary>
        /// 無線NICの数タグ名
        /// </summary>
        public static string COUNTWIRELESSNIC => "COUNTWIRELESSNIC";

        /// <summary>
        /// 有線NICの数タグ名
        /// </summary>
        public static string COUNTWIREDNIC => "COUNTWIREDNIC";

        /// <summary>
        /// WebTRLの起動方法種別タグ名
        /// </summary>
        public static string TUTOWEBLASTCALL => "TUTOWEBLASTCALL";

        /// <summary>
        /// テストプリント実行状態タグ名
        /// </summary>
        public static string TESTPRINT => "TESTPRINT";

        /// <summary>
        /// コンフィグセットアップ時間
        /// </summary>
        public static string SetupTime => "SetupTime";

        /// <summary>
        /// 共通製品DL時のキャンセル回数
        /// </summary>
        public static string OnlineProcessingCancel => "OnlineProcessingCancel";

        /// <summary>
        /// 個別製品DL時のキャンセル回数
        /// </summary>
        public static string OnlineProcessingCancel2 => "OnlineProcessingCancel2";

        /// <summary>
        /// ダウンロード終了後のものさがしwebマニュアル起動結果
        /// </summary>
        public static string SerialHelp => "SerialHelp";

        /// <summary>
        /// IPアドレス検索回数・条件
        /// </summary>
        public static string IPAddSearch => "IPAddSearch";

        /// <summary>
        /// IPアドレス指定での検索結果
        /// </summary>
        public static string IPSearchResult => "IPSearchResult";

        /// <summary>
        /// 標準プリンター設定結果
        /// </summary>
        public static string DefaultPrinter => "DefaultPrinter";

        /// <summary>
        /// 再起動実施結果
        /// </summary>
        public static string RebootOS => "RebootOS";

        /// <summary>
        /// ネットワークデバイス選択画面のエラー内容
        /// </summary>
        public static string NicError => "NicError";

        /// <summary>
        /// WirelessConnectSetup接続結果
        /// </summary>
        public static string ResultCableless => "ResultCableless";

        /// <summary>
        /// WirelessConnectSetup(Infra)接続時の失敗詳細
        /// </summary>
        public static string ResultInfraCablelessFail => "ResultInfraCablelessFail";

        /// <summary>
        /// APパスワードの入力エラー詳細
        /// </summary>
        public static string SelectSSIDError => "SelectSSIDError";

        /// <summary>
        /// APパスワードのフォーマットエラー詳細
        /// </summary>
        public static string SelectSSIDFormatError => "SelectSSIDFormatError";

        /// <summary>
        /// 接続SSID選択時のフローエラー詳細
        /// </summary>
        public static string SSIDViewMessage => "SSIDViewMessage";

        /// <summary>
        /// 接続したSSIDタグ名
        /// </summary>
        public static string ConnectSSID => "ConnectSSID";

        /// <summary>
        /// 接続したSSIDのチャンネルタグ名
        /// </summary>
        public static string ConnectChannel => "ConnectChannel";

        /// <summary>
        /// 接続したSSIDの暗号化方式タグ名
        /// </summary>
        public static string EncryptScheme => "EncryptScheme";

        /// <summary>
        /// Internet接続設定をしたかのタグ名
        /// </summary>
        public static string NeedProxy => "NeedProxy";

        /// <summary>
        /// プリンター検出ボタン押下タグ名
        /// </summary>
        public static string DetectionUSB => "DetectionUSB";

        /// <summary>
        /// USB接続時Web取説閲覧結果タグ名
        /// </summary>
        public static string WebManualConnectingUSB => "WebManualConnectingUSB";

        /// <summary>
        /// 初期設定未完了通過回数カウントタグ名
        /// </summary>
        public static string InitialSetupNotComplete => "InitialSetupNotComplete";

        /// <summary>
        /// 直近のサポコードタグ名
        /// </summary>
        public static string InitialSetupNotCompleteLast => "InitialSetupNotCompleteLast";

        /// <summary>
        /// 初期設定スキップ時のサポコードタグ名
        /// </summary>
        public static string InitialSetupNotCompleteSkip => "InitialSetupNotCompleteSkip";

        /// <summary>
        /// プリンター検索完了時サポコードカウントタグ名
        /// </summary>
        public static string PrinterSearchResult => "PrinterSearchResult";

        /// <summary>
        /// CLSで検索したプリンタが見つからずその後手動で一覧検索した際のサポコードカウント
        /// </summary>
        public static string PrinterSearchAfterCLS => "PrinterSearchAfterCLS";

        /// <summary>
        /// コンフィグ終了時にPCと同じSSIDで接続しているプリンター台数
        /// </summary>
        public static string CountSameSSIDPCConnecting =>  "CountSameSSIDPCConnecting";

        /// <summary>
        /// 共通製品DL時のサイズの総合計[MB]
        /// </summary>
        public static string OnlineProcessingDLSize =>  "OnlineProcessingDLSize";

        /// <summary>
        /// 共通製品DL時の時間総合計[s]
        /// </summary>
        public static string OnlineProcessingDLTime =>  "OnlineProcessingDLTime";

        /// <summary>
        /// 未対応機種がLANにあるか
        /// </summary>
        public static string UnSupportDeviceDetect =>  "UnSupportDeviceDetect";

        /// <summary>
        /// 未対応機種のデバイスIDリスト
        /// </summary>
        public static string UnSupportDeviceID => "UnSupportDeviceID";

        /// <summary>
        /// スマートガイダンスの起動結果
        /// </summary>
        public static string SmartGSResult => "SmartGSResult";

        /// <summary>
        /// スマートガイダンスの接続リトライ回数
        /// </summary>
        public static string SmartGSConnectionErrorCount => "SmartGSConnectionErrorCount";

        /// <summary>
        /// .Netのバージョンタグ名
        /// </summary>
        public static string DotNetInstallTime => "DotNetInstallTime";

        /// <summary>
        /// .Netバージョンのタグ名
        /// </summary>
        public static string DotNetInstalledVersion => "DotNetInstalledVersion";

        /// <summary>
        /// 選択した言語のタグ名
        /// </summary>
        public static string SelectedLangID => "SelectedLangID";

        /// <summary>
        /// 選択した国・地域コードタグ名
        /// </summary>
        public static string SelectedResidenceID => "SelectedResidenceID";

        /// <summary>
        /// デバイスID検索の回数をカウント
        /// </summary>
        public static string FirstSearchCLS => "FirstSearchCLS";

        /// <summary>
        /// IPアドレス検索の回数をカウント
        /// </summary>
        public static string FirstSearchWifiInfra => "FirstSearchWifiInfra";

        /// <summary>
        /// USBの接続回数をカウント
        /// </summary>
        public static string FirstSearchUSB => "FirstSearchUSB";

        /// <summary>
        /// プリンタ一覧検索(Direct)の回数をカウント
        /// </summary>
        public static string FirstSearchDirect => "FirstSearchDirect";

        /// <summary>
        /// 一覧検索時かつ一度もCLS検索しなかった時
        /// </summary>
        public static string FirstSearchResultsList => "FirstSearchResultsList";

        /// <summary>
        /// CLS検索結果でヒットしたプリンターの機種名
        /// </summary>
        public static string FirstHitCLSDevID => "FirstHitCLSDevID";

        /// <summary>
        /// 自動検索と一覧検索で起因するCLSの検出率
        /// </summary>
        public static string FirstHitCLS => "FirstHitCLS";

        /// <summary>
        /// 検索時かつ一覧表示がされている時の、ヒットしたプリンターの電波状態
        /// </summary>
        public static string CLSSignal => "CLSSignal";

        /// <summary>
        /// 以下の画面の通過回数
        /// ＜同条件＞
        /// ※Initial(v)/Modify(v)のみ
        /// </summary>
        public static string StartSetupFlow => "StartSetupFlow";

        /// <summary>
        /// 接続方法を選択して接続した回数(切り分けあり)
        /// </summary>
        public static string InterfaceSelect => "InterfaceSelect";

        /// <summary>
        /// SW登録URLの起動回数
        /// </summary>
        public static string UserRegist => "UserRegist";

        /// <summary>
        /// 有線環境での検索回数
        /// </summary>
        public static string FirstSearchWiredInfra => "FirstSearchWiredInfra";

        /// <summary>
        /// 無線での無線チュートリアル実行時の検索結果
        /// </summary>
        public static string WifiTutorialSearchResult => "WifiTutorialSearchResult";

        /// <summary>
        /// 有線での無線チュートリアル実行時の検索結果
        /// </summary>
        public static string WiredTutorialSearchResult => "WiredTutorialSearchResult";

        /// <summary>
        /// 無線での無線チュートリアル実行経過時間[s]
        /// </summary>
        public static string WifiTutorialSearchSec => "WifiTutorialSearchSec";

        /// <summary>
        /// 有線での無線チュートリアル実行経過時間[s]
        /// </summary>
        public static string WiredTutorialSearchSec => "WiredTutorialSearchSec";

        /// <summary>
        /// 該当するインターフェースのネットワーク接続状態
        /// </summary>
        public static string WirelessNicConnection => "WirelessNicConnection";

        /// <summary>
        /// 該当するインターフェースのネットワーク接続状態
        /// </summary>
        public static string WiredNicConnection => "WiredNicConnection";

        /// <summary>
        /// 接続完了時のメッセージ画面
        /// </summary>
        public static string ConnectionSuccess => "ConnectionSuccess";

        /// <summary>
        /// IPアドレス一覧選択時に、最終的に成功したパターン
        /// </summary>
        public static string CablelessSuccessSearchIP => "CablelessSuccessSearchIP";
        #endregion

        #region Tag名とその返答
        /// <summary>
        /// タグ名と、タグ結果を返却するメソッドを返すメソッドがペアのディクショナリ
        /// </summary>
        public static IReadOnlyDictionary<string, Func<string>> AlmTagActionDictionary { get; } = new Dictionary<string, Func<string>>
        {
            {
                DevIDName, () => ExtractAlmUsageInfoValueStr(DevIDName, NoneStr)
            },
            {
                FontSize, () => ExtractAlmUsageInfoValueStr(FontSize, "0")
            },
            {
                InstallDate, () => ExtractAlmUsageInfoValueStr(InstallDate, "0")
            },
            {
                OnlineWelcomeProcessing,
                () => ActivitiesFor(OnlineWelcomeProcessing).Find(
                          va => va.ViewModelName == "CommonProductsDLViewModel")?.DisplayTimeSeconds
                                                                                .ToString(CultureInfo.InvariantCulture)
                   ?? "0"
            },
            {
                OnlineWelcomeProcessing2,
                () => ActivitiesFor(OnlineWelcomeProcessing2).Find(
                          va => va.ViewModelName == "UniqueProductsDLViewModel")?.DisplayTimeSeconds
                                                                                .ToString(CultureInfo.InvariantCulture)
                   ?? "0"
            },
            {
                SETUPEND, () =>
                {
                    // SETUPEND is not in the reset list, so reaching either finish screen at any
                    // point in the whole history gives SUCCESS, even if setup was restarted
                    // afterwards.
                    if (!ActivitiesFor(
                                 SETUPEND).Exists(
                                 va => va.ViewModelName == "FinishViewModel" ||
                                       va.ViewModelName == "FinishRebootPCViewModel"))
                    {
                        return NoneStr;
                    }

                    return "SUCCESS";
                }
            },
            {
                DEFAULTCOUNTRY, () => ExtractAlmUsageInfoValueStr(DEFAULTCOUNTRY, NoneStr)
            },
            {
                ScreenSize, () => ExtractAlmUsageInfoValueStr(ScreenSize, string.Empty)
            },
            {
                DEFAULTLANGID, () => ExtractAlmUsageInfoValueStr(DEFAULTLANGID, NoneStr)
            },
            {
                TROUBLESHOOTING, () =>
                {
                    // A missing entry casts to null. Null fails the "!= true" test, so it reports
                    // NONE in the same way as an explicit false.
                    var troubleShootFlag = (bool?) ExtractUsageInfoValue("IsPushTroubleShoot");
                    if (troubleShootFlag != true)
                    {
                        return NoneStr;
                    }

                    return "PUSH";
                }
            },
            {
                COUNTWIRELESSNIC, () => ExtractUsageInfoValueStr("WirelessNicCount", "0")
            },
            {
                COUNTWIREDNIC, () => ExtractUsageInfoValueStr("WiredNicCount", "0")
            },
            {
                TUTOWEBLASTCALL, () =>
                {
                    // FindLast picks the most recent of the four WebTRL screens since the last
                    // restart, so only the latest one decides. For example, visiting
                    // WebTRLCLSViewModel and then WebTRLManualViewModel gives ManualPush. If none
                    // of them was visited, the null name falls to the default case.
                    switch (ActivitiesFor(
                                    TUTOWEBLASTCALL)
                                .FindLast(
                                    va => va.ViewModelName == "WebTRLCLSViewModel"
                                       || va.ViewModelName == "WebTRLManualViewModel"
                                       || va.ViewModelName == "WebTRLManualWithBackButtonViewModel" ||
                                       va.ViewModelName == "WebTRLWiredViewModel")?.ViewModelName)
                    {
                        case "WebTRLCLSViewModel":
                            return "Cableless";
                        case "WebTRLManualViewModel":
                        case "WebTRLManualWithBackButtonViewModel":
                            return "ManualPush";
                        case "WebTRLWiredViewModel":
                            return "Wired";
                        default:
                            // Reached only when no WebTRL screen was visited since the restart.
                            // Any visit to the key-push instruction screen in that same cut
                            // history then counts as WirelessConnectKey.
                            if (ActivitiesFor(
                                    TUTOWEBLASTCALL).Find(va => va.ViewModelName == "WCKeyPushInstructionViewModel") !=
                                null)
                            {
                                return "WirelessConnectKey";
                            }
                            return NoneStr;
                    }
                }
            },
            {
                TESTPRINT, () =>
                {
                    // TESTPRINT is not in the reset list, so the latest completion screen is taken
                    // from the whole history, not only from the last restart.
                    var vm = ActivitiesFor(
                                 TESTPRINT)
                             .FindLast(
                                 va => va.ViewModelName == "SetupCompleteViewModel");

                    if (vm == null)
                    {
                        return NoneStr;
                    }

                    // An executed test print outranks the view state. Once the command ran on that
                    // visit, the answer is Execute whatever IsShowTestPrint holds.
                    if (vm.ExecutedCommandList.Exists(vc => vc.CommandName == "TestPrintCommand"))
                    {
                        return "Execute";
                    }

                    // The latest IsShowTestPrint value on that visit is used. True means the
                    // option was offered but not taken, giving Skip. False, or a missing state,
                    // falls through to SkipReboot.
                    bool? isShow = (bool?) vm.ViewStateList.FindLast(vs => vs.StateName == "IsShowTestPrint")?.StateValue;

                    if (isShow == true)
                    {
                        return "Skip";
                    }

                    // SkipまたはExecuteしていない場合
                    return "SkipReboot";
                }
            },
            {
                SetupTime, () =>
                {
                    // The time runs from the first activity in the whole history to the latest
                    // finish screen. The cast to int truncates the seconds. For example, a start
                    // at 10:00:00 and a finish at 10:12:30.9 give 750.9 seconds, reported as
                    // "750".
                    var lasta = ActivitiesFor(SetupTime)
                                .FindLast(va => va.ViewModelName == "FinishViewModel" ||
                                                va.ViewModelName == "FinishRebootPCViewModel");
                    if (lasta == null)
                    {
                        return "0";
                    }

                    // Find(va => true) returns the first activity. The list cannot be empty here,
                    // because a finish screen was already found in it.
                    return ((int) (lasta.NavigateTime - ActivitiesFor(
                                                                  SetupTime)
                                                                 .Find(va => true).NavigateTime)
                               .TotalSeconds).ToString(CultureInfo.InvariantCulture);
                }
            },
            {
                OnlineProcessingCancel, OnlineProcessingCancel1
            },
            {
                OnlineProcessingCancel2, OnlineProcessingCancel2n
            },
            {
                SerialHelp, () =>
                {
                    // Where is lazy, so each Any below re-runs the filter. This is stable because
                    // ActivitiesFor returned a fresh list that nothing else changes.
                    var searchSuccess = ActivitiesFor(SerialHelp)
                                        .Where(
                                            va => va.ViewModelName == "SearchFullPrinterSuccessViewModel"
                                               || va.ViewModelName == "SearchWirelessPrinterSuccessViewModel"
                                               || va.ViewModelName == "SearchWiredPrinterSuccessViewModel");
                    if (!searchSuccess.Any())
                    {
                        return NoneStr;
                    }
                    // OPEN needs OpenWebManualCommand on any one of the success visits since the
                    // restart, not only on the latest one. Visits without it do not override an
                    // earlier open.
                    if (!searchSuccess.Where(
                                          va => va.ExecutedCommandList.Exists(
                                              vc => vc.CommandName == "OpenWebManualCommand")).Any())
                    {
                        return "DONOT";
                    }
                    return "OPEN";
                }
            },
            {
                IPAddSearch,
                () =>
                {
                    // All visits to the IP address input screen since the restart are considered.
                    // With none, no IP search was attempted.
                    var opipaView = ActivitiesFor(
                                            IPAddSearch)
                                        .Where(
                                            va => va.ViewModelName == "InputIPAddressViewModel");
                    if (!opipaView.Any())
                    {
                        return NoneStr;
                    }

                    // A visit counts as a search only if Next was pressed on it. Visits where the
                    // user left by another route are ignored.
                    var opips = opipaView.Where(
                        va => va.ExecutedCommandList.Exists(
                            vc => vc.CommandName == "DefaultNextButtonCommand"));
                    // 検索なし終了は遷移ボタン(Next)を押してない
                    if (!opips.Any())
                    {
                        return "NotSearch";
                    }
                    //最終検索で表示されたIPアドレスタイプを記録
                    IPSearchType? type = (IPSearchType?) opips.LastOrDefault()?.ViewStateList.Find(
                                             vs => vs.StateName == "SelectedIPSearchType")?.StateValue;
                    // The type comes from the last searching visit, using the first
                    // SelectedIPSearchType state recorded on it (Find, not FindLast). For example,
                    // visits with IPv4 then Host, both with Next pressed, report HOST.
                    if (type != null)
                    {
                        switch (type)
                        {
                            case IPSearchType.IPv4:
                                return "IPv4";
                            case IPSearchType.IPv6:
                                return "IPv6";
                            case IPSearchType.Host:
                                return "HOST";
                        }
                    }
                    return UnexpectedError;
                }
            },
            {
                IPSearchResult, () =>
                {
                    // A success screen anywhere since the restart wins outright. A later failed
                    // search with a different address still reports SUCCESS.
                    var vm = ActivitiesFor(
                                 IPSearchResult)
                             .FindLast(
                                 va => va.ViewModelName == "SearchPrinterWithIPAddressSuccessViewModel");

                    if (vm != null)
                    {
                        return "SUCCESS";
                    }

                    // Only when no success screen exists does the latest search screen decide
                    // between NONE, OtherDevice and FAIL.
                    vm = ActivitiesFor(
                             IPSearchResult)
                         .FindLast(
                             va => va.ViewModelName == "SearchPrinterWithIPAddressViewModel");

                    if (vm == null) // 未検索
                    {
                        return NoneStr;
                    }

                    // The unsupported-device popup on that latest search visit marks the address
                    // as answering with another device. Without it, the search is FAIL.
                    if (vm.ExecutedCommandList.Exists(vc => vc.CommandName == "ShowPopupCommandUnsupported"))
                    {
                        return "OtherDevice";
                    }

                    return "FAIL";
                }
            },
            {
                DefaultPrinter, () =>
                {
                    // Uses the latest completion screen in the whole history, because
                    // DefaultPrinter is not in the reset list.
                    var vm = ActivitiesFor(
                                 DefaultPrinter)
                             .FindLast(
                                 va => va.ViewModelName == "SetupCompleteViewModel");

                    if (vm == null)
                    {
                        return NoneStr;
                    }

                    // pd and sd each take the latest value of their state on that visit. A state
                    // that was never recorded gives null.
                    var pd = (bool?) vm.ViewStateList.FindLast(vc => vc.StateName == "IsDefaultPrinter")?.StateValue;
                    var sd = (bool?) vm.ViewStateList.FindLast(vc => vc.StateName == "IsShowDefaultPrinter")?.StateValue;

                    // sd is checked first, so a hidden default-printer option reports
                    // OSDefaultSettingON whatever pd holds. A missing sd is null, not false, so it
                    // falls through to the pd check.
                    if (sd == false)
                    {
                        return "OSDefaultSettingON";
                    }

                    if (pd == true)
                    {
                        return "Default";
                    }

                    return "NotDefault";
                }
            },
            {
                RebootOS, () =>
                {
                    // Only the reboot-offering finish screen matters. A run that ended on the
                    // plain finish screen reports NONE.
                    var vm = ActivitiesFor(
                                 RebootOS)
                             .FindLast(
                                 va => va.ViewModelName == "FinishRebootPCViewModel");

                    if (vm == null)
                    {
                        return NoneStr;
                    }

                    // The answer is Reboot only when the restart-now command ran on the latest
                    // such visit. Leaving the screen any other way is NotReboot.
                    if (vm.ExecutedCommandList.Exists(vc => vc.CommandName == "RestartNowCommand"))
                    {
                        return "Reboot";
                    }

                    return "NotReboot";
                }
            },
            {
                NicError, () =>
                {
                    // Covers all three interface-selection screens since the restart. The ToList
                    // below materialises the lazy sequence so that List.Exists can be used.
                    var vs = ActivitiesFor(
                                 NicError)
                             .Where(
                                 va => va.ViewModelName == "SelectIFForCommonProductsViewModel"
                                    || va.ViewModelName == "SelectIFForUniqueProductsViewModel"
                                    || va.ViewModelName == "SelectIFForWirelessViewModel");

                    if (!vs.Any())
                    {
                        return NoneStr;
                    }

                    // The answer is Error if any of those visits showed the popup, even if a later
                    // visit to the same screen went through cleanly.
                    if (vs.ToList().Exists(
                            va => va.ExecutedCommandList.Exists(
                                vc => vc.CommandName == "ShowPopupCommand" || vc.CommandName == "ShowPopupCommand")))
                    {
                        return "Error";
                    }

                    return NoneStr;
                }
            },
            {
                ResultCableless, () =>
                {
                    // The latest SSID connection screen decides which family of answers applies.
                    // With no visit, the tag reports NONE.
                    var vm = ActivitiesFor(
                                 ResultCableless)
                             .FindLast(
                                 va => va.ViewModelName == "CLSConnectionViewModel");

                    if (vm == null)
                    {
                        return NoneStr;
                    }

                    // The success check runs over the whole history, because ResultCableless is
                    // not in the reset list. A success screen from before a later failed attempt
                    // still counts.
                    var success = ActivitiesFor(
                                      ResultCableless)
                                  .FindLast(
                                      va => va.ViewModelName == "CLSConnectionSuccessViewModel")
                                  != null;

                    // Next is checked before OtherSelectionButtonCommand. If both ran on the same
                    // visit, the SSID success or failure answer wins over SSIDSkip.
                    if (vm.ExecutedCommandList.Exists(vc => vc.CommandName == "NextButtonCommand"))
                    {
                        return success ? "SSIDSuccess" : "SSIDFail"; 
                    }

                    if (vm.ExecutedCommandList.Exists(vc => vc.CommandName == "OtherSelectionButtonCommand"))
                    {
                        return "SSIDSkip";
                    }

                    // Reached when neither button ran on the latest visit. The outcome then rests
                    // only on whether a success screen was ever reached.
                    return success ? "Success" : "Fail";
                }
            },
            {
                ResultInfraCablelessFail, () =>
                {
                    // The collected ALM value can hold one of several enum types. The constant
                    // patterns below match only a boxed value of the same enum type and value, so
                    // each switch simply ignores the other types.
                    var failedStateValue = ExtractAlmUsageInfoValue(ResultInfraCablelessFail);
                    switch (failedStateValue)
                    {
                        case CLSProcessResult.ApSsidSearchFail:
                            return "Fail_APSearch";
                        case CLSProcessResult.ConnectionFail:
                            return "Fail_Connect";
                        case CLSProcessResult.DetectFail:
                            return "Fail_DetectCLS";
                        case CLSProcessResult.SettingFail:
                            return "Fail_Setting";
                        case CLSProcessResult.StartupFail:
                            // StartupFail is split by whether an IPv4-enabled NIC exists. The cast
                            // expects IsExistIpv4EnableNic to be collected as a bool whenever this
                            // result is recorded.
                            if ((bool) ExtractUsageInfoValue("IsExistIpv4EnableNic"))
                            {
                                return "Fail_Network";
                            }
                            return "Fail_IPv4Disabled";
                    }

                    // Only the two cancel reasons listed map to Fail_DisConnect. Other disconnect
                    // results fall through to the failure-screen check.
                    if (failedStateValue is CLSDisconnectResult)
                    {
                        switch ((CLSDisconnectResult) failedStateValue)
                        {
                            case CLSDisconnectResult.SsidCanceledNetworkCable:
                            case CLSDisconnectResult.SsidCanceledReturn:
                                return "Fail_DisConnect";
                        }
                    }

                    // Of the view process results, only Failed is mapped. Success and other values
                    // continue to the screen check.
                    if (failedStateValue is ViewProcessResult vfr)
                    {
                        switch (vfr)
                        {
                            case ViewProcessResult.Failed:
                                return "Fail_Search";
                        }
                    }

                    // With no recognised result value, a visit to the failure screen anywhere in
                    // the history gives a generic Fail. Otherwise the tag is NONE.
                    var vm = ActivitiesFor(
                                 ResultInfraCablelessFail)
                             .FindLast(
                                 va => va.ViewModelName == "CLSFailViewModel");

                    if (vm != null)
                    {
                        return "Fail";
                    }

                    return NoneStr;
                }
            },
            {
                SelectSSIDError, () =>
                {
                    // A missing count casts to null and is reported as "0". A present count is
                    // written with the invariant culture.
                    var pwErrorCount = (int?) ExtractUsageInfoValue("PasswordErrorCount");
                    return pwErrorCount?.ToString(CultureInfo.InvariantCulture) ?? "0";
                }
            },
            {
                SelectSSIDFormatError, () =>
                {
                    // Works the same way as the password error count: a missing entry gives "0".
                    var pwFormatErrorCount = (int?) ExtractUsageInfoValue("PasswordFormatErrorCount");
                    return pwFormatErrorCount?.ToString(CultureInfo.InvariantCulture) ?? "0";
                }
            },
            {
                SSIDViewMessage, () =>
                {
                    // Only the latest SSID connection visit is inspected. The popups are checked
                    // in a fixed priority: 5GHz, then NoProfile, then Normal. If several were
                    // shown on that visit, the earlier one in this order is reported.
                    var vm = ActivitiesFor(
                        SSIDViewMessage).FindLast(
                        va => va.ViewModelName == "CLSConnectionViewModel");

                    if (vm != null)
                    {
                        if (vm.ExecutedCommandList.Exists(vc => vc.CommandName == "Show5GHzWarningPopupCommand"))
                        {
                            return "5GHz";
                        }
                        if (vm.ExecutedCommandList.Exists(vc => vc.CommandName == "ShowNotConnectedSsidPopupCommand"))
                        {
                            return "NoProfile";
                        }
                        if (vm.ExecutedCommandList.Exists(vc => vc.CommandName == "ShowApSearchFailePopupCommand"))
                        {
                            return "Normal";
                        }
                    }
                    return NoneStr;
                }
            },
            {
                ConnectSSID, () =>
                {
                    // The value reported is the frequency band of the connected SSID, not its
                    // name. 2.4 GHz becomes "24" and 5 GHz becomes "5".
                    var freq = ExtractUsageInfoValue("ConnectedSsidFrequency");

                    if (freq is WifiFrequencyBand)
                    {
                        switch ((WifiFrequencyBand) freq)
                        {
                            case WifiFrequencyBand.Wifi24Ghz:
                                return "24";
                            case WifiFrequencyBand.Wifi5Ghz:
                                return "5";
                        }
                    }
                    // Covers a missing value, a value of another type, and any other band.
                    return "Unknown";
                }
            },
            {
                ConnectChannel, () =>
                {
                    // The channel is expected as a uint. A missing entry gives "0".
                    var channel = (uint?) ExtractUsageInfoValue("ConnectedSsidChannel");
                    return channel?.ToString(CultureInfo.InvariantCulture) ?? "0";
                }
            },
            {
                EncryptScheme, () =>
                {
                    // The Trkip family maps to "NONE" and the Twpa family to "WPA_WPA2". Any other
                    // authentication value, or a missing one, is reported as Unknown.
                    var aff = ExtractUsageInfoValue("ConnectedSsidEncrypt");

                    if (aff is ApPassAuthentication)
                    {
                        switch ((ApPassAuthentication) aff)
                        {
                            case ApPassAuthentication.Trkip:
                            case ApPassAuthentication.Trkip8021x:
                            case ApPassAuthentication.TrkipMixed:
                                return "NONE";
                            case ApPassAuthentication.Twpa2:
                            case ApPassAuthentication.TwpaPskPersonal:
                            case ApPassAuthentication.TwpaPskPersonalMixed:
                            case ApPassAuthentication.TwpaPskEnterprise:
                            case ApPassAuthentication.TwpaPskStrPersonal:
                            case ApPassAuthentication.TwpaPskStrPersonalMixed:
                                return "WPA_WPA2";
                        }
                    }
                    return "Unknown";
                }
            },
            {
                NeedProxy, () =>
                {
                    // Only an explicit true reports Proxy. False or a missing entry gives NONE.
                    var needProxy = (bool?) ExtractUsageInfoValue("IsNeedProxyAuth");
                    if (needProxy == true)
                    {
                        return "Proxy";
                    }
                    return "NONE";
                }
            },
            {
                DetectionUSB, () =>
                {
                    // Starts at NONE and is overwritten only by a recognised outcome. vmO is the
                    // latest USB wait screen and vmT is the latest USB connection-check screen,
                    // both taken from the whole history.
                    var usbConFirmed = NoneStr;

                    var vmO = ActivitiesFor(
                                  DetectionUSB)
                              .FindLast(
                                  va => va.ViewModelName == "WaitConnectUSBViewModel");

                    var vmT = ActivitiesFor(
                                  DetectionUSB)
                              .FindLast(
                                  va => va.ViewModelName == "ConnectionCheckForUSBPrinterViewModel");

                    // The connection-check screen is looked at only when the wait screen was never
                    // visited. Once vmO exists, vmT is ignored.
                    if (vmO == null)
                    {
                        if (vmT == null)
                        {
                            usbConFirmed = NoneStr;
                        }
                        else
                        {
                            // The StartupProcess result is expected to be an object array. Element
                            // 0 must be Success and some element must equal true; Contains
                            // compares boxed values by Equals, so a boxed true matches.
                            var pvm = vmT?
                                      .ExecutedProcessList
                                      .FindLast(vp => vp.ProcessName == "StartupProcess")?.ProcessResult as object[];
                            if (pvm?[0] is ViewProcessResult startupResult &&
                                startupResult == ViewProcessResult.Success &&
                                pvm.Contains(true))
                            {
                                usbConFirmed = "Success_Before";
                            }
                        }
                    }
                    else if (vmO.ExecutedCommandList.Exists(
                                 vc => vc.CommandName == "AutoNavigateCommand"))
                    {
                        usbConFirmed = "Success";
                    }
                    else
                    {
                        // Otherwise only a PreBackProcess timeout counts as Fail. Leaving the wait
                        // screen in any other way keeps NONE.
                        var pvmPreBack =
                            vmO?.ExecutedProcessList.FindLast(vp => vp.ProcessName == "PreBackProcess")
                               ?.ProcessResult;

                        if (pvmPreBack is ViewProcessResult preBackResult &&
                            preBackResult == ViewProcessResult.TimeoutError)
                        {
                            usbConFirmed = "Fail";
                        }
                    }

                    return usbConFirmed;
                }
            },
            {
                WebManualConnectingUSB, () =>
                {
                    // The stored message-box answer maps Yes to Guide and No to Cancel. A missing
                    // value, or any other button, gives NONE.
                    var bt = (MessageBoxReturnType?) ExtractUsageInfoValue("ShowWebManualMsgBoxReturn");
                    switch (bt)
                    {
                        case MessageBoxReturnType.Yes:
                            return "Guide";
                        case MessageBoxReturnType.No:
                            return "Cancel";
                        default:
                            return NoneStr;
                    }
                }
            },
            {
                InitialSetupNotComplete, () => { return ExtractUsageInfoValueStr("FirstSupportCode", NoneStr); }
            },
            {
                InitialSetupNotCompleteLast, () => { return ExtractUsageInfoValueStr("LatestSupportCode", NoneStr); }
            },
            {
                InitialSetupNotCompleteSkip, () => { return ExtractUsageInfoValueStr("LatestSupportCodeOnSkip", NoneStr); }
            },
            {
                PrinterSearchResult, () =>
                {
                    // The latest of the three search-success screens since the restart decides.
                    // Its commands are checked in priority OtherPrinterCommand, then back, then
                    // next, so with several commands on one visit the first in this order wins.
                    var wm = ActivitiesFor(PrinterSearchResult)
                             .FindLast(
                                 va => va.ViewModelName == "SearchFullPrinterSuccessViewModel"
                                    || va.ViewModelName == "SearchWiredPrinterSuccessViewModel"
                                    || va.ViewModelName == "SearchWirelessPrinterSuccessViewModel");

                    if (wm == null)
                    {
                        return NoneStr;
                    }

                    if (wm.ExecutedCommandList.Exists(vc => vc.CommandName == "OtherPrinterCommand"))
                    {
                        return "NotInList";
                    }

                    if (wm.ExecutedCommandList.Exists(vc => vc.CommandName == "DefaultBackButtonCommand"))
                    {
                        return "Back";
                    }

                    if (wm.ExecutedCommandList.Exists(vc => vc.CommandName == "NextButtonCommand"))
                    {
                        return "Next";
                    }

                    return NoneStr;
                }
            },
            {
                PrinterSearchAfterCLS, () =>
                {
                    // vm is the latest post-CLS search screen since the restart. Its display time
                    // is only reported when a CLS connection success screen is also in that cut
                    // history.
                    var vm = ActivitiesFor(PrinterSearchAfterCLS)
                             .FindLast(
                                 va => va.ViewModelName == "SearchPrinterAfterCLSViewModel");

                    if (ActivitiesFor(PrinterSearchAfterCLS).Exists(
                            va => va.ViewModelName == "CLSConnectionSuccessViewModel"))
                    {
                        // If the success screen exists but the search screen was never shown, vm
                        // is null and the result is "0".
                        return vm?.DisplayTimeSeconds.ToString(CultureInfo.InvariantCulture) ?? "0";
                    }

                    return "0";
                }
            },
            {
                CountSameSSIDPCConnecting, () =>
                {
                    // ExtractUsageInfoValueStr falls back only when the entry or its ValueStr is
                    // null. An empty collected string is returned as it is.
                    string sameSsidCount = ExtractUsageInfoValueStr("SameSsidCount", "0");
                    return sameSsidCount;
                }
            },
            {
                OnlineProcessingDLSize, () =>
                {
                    // The total is passed through as collected text, with no conversion or unit
                    // handling here.
                    string dlSize = ExtractUsageInfoValueStr("CommonProductsTotalDLSize", "0");
                    return dlSize;
                }
            },
            {
                OnlineProcessingDLTime, () =>
                {
                    // Also passed through as collected text. "0" appears only when no entry or no
                    // text exists.
                    string dlTime =ExtractUsageInfoValueStr("CommonProductsTotalDLTime", "0");
                    return dlTime;
                }
            },
            {
                UnSupportDeviceDetect, () =>
                {
                    // Starts at NONE and changes only for Ok or Cancel. Any other message-box
                    // answer, or a missing one, keeps NONE.
                    var result = NoneStr;
                    // The screen is whichever of the full search screen and the USB wait screen
                    // was visited last in the whole history. That screen is paired with the single
                    // stored message-box answer.
                    var vm = ActivitiesFor(
                        UnSupportDeviceDetect).FindLast(
                        va => va.ViewModelName == "SearchFullPrinterViewModel"
                        || va.ViewModelName == "WaitConnectUSBViewModel");
                    var msBoxResult = (MessageBoxReturnType?)ExtractUsageInfoValue("UnSupportDeviceMsgBoxReturn");
                    if (msBoxResult != null)
                    {
                        var mBR = msBoxResult.GetValueOrDefault();
                        if (vm != null)
                        {
                            if (mBR == MessageBoxReturnType.Ok && vm.ViewModelName == "SearchFullPrinterViewModel")
                            {
                                result = "OKAtAllPrinterSearch";
                            }
                            else if (mBR == MessageBoxReturnType.Cancel && vm.ViewModelName == "SearchFullPrinterViewModel")
                            {
                                result = "CancelAtAllPrinterSearch";
                            }
                            else if (mBR == MessageBoxReturnType.Ok && vm.ViewModelName == "WaitConnectUSBViewModel")
                            {
                                result = "OKAtUSBConnect";
                            }
                            else if (mBR == MessageBoxReturnType.Cancel && vm.ViewModelName == "WaitConnectUSBViewModel")
                            {
                                result = "CancelAtUSBConnect";
                            }
                        }
                    }
                    return result;
                }
            },
            {
                UnSupportDeviceID, () =>
                {
                    // Device IDs are joined with commas and the text is capped at 255 characters.
                    string devSeparator = ",";
                    int maxLength = 255;
                    string resultValue = NoneStr;
                    // The list must be an IList<object>. A missing entry or any other type leaves
                    // NONE.
                    if (ExtractUsageInfoValue("UnSupportDeviceIDList") is IList<object> printers)
                    {
                        // Elements that are not IPrinter become null entries. string.Join writes
                        // these as empty text, so they show up as adjacent commas.
                        var devIdList = printers.ToList()?.ConvertAll(p => (p as IPrinter)?.DeviceID);
                        if (devIdList == null)
                        {
                            return NoneStr;
                        }

                        var devIdStr = string.Join(devSeparator, devIdList);
                        // An over-long string is cut to 255 characters and then back to its last
                        // comma, so that no partial ID stays. For example, three 100-character IDs
                        // give 302 characters; after the cut, the last comma is at index 201,
                        // leaving the first two IDs.
                        if (devIdStr.Length > maxLength)
                        {
                            devIdStr = devIdStr.Substring(0, maxLength);
                            devIdStr = devIdStr.Substring(0,
                                                          devIdStr.LastIndexOf(devSeparator,
                                                                               StringComparison.InvariantCulture));
                        }

                        resultValue = devIdStr;
                    }
                    return resultValue;
                }
            },
            // スマートガイダンスの起動結果
            {
                SmartGSResult, () =>
                {
                    // These support codes are compared with the collected SmartGSResult value.
                    // They split the download and connection failures into their more specific
                    // answers.
                    const string mailDeliveryFailSupportCode = "E6808";
                    const string NoResponseSupportCode = "E3402";

                    // SmartGSResult is not in the reset list, so the latest of the two guidance
                    // screens is taken from the whole history.
                    var a = ActivitiesFor(SmartGSResult).FindLast(
                        va => va.ViewModelName == "SmartGSDownloadViewModel"
                        || va.ViewModelName == "SmartGSViewModel");
                    if (a == null)
                    {
                        return NoneStr;
                    }

                    switch (a.ViewModelName)
                    {
                        case "SmartGSDownloadViewModel":
                            // A download failure is counted only when the error popup ran on the
                            // latest download visit. Without it, the switch breaks and the tag
                            // reports NONE.
                            if (a?.ExecutedCommandList?.Exists(vc => vc.CommandName == "ShowErrorPopupCommand") == true)
                            {
                                string result;
                                // string.Equals(object) is true only when the collected value is a
                                // string with the same text. A missing value or a value of another
                                // type gives plain DownloadFail.
                                if (mailDeliveryFailSupportCode.Equals(ExtractAlmUsageInfoValue(SmartGSResult)))
                                {
                                    result = "DownloadFailByUnreachable";
                                }
                                else
                                {
                                    result = "DownloadFail";
                                }

                                return result;
                            }

                            break;
                        case "SmartGSViewModel":
                            if (a.ExecutedCommandList.Exists(
                                    vc => vc.CommandName == "ShowWebManualButtonForConnectionError"))
                            {
                                // The connection-error web-manual button marks a connection
                                // failure. The matching support code in the collected value turns
                                // it into the "start later" variant.
                                return NoResponseSupportCode.Equals(ExtractAlmUsageInfoValue(SmartGSResult))
                                    ? "ConnectionFailByStartLater"
                                    : "ConnectionFail";
                            }

                            // If the guidance screen is the very last activity in the history, the
                            // user never moved past it, so the answer is Fail. Any later activity
                            // makes it Success.
                            if (a == ActivitiesFor(SmartGSResult)
                                    .FindLast(va => true))
                            {
                                return "Fail";
                            }
                            else
                            {
                                return "Success";
                            }
                    }

                    return NoneStr;
                }
            },
            // スマートガイダンスの接続リトライ回数
            {
                SmartGSConnectionErrorCount, () =>
                {
                    // The retry count is passed through as collected text. "0" is used when it is
                    // missing.
                    var count = ExtractUsageInfoValueStr("ConnectionErrorCount", "0");
                    return count;
                }
            },
            {
                DotNetInstallTime, () =>
                {
                    // The Alm variant reads only entries marked as ALM usage info. It also treats
                    // an empty string as missing, so an empty install time is reported as "0".
                    return ExtractAlmUsageInfoValueStr(DotNetInstallTime, "0");
                }
            },
            {
                DotNetInstalledVersion, () =>
                {
                    // Same lookup as the install time: an empty or missing version gives "0".
                    return ExtractAlmUsageInfoValueStr(DotNetInstalledVersion, "0");
                }
            },
            {
                SelectedLangID, () =>
                {
                    // An empty or missing language ID gives NONE.
                    return ExtractAlmUsageInfoValueStr(SelectedLangID, NoneStr);
                }
            },
            {
                SelectedResidenceID, () =>
                {
                    // An empty or missing residence ID gives NONE.
                    return ExtractAlmUsageInfoValueStr(SelectedResidenceID, NoneStr);
                }
            },
            {
                FirstSearchCLS, () =>
                {
                    // This tag is in the reset list, but no history is read here. The count is
                    // whatever the collector holds, and the restart cut does not apply to it in
                    // this class.
                    return ExtractAlmUsageInfoValueStr(FirstSearchCLS, "0");
                }
            },
            {
                FirstSearchWifiInfra, () =>
                {
                    // Read from the collector as text, like the other first-search counters, with
                    // "0" when empty or missing.
                    return ExtractAlmUsageInfoValueStr(FirstSearchWifiInfra, "0");
                }
            },
            {
                FirstSearchUSB, () =>
                {
                    // Same lookup as the other first-search counters.
                    return ExtractAlmUsageInfoValueStr(FirstSearchUSB, "0");
                }
            },
            {
                FirstSearchDirect, () =>
                {
                    // Same lookup as the other first-search counters.
                    return ExtractAlmUsageInfoValueStr(FirstSearchDirect, "0");
                }
            },
            {
                FirstSearchResultsList, () =>
                {
                    // Same lookup as the other first-search counters.
                    return ExtractAlmUsageInfoValueStr(FirstSearchResultsList, "0");
                }
            },
            {
                FirstHitCLSDevID, () =>
                {
                    // The entry is expected to hold a printer object. A missing entry, a value of
                    // another type, or a null DeviceID gives NONE.
                    var printer = ExtractUsageInfoValue("DetectedClsDevID") as IPrinter;
                    return printer?.DeviceID ?? NoneStr;
                }
            },
            {
                FirstHitCLS, () =>
                {
                    // The latest full search screen since the restart decides. ConnectCommand is
                    // checked before OtherConnectIFCommand, so Connect wins if both ran on that
                    // visit.
                    var vm = ActivitiesFor(FirstHitCLS).FindLast(
                        va => va.ViewModelName == "SearchFullPrinterViewModel");
                    if (vm == null)
                    {
                        return NoneStr;
                    }

                    if (vm.ExecutedCommandList.Exists(vc => vc.CommandName == "ConnectCommand"))
                    {
                        return "Connect";
                    }
                    if (vm.ExecutedCommandList.Exists(vc => vc.CommandName == "OtherConnectIFCommand"))
                    {
                        return "OtherConnection";
                    }
                    return NoneStr;
                }
            },
            {
                CLSSignal, () =>
                {
                    // The signal level is passed through as collected text, with "0" when missing.
                    return ExtractUsageInfoValueStr("SignalLevelOfClsPrinter", "0");
                }
            },
            {
                StartSetupFlow, () =>
                {
                    // Counts every Welcome visit on which Next was pressed, across the whole
                    // history. For example, three starts of setup give "3". Putting this tag in
                    // the reset list would always give 0, because the cut removes every Welcome
                    // visit up to and including the last one with Next.
                    int num = ActivitiesFor(StartSetupFlow).FindAll(
                                                               va => va.ViewModelName == "WelcomeViewModel")
                                                           .FindAll(
                                                               va => va.ExecutedCommandList.Exists(
                                                                   vc => vc.CommandName == "DefaultNextButtonCommand"))
                                                           .Count;
                    return num.ToString(CultureInfo.InvariantCulture);
                }
            },
            {
                InterfaceSelect, () =>
                {
                    // The latest of the six connection screens since the restart decides how the
                    // interface was chosen. Each branch below reads only that one visit, except
                    // the USB branch, which also looks at screens reached from it.
                    ViewActivity lastActivity =
                        ActivitiesFor(InterfaceSelect).FindLast(va => va.ViewModelName == "SearchFullPrinterViewModel"
                                                                      || va.ViewModelName ==
                                                                      "SearchFullPrinterSuccessViewModel"
                                                                      || va.ViewModelName ==
                                                                      "SelectIFForCommonProductsViewModel"
                                                                      || va.ViewModelName ==
                                                                      "SelectIFForUniqueProductsViewModel"
                                                                      || va.ViewModelName ==
                                                                      "SelectIFForWirelessViewModel"
                                                                      || va.ViewModelName == "PrinterInfoDLViewModel");
                    if (lastActivity != null)
                    {
                        switch (lastActivity.ViewModelName)
                        {
                            // CLS一覧
                            // IF選択なしで接続押下を許容している
                            case "SearchFullPrinterViewModel":
                                // On the full search screen, ConnectCommand means the CLS printer
                                // was connected without picking an interface. Without the command,
                                // the tag falls through to NONE.
                                if (lastActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "ConnectCommand"))
                                {
                                    return "CLS_Auto";
                                }

                                break;
                            case "SearchFullPrinterSuccessViewModel":
                                if (lastActivity.ExecutedCommandList.Exists(vc => vc.CommandName == "ConnectCommand"))
                                {
                                    return "CLS_List";
                                }

                                break;
                            case "SelectIFForCommonProductsViewModel":
                                // The latest SelectedIF state on the common-products screen maps
                                // straight to its answer. A missing state, or another value,
                                // breaks out and leaves NONE.
                                ConnectIF? cif =
                                    (ConnectIF?) lastActivity.ViewStateList.FindLast(
                                                                  vs => vs.StateName == "SelectedIF")
                                                              ?.StateValue;
                                if (cif != null)
                                {
                                    switch (cif)
                                    {
                                        case ConnectIF.USB:
                                            return "USB";
                                        case ConnectIF.Infra:
                                            return "WirelessInfra";
                                        case ConnectIF.Wired:
                                            return "WiredInfra";
                                    }
                                }

                                break;
                            case "SelectIFForUniqueProductsViewModel":
                                // Same state lookup as on the common-products screen, but on the
                                // unique-products screen each interface is then split by how the
                                // connection went on.
                                cif =
                                    (ConnectIF?) lastActivity.ViewStateList.FindLast(vs => vs.StateName == "SelectedIF")
                                                              ?.StateValue;
                                if (cif != null)
                                {
                                    switch (cif)
                                    {
                                        // USB接続を選んだなら持ってるユニーク含めてDL型接続
                                        case ConnectIF.USB:
                                            // nextList holds the activities whose IDtoBack equals
                                            // this visit's ID, which are the screens reached
                                            // directly from it. These are searched in the
                                            // restart-cut history.
                                            List<ViewActivity> nextList = ActivitiesFor(InterfaceSelect).Where(
                                                va => va.IDtoBack == lastActivity.ID).ToList();
                                            ViewActivity listViewModel = nextList.Find(
                                                va => va.ViewModelName == "WaitConnectUSBViewModel");

                                            // VMが直接NextVMになる時も子DLVMに飛びたい。
                                            ViewActivity connectWaitViewModel = nextList.Find(
                                                va => va.ViewModelName == "DetectUSBDeviceViewModel");

                                            // 一覧画面を通らず、DL画面のみ通るとき
                                            if (connectWaitViewModel != null && listViewModel == null)
                                            {
                                                // USB_List_Connect is chosen only when a USB
                                                // detection screen followed directly and no USB wait
                                                // screen did. Every other combination, including
                                                // neither, gives USB_List.
                                                return "USB_List_Connect";
                                            }
                                            else
                                            {
                                                return "USB_List";
                                            }

                                        case ConnectIF.Infra:
                                            // Element 0 of the latest PreNavigateProcess result is
                                            // the wireless flag. A missing process gives null and
                                            // therefore the plain list answer.
                                            bool? isConnectWireless = (bool?) ((object[])lastActivity
                                                                                         .ExecutedProcessList.FindLast(
                                                                                              vp => vp.ProcessName ==
                                                                                                  PreNavigateProcessStr)
                                                                                         ?.ProcessResult)?[0];
                                            if (isConnectWireless == true)
                                            {
                                                return "WirelessInfra_List_Connect";
                                            }
                                            else
                                            {
                                                return "WirelessInfra_List";
                                            }
                                        case ConnectIF.Wired:
                                            // The wired branch reads element 2 of the same result
                                            // array instead of element 0.
                                            bool? isConnectWired = (bool?) ((object[])lastActivity
                                                                                      .ExecutedProcessList.FindLast(
                                                                                           vp => vp.ProcessName ==
                                                                                               PreNavigateProcessStr)
                                                                                      ?.ProcessResult)?[2];
                                            if (isConnectWired == true)
                                            {
                                                return "WiredInfra_List_Connect";
                                            }
                                            else
                                            {
                                                return "WiredInfra_List";
                                            }
                                    }
                                }

                                break;
                            case "SelectIFForWirelessViewModel":
                                // On the wireless selection screen, the latest SelectedWifiIF
                                // state chooses between infrastructure and direct.
                                ConnectWifiIF? cWif =
                                    (ConnectWifiIF?) lastActivity.ViewStateList.FindLast(
                                                                      vs => vs.StateName == "SelectedWifiIF")
                                                                 ?.StateValue;
                                if (cWif != null)
                                {
                                    switch (cWif)
                                    {
                                        // Infra
                                        case ConnectWifiIF.Infra:
                                            // Same element-0 wireless flag as the unique-products
                                            // Infra branch, giving the same two answers.
                                            bool? isConnectWireless = (bool?) ((object[])lastActivity
                                                                                         .ExecutedProcessList.FindLast(
                                                                                              vp => vp.ProcessName ==
                                                                                                  PreNavigateProcessStr)
                                                                                         ?.ProcessResult)?[0];
                                            if (isConnectWireless == true)
                                            {
                                                return "WirelessInfra_List_Connect";
                                            }
                                            else
                                            {
                                                return "WirelessInfra_List";
                                            }
                                        case ConnectWifiIF.Direct:
                                            // Direct has no connect variant and always reports
                                            // Direct_List.
                                            return "Direct_List";
                                    }
                                }

                                break;
                            case
                                "PrinterInfoDLViewModel": //IF選択画面を通らないDLの場合、遷移したコマンドからそれぞれ接続IFを判断する
                                if (lastActivity.ExecutedCommandList.Exists(
                                    vc => vc.CommandName == "ConnectByWirelessCommand"))
                                {
                                    return "WirelessInfra_List_Connect";
                                }
                                else if (lastActivity.ExecutedCommandList.Exists(
                                             vc => vc.CommandName == "ConnectByWiredCommand"))
                                {
                                    return "WiredInfra_List_Connect";
                                }
                                else if (lastActivity.ExecutedCommandList.Exists(
                                             vc => vc.CommandName == "ConnectByUSBCommand"))
                                {
                                    return "USB_List_Connect";
                                }

                                break;
                        }
                    }

                    return NoneStr;
                }
            },
            {
                UserRegist, () =>
                {
                    // The three stages are checked from last to first: execute, then install, then
                    // download. The furthest recorded stage wins. For example, download Success,
                    // install Success and execute Failed give EIS_SilentFail; install Success with
                    // no execute value gives EIS_Incompatible; a successful download alone gives
                    // NONE.
                    var eisr_DL = ExtractUsageInfoValue("EISRDownloadResult");
                    var eisr_In = ExtractUsageInfoValue("EISRInstallResult");
                    var eisr_Ex = ExtractUsageInfoValue("EISRExecuteResult");
                    if (eisr_Ex is ViewProcessResult)
                    {
                        switch ((ViewProcessResult) eisr_Ex)
                        {
                            case ViewProcessResult.Success:
                                return "EIS_SilentSuccess";
                            case ViewProcessResult.Failed:
                                return "EIS_SilentFail";
                        }
                    }

                    if (eisr_In is ViewProcessResult)
                    {
                        switch ((ViewProcessResult) eisr_In)
                        {
                            case ViewProcessResult.Success:
                                return "EIS_Incompatible";
                            case ViewProcessResult.Failed:
                                return "EIS_InstallFail";
                        }
                    }

                    if (eisr_DL is ViewProcessResult)
                    {
                        switch ((ViewProcessResult) eisr_DL)
                        {
                            case ViewProcessResult.Failed:
                                return "EIS_DownloadFail";
                        }
                    }

                    return NoneStr;
                }
            },
            {
                FirstSearchWiredInfra, () =>
                {
                    // Read from the collector like the other first-search counters. An empty or
                    // missing value gives "0".
                    return ExtractAlmUsageInfoValueStr(FirstSearchWiredInfra, "0");
                }
            },
            /// <summary>
            /// 無線環境での無線チュートリアルの検索結果
            /// </summary>
            {
                WifiTutorialSearchResult, () =>
                {
                    // The latest of the three wireless tutorial result screens since the restart
                    // decides. A failure after an earlier success reports Failed.
                    var result = ActivitiesFor(WifiTutorialSearchResult)
                        .FindLast(va =>
                                      va.ViewModelName == "SearchWirelessPrinterSuccessViewModel" ||
                                      va.ViewModelName == "SearchTargetWirelessPrinterSuccessViewModel" ||
                                      va.ViewModelName == "SearchWirelessPrinterFailViewModel");

                    switch (result?.ViewModelName)
                    {
                        case "SearchWirelessPrinterSuccessViewModel":
                            return "Success";
                        case "SearchTargetWirelessPrinterSuccessViewModel":
                            return "Success_Callback";
                        case "SearchWirelessPrinterFailViewModel":
                            return "Failed";
                        default:
                            return NoneStr;
                    }
                }
            },
            /// <summary>
            /// 有線環境での無線チュートリアルの検索結果
            /// </summary>
            {
                WiredTutorialSearchResult, () =>
                {
                    // Mirrors the wireless version, using the wired result screens.
                    var result = ActivitiesFor(WiredTutorialSearchResult)
                        .FindLast(va =>
                                      va.ViewModelName == "SearchWiredPrinterSuccessViewModel" ||
                                      va.ViewModelName == "SearchTargetWiredPrinterSuccessViewModel" ||
                                      va.ViewModelName == "SearchWiredPrinterFailViewModel");

                    switch (result?.ViewModelName)
                    {
                        case "SearchWiredPrinterSuccessViewModel":
                            return "Success";
                        case "SearchTargetWiredPrinterSuccessViewModel":
                            return "Success_Callback";
                        case "SearchWiredPrinterFailViewModel":
                            return "Failed";
                        default:
                            return NoneStr;
                    }
                }
            },
            {
                WifiTutorialSearchSec, () =>
                {
                    // Takes the latest search screen whose last StartupProcess result was Success.
                    // Visits whose startup failed are skipped, so an earlier successful visit can
                    // be the one measured.
                    var tutSearchStart = ActivitiesFor(WifiTutorialSearchSec)
                        .FindLast(va =>
                                  {
                                      if (va.ViewModelName == "SearchTargetWirelessPrinterViewModel"
                                          || va.ViewModelName == "SearchWirelessPrinterViewModel")
                                      {
                                          //Startupが成功していた場合のみタグ出力
                                          object startup = va.ExecutedProcessList.LastOrDefault(
                                                                 vp => vp.ProcessName == "StartupProcess")
                                                             ?.ProcessResult;
                                          return startup is ViewProcessResult && (ViewProcessResult) startup ==
                                                 ViewProcessResult.Success;
                                      }
                                      return false;
                                  });

                    switch (tutSearchStart?.ViewModelName)
                    {
                        case "SearchTargetWirelessPrinterViewModel":
                            // Both search screens report their own display time in the same way.
                            // No match gives "0".
                            return tutSearchStart?.DisplayTimeSeconds.ToString(CultureInfo.InvariantCulture) ?? "0";
                        case "SearchWirelessPrinterViewModel":
                            return tutSearchStart?.DisplayTimeSeconds.ToString(CultureInfo.InvariantCulture) ?? "0";
                        default:
                            return "0";
                    }
                }
            },
            {
                WiredTutorialSearchSec, () =>
                {
                    // Mirrors the wireless timing, using the wired search screens.
                    var tutSearchStart = ActivitiesFor(WiredTutorialSearchSec)
                        .FindLast(va =>
                                  {
                                      if (va.ViewModelName == "SearchTargetWiredPrinterViewModel"
                                          || va.ViewModelName == "SearchWiredPrinterViewModel")
                                      {
                                          //Startupが成功していた場合のみタグ出力
                                          object startup = va.ExecutedProcessList.LastOrDefault(
                                                                 vp => vp.ProcessName == "StartupProcess")
                                                             ?.ProcessResult;
                                          return startup is ViewProcessResult && (ViewProcessResult) startup ==
                                                 ViewProcessResult.Success;
                                      }
                                      return false;
                                  });

                    switch (tutSearchStart?.ViewModelName)
                    {
                        case "SearchTargetWiredPrinterViewModel":
                            return tutSearchStart?.DisplayTimeSeconds.ToString(CultureInfo.InvariantCulture) ?? "0";
                        case "SearchWiredPrinterViewModel":
                            return tutSearchStart?.DisplayTimeSeconds.ToString(CultureInfo.InvariantCulture) ?? "0";
                        default:
                            return "0";
                    }
                }
            },
            {
                WirelessNicConnection, () =>
                {
                    // The answer depends on whether the value is a List<INic>. A missing entry or
                    // any other type gives Initial.
                    var nicList = ExtractUsageInfoValue("LatestNicList") as List<INic>;
                    if (nicList != null)
                    {
                        // States are tested in the order connected, enabled, present, so the best
                        // state of any wireless NIC wins. For example, one disabled NIC and one
                        // enabled but unconnected NIC give NotConnected.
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
                        // Reached only when wireless NICs exist but none is enabled or connected.
                        return "Disabled";
                    }
                    return "Initial";
                }
            },
            {
                WiredNicConnection, () =>
                {
                    // Mirrors the wireless checks, using wired NICs from the same collected list.
                    var nicList = ExtractUsageInfoValue("LatestNicList") as List<INic>;
                    if (nicList != null)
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
                    // 接続IFによってメッセージ画面を出し分けるため、Viewmodelの情報から接続IFを判定する
                    string result = "Failed";
                    // The latest of the six success screens since the restart decides. With none
                    // found, the result stays Failed.
                    var lastViewActivity = ActivitiesFor(ConnectionSuccess).FindLast(
                        va => va.ViewModelName == "DetectUSBDeviceViewModel"
                        || va.ViewModelName == "CLSConnectionSuccessViewModel"
                        || va.ViewModelName == "ConnectionCheckForNWPrinterSuccessViewModel"  //Infra、Direct、Wired
                        || va.ViewModelName == "SearchPrinterWithIPAddressSuccessViewModel"
                        || va.ViewModelName == "SearchTargetWirelessPrinterSuccessViewModel"
                        || va.ViewModelName == "SearchTargetWiredPrinterSuccessViewModel");
                    if (lastViewActivity != null)
                    {
                        switch (lastViewActivity.ViewModelName)
                        {
                            case "DetectUSBDeviceViewModel":
                                result = "Success_USB";
                                break;
                            case "CLSConnectionSuccessViewModel":
                                result = "Success_CLS";
                                break;
                            case "SearchTargetWirelessPrinterSuccessViewModel":
                                result = "Success_Wifi";
                                break;
                            case "SearchTargetWiredPrinterSuccessViewModel":
                                result = "Success_Wired";
                                break;
                            case "ConnectionCheckForNWPrinterSuccessViewModel":
                                // ConnectionCheckForNWPrinterSuccessViewModelの場合、IF種類が複数ありメッセージが異なる
                                if (ExtractAlmUsageInfoValue(ConnectionSuccess) is ConnectAllIF allIF &&
                                    allIF == ConnectAllIF.Infra)
                                {
                                    result = "Success_Wifi";
                                }
                                else if (ExtractAlmUsageInfoValue(ConnectionSuccess) is ConnectAllIF allIFDirect &&
                                         allIFDirect == ConnectAllIF.Direct)
                                {
                                    result = "Success_Direct";
                                }
                                else if (ExtractAlmUsageInfoValue(ConnectionSuccess) is ConnectAllIF allIFWired &&
                                         allIFWired == ConnectAllIF.Wired)
                                {
                                    result = "Success_Wired";
                                }

                                break;
                            case "SearchPrinterWithIPAddressSuccessViewModel":
                                result = "Success_IP";
                                break;
                        }
                    }

                    return result;
                }
            },
            {
                CablelessSuccessSearchIP, () =>
                {

                    // An empty or missing value gives NONE.
                    return ExtractAlmUsageInfoValueStr(CablelessSuccessSearchIP, NoneStr);
                }
            },
        };

        /// <summary>
        /// ALMタグ名のリスト
        /// </summary>
        public static IReadOnlyList<string> AllAlmTagNameList { get; } = typeof(AlmTags)
                                                             .GetProperties()
                                                             .ToList()
                                                             .FindAll(p => p.PropertyType == typeof(string))
                                                             .ConvertAll(p => p.Name.ToString(
                                                                             CultureInfo.InvariantCulture));

        /// <summary>
        /// セットアップ再開時に初期化するALV項目のリスト
        /// </summary>
        public static IReadOnlyList<string> ResetOnSetupStartTagList { get; } = new List<string>
        {
            DevIDName,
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
            CLSSignal,
            CLSSignal,
            InterfaceSelect,
            WifiTutorialSearchResult,
            WiredTutorialSearchResult,
            WifiTutorialSearchSec,
            WiredTutorialSearchSec,
            ConnectionSuccess,
        };
        #endregion

        /// <summary>
        /// ActivitiesFor returns the screen history that a tag's answer is computed from. For tags
        /// in the reset list, it cuts the history at the last restart of setup. The tag functions
        /// run only when invoked, after all static initializers have finished, so
        /// ResetOnSetupStartTagList is already set here even though it is declared after the
        /// dictionary.
        /// </summary>
        private static List<ViewActivity> ActivitiesFor(string tagName)
        {
            // ToList builds a new list on every call, so the filtering, IndexOf and Find calls
            // made on it never touch the history itself.
            var activities = ActivityHistory.ListAllAsReadOnly().ToList();

            // 再開
            if (ResetOnSetupStartTagList.Contains(tagName))
            {
                // A restart is the last Welcome visit on which Next was pressed. A null command
                // list counts as not pressed.
                var lastRestartVa = activities.LastOrDefault(
                    va => va.ViewModelName == "WelcomeViewModel"
                          && (va.ExecutedCommandList?.Exists(
                                  vc => vc.CommandName == "DefaultNextButtonCommand") ?? false)
                );

                if (lastRestartVa != null)
                {
                    int lastIndexOfRestart = activities.IndexOf(lastRestartVa);
                    // Only activities after the restart are kept; the Welcome visit itself is
                    // excluded. For example, the history Welcome(Next), A, B, Welcome(Next), C
                    // gives index 3 and returns only C.
                    return activities.Where((va, index) => index > lastIndexOfRestart).ToList();
                }
            }

            // Tags outside the list, and histories with no restart, get the whole history.
            return activities;
        }

        private static string OnlineProcessingCancel1()
        {
            // Counts every visit to the common-products canceling screen in the whole history,
            // because this tag is not in the reset list.
            var cancel = ActivitiesFor(OnlineProcessingCancel)
                .Where(va => va.ViewModelName == "CommonProductsDLCancelingViewModel")
                ?.Count() ?? 0;

            const int maxCancelCount = 99;

            // The count is capped at 99. For example, 120 cancels report "99" and 5 cancels report
            // "5".
            return (cancel <= maxCancelCount ? cancel : maxCancelCount).ToString(CultureInfo.InvariantCulture);
        }

        private static object ExtractUsageInfoValue(string propertyName)
        {
            if (propertyName == null)
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            // Takes the first collected entry with this tag name, of any kind. The result is null
            // when there is none.
            UsageInfo collectedValue = UsageInfoCollector.CollectedValues.Find(u => u.TagName == propertyName);

            return collectedValue?.Value;
        }

        /// <summary>
        /// ALMタグ名であるか断定できるUsageInfoのValueを出す
        /// </summary>
        /// <returns> ALM項目として定義している時のみ、収集結果を返す</returns>
        private static object ExtractAlmUsageInfoValue(string almTagName)
        {
            if (almTagName == null)
            {
                throw new ArgumentNullException(nameof(almTagName));
            }

            // Requiring IAlmUsageInfo means an ordinary entry with the same tag name is skipped.
            // The first matching ALM entry is used.
            UsageInfo collectedValue =
                UsageInfoCollector.CollectedValues.Find(a => a.TagName == almTagName && a is ICrossModel.IAlmUsageInfo);

            return collectedValue?.Value;
        }

        private static string ExtractUsageInfoValueStr(string propertyName, string initialValue)
        {
            if (propertyName == null)
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            UsageInfo collectedValue = UsageInfoCollector.CollectedValues.Find(u => u.TagName == propertyName);

            // Only a missing entry or a null ValueStr falls back. An empty string is returned
            // unchanged, unlike the Alm variant.
            return collectedValue?.ValueStr ?? initialValue;
        }

        /// <summary>
        /// ALMタグ名であるか断定できるUsageInfoのValueStrを出す
        /// </summary>
        /// <returns> ALM項目として定義している時のみ、収集結果を返す</returns>
        private static string ExtractAlmUsageInfoValueStr(string almTagName, string initialValueStr)
        {
            if (almTagName == null)
            {
                throw new ArgumentNullException(nameof(almTagName));
            }

            if (initialValueStr == null)
            {
                throw new ArgumentNullException(nameof(initialValueStr));
            }
            
            UsageInfo collectedValue =
                UsageInfoCollector.CollectedValues.Find(a => a.TagName == almTagName && a is ICrossModel.IAlmUsageInfo);

            string value = collectedValue?.ValueStr;

            // Empty text is treated like a missing value, so callers always get their default
            // instead of "".
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }

            return initialValueStr;
        }

        private static string OnlineProcessingCancel2n()
        {
            // Counts every visit to the unique-products canceling screen in the whole history,
            // capped at 99 in the same way as the common-products count.
            var cancel = ActivitiesFor(OnlineProcessingCancel2)
                .Where(va => va.ViewModelName == "UniqueProductsDLCancelingViewModel")?.Count() ?? 0;

            const int maxCancelCount = 99;

            return (cancel <= maxCancelCount ? cancel : maxCancelCount).ToString(CultureInfo.InvariantCulture);
        }
    }
}
