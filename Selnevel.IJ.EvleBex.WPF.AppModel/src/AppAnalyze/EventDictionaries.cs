/*
 * Builds the parameter tables sent with analytics events. GaParamDictionary maps each event name
 * constant to a lambda that reads values recorded in UsageInfoCollector under fixed string keys
 * and the view activities in ActivityHistory. Each lambda returns a new string-to-object
 * dictionary keyed by the EventParam_* names, or null when the data the event needs is missing.
 * The lambdas run on every call rather than at type initialization, so each table reflects the
 * collector and history as they are at that moment. Private helpers turn recorded enum results,
 * NIC lists, command counts and the last executed command of a view model into the fixed strings
 * placed in the tables.
 */
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.AppAnalyze
{
    /// <summary>
    /// 送信時に設定する情報を管理用Dictionaryの作成を行うクラスです。
    /// </summary>
    public class EventDictionaries
    {
        #region パラメータキー
        /// <summary>
        /// イベント名
        /// </summary>
        public static string EventParam_name { get; } = "name";

        /// <summary>
        /// PageタイトルID
        /// </summary>
        public static string EventParam_pagetitle { get; set; } = "page_title";

        /// <summary>
        /// PageロケーションID
        /// </summary>
        public static string EventParam_pagelocation { get; set; } = "page_location";

        /// <summary>
        /// プリンタ名
        /// </summary>
        public static string EventParam_printer_name { get; set; } = "printer_name";

        /// <summary>
        /// 時間
        /// </summary>
        public static string EventParam_time { get; set; } = "time";

        /// <summary>
        /// アクション
        /// </summary>
        public static string EventParam_page_action { get; set; } = "page_action";

        /// <summary>
        /// インターフェース
        /// </summary>
        public static string EventParam_interface { get; set; } = "interface";

        /// <summary>
        /// 結果
        /// </summary>
        public static string EventParam_result { get; set; } = "result";

        /// <summary>
        /// 詳細
        /// </summary>
        public static string EventParam_detail { get; set; } = "detail";

        /// <summary>
        /// SSID frequency
        /// </summary>
        public static string EventParam_ssid_frequency { get; set; } = "ssid_frequency";

        /// <summary>
        /// SSID count
        /// </summary>
        public static string EventParam_ssid_count { get; set; } = "ssid_count";

        /// <summary>
        /// WifiNICステート
        /// </summary>
        public static string EventParam_wifi_nic_state { get; set; } = "wifi_nic_state";

        /// <summary>
        /// 有線LANのNICステート
        /// </summary>
        public static string EventParam_wired_nic_state { get; set; } = "wired_nic_state";

        /// <summary>
        /// WifiNIC ip設定
        /// </summary>
        public static string EventParam_wifi_nic_ip { get; set; } = "wifi_nic_ip";

        /// <summary>
        /// プリンターのCLS通信強度
        /// </summary>
        public static string EventParam_signal_cls { get; set; } = "signal_cls";

        /// <summary>
        /// プリンターから見たSSIDの電波強度
        /// </summary>
        public static string EventParam_signal_ssid_by_printer { get; set; } = "signal_ssid_by_printer";

        /// <summary>
        /// プリンターから見たSSID選択時の電波強度
        /// </summary>
        public static string EventParam_signal_select_ssid_by_printer { get; set; } = "signal_select_ssid_by_printer";

        /// <summary>
        /// PCから見たSSIDの電波強度
        /// </summary>
        public static string EventParam_signal_ssid_by_pc { get; set; } = "signal_ssid_by_pc";

        /// <summary>
        /// Manualを開いた回数
        /// </summary>
        public static string EventParam_manual_open { get; set; } = "manual_open";

        /// <summary>
        /// Settingを開いた回数
        /// </summary>
        public static string EventParam_setting_open { get; set; } = "setting_open";

        /// <summary>
        /// 暗号化
        /// </summary>
        public static string EventParam_encrypt_scheme { get; set; } = "encrypt_scheme";

        /// <summary>
        /// 実行回数
        /// </summary>
        public static string EventParam_execute_count { get; set; } = "execute_count";

        /// <summary>
        /// タイプ
        /// </summary>
        public static string EventParam_type { get; set; } = "type";
        #endregion

        #region パラメータ値
        /// <summary>
        /// 次へ
        /// </summary>
        public static string PageAction_next { get; } = "next";

        /// <summary>
        /// 次へ（2つめ）
        /// </summary>
        public static string PageAction_nextsub { get; } = "next_sub";

        /// <summary>
        /// 前へ
        /// </summary>
        public static string PageAction_back { get; } = "back";

        /// <summary>
        /// 最初に戻るへ
        /// </summary>
        public static string PageAction_backtop { get; } = "backtop";

        /// <summary>
        /// キャンセル
        /// </summary>
        public static string PageAction_cancel { get; } = "cancel";

        /// <summary>
        /// 後で行う、セットアップを終了、あとでセットアップする、でんげんあとで実施、パソコンなしで手差し、
        /// パソコンなしで自動設定、キャンセルなどの表示画像が出ている後で行う、さらにパソコンなしほじょきんセットアップの中にセットアップを終了のボタンがある
        /// </summary>
        public static string PageAction_quit { get; } = "quit";

        /// <summary>
        /// はい
        /// </summary>
        public static string PageAction_next_yes { get; } = "next_yes";

        /// <summary>
        /// いいえ
        /// </summary>
        public static string PageAction_next_no { get; } = "next_no";

        /// <summary>
        /// 自動遷移
        /// </summary>
        public static string PageAction_auto { get; } = "auto";

        /// <summary>
        /// 自動遷移（2つめ）
        /// </summary>
        public static string PageAction_autosub { get; } = "auto_sub";

        /// <summary>
        /// 自動遷移（3つめ）
        /// </summary>
        public static string PageAction_autosub1 { get; } = "auto_sub1";

        /// <summary>
        /// 自動遷移（4つめ）
        /// </summary>
        public static string PageAction_autosub2 { get; } = "auto_sub2";

        /// <summary>
        /// OK
        /// </summary>
        public static string PageAction_ok { get; } = "ok";
        #endregion

        #region プロパティ
        /// <summary>
        /// イベントに対するパラメータを作成するDictionaryを提供する ReadOnlyDictionary です。
        /// </summary>
        public static IReadOnlyDictionary<string, Func<Dictionary<string, object>>> GaParamDictionary { get; } = new Dictionary<string, Func<Dictionary<string, object>>>
        {
            // PageView
            { ViewModelConstants.Eventname_pageview, () =>
                {
                    // 送信時に使用する情報
                    var lastActivity = ActivityHistory.ListAllAsReadOnly().ToList().LastOrDefault();
                    // Only the newest entry of the activity history is used. An empty history
                    // gives null here, and the pageview builder then returns null instead of a
                    // table.
                    if(lastActivity == null)
                    {
                        return null;
                    }
                    // The screen id recorded under "ShowScreenId" is used both as page_title and
                    // as page_location, so the two keys always carry the same text for a pageview.
                    string pageTitle = UsageInfoCollector.ExtractUsageInfoValueStr("ShowScreenId");
                    // The action comes from the last view model's name and its last executed
                    // command. It is empty when either is not in the table of
                    // GetActionFromLastActivity. In that case the check below drops the whole
                    // event, so only recognized transitions produce a pageview.
                    string pageAction = GetActionFromLastActivity(lastActivity);
                    if (string.IsNullOrEmpty(pageTitle) || string.IsNullOrEmpty(pageAction))
                    {
                        return null;
                    }
                    // The eight values are all strings. time is the number of seconds the view was
                    // shown, as computed by GetDisplayTimeSeconds. manual_open and setting_open
                    // are counts as text, or an empty string for view models their helpers do not
                    // handle; the key is still present in that case.
                    return new Dictionary<string, object>
                {
                    { EventParam_name, ViewModelConstants.Eventname_pageview },
                    { EventParam_page_action, pageAction },
                    { EventParam_pagetitle, pageTitle },
                    { EventParam_pagelocation, pageTitle },
                    { EventParam_printer_name, GetTargetPrinterName() },
                    { EventParam_time, GetDisplayTimeSeconds(lastActivity) },
                    { EventParam_manual_open, GetManualOpenCountFromLastActivity(lastActivity) },
                    { EventParam_setting_open, GetSettingOpenCountFromLastActivity(lastActivity) }
                };
                }
            },

            // Popupview
            { ViewModelConstants.Eventname_popupview, () =>
                {
                    // 送信時に使用する情報
                    var lastActivity = ActivityHistory.ListAllAsReadOnly().ToList().LastOrDefault();
                    // As with the pageview, only the newest activity is used, and an empty history
                    // stops the popup event by returning null.
                    if(lastActivity == null)
                    {
                        return null;
                    }
                    // The popup type recorded under "ShowPopupType" takes the place of the screen
                    // id as both page_title and page_location.
                    string popupType = UsageInfoCollector.ExtractUsageInfoValueStr("ShowPopupType");
                    // Popup actions are resolved by a separate table than page actions, so the
                    // same command name can map differently here. For example, ConnectCommand on
                    // SearchFullPrinterSuccessViewModel is next for a popup but empty for a page.
                    string pageAction = GetPopupActionFromLastActivity(lastActivity);
                    if (string.IsNullOrEmpty(popupType) || string.IsNullOrEmpty(pageAction))
                    {
                        return null;
                    }
                    // Unlike the pageview table, this one has no time and no setting_open entry.
                    // manual_open is taken from the popup variant of the counter, which handles
                    // other view models than the page one.
                    return new Dictionary<string, object>
                {
                    { EventParam_name, ViewModelConstants.Eventname_popupview },
                    { EventParam_page_action, pageAction },
                    { EventParam_pagetitle, popupType },
                    { EventParam_pagelocation, popupType },
                    { EventParam_printer_name, GetTargetPrinterName() },
                    { EventParam_manual_open, GetPopupManualOpenCountFromLastActivity(lastActivity) },
                };
                }
            },

            // Dialogview
            { ViewModelConstants.Eventname_dialogview, () =>
                {
                    // 送信時に使用する情報
                    var lastActivity = ActivityHistory.ListAllAsReadOnly().ToList().LastOrDefault();
                    // A dialog event also needs a recorded activity; without one the builder
                    // returns null.
                    if(lastActivity == null)
                    {
                        return null;
                    }
                    // The message box type recorded under "ShowMessageBoxType" stands in as title
                    // and location, as the popup type does for popups.
                    string popupType = UsageInfoCollector.ExtractUsageInfoValueStr("ShowMessageBoxType");
                    // The dialog action comes from the latest message box button command in the
                    // activity. Only OK and Cancel map to a value, so any other outcome gives an
                    // empty action and the event is dropped by the check below.
                    string pageAction = GetDialogActionFromLastActivity(lastActivity);
                    if (string.IsNullOrEmpty(popupType) || string.IsNullOrEmpty(pageAction))
                    {
                        return null;
                    }
                    // The dialog table holds only the name, action, title, location and printer
                    // name; no time or counts are attached.
                    return new Dictionary<string, object>
                {
                    { EventParam_name, ViewModelConstants.Eventname_dialogview },
                    { EventParam_page_action, pageAction },
                    { EventParam_pagetitle, popupType },
                    { EventParam_pagelocation, popupType },
                    { EventParam_printer_name, GetTargetPrinterName() },
                };
                }
            },

            // セットアップ開始
            { ViewModelConstants.Eventname_setupbegin, () =>
                {
                    // おまかせセットアップの場合は送信しない
                    var lastActivity = ActivityHistory.ListAllAsReadOnly().ToList().LastOrDefault();
                    // The suppression check applies only when the newest activity belongs to
                    // SelectIFForUniqueProductsViewModel. After any other view model, or with an
                    // empty history, the setup begin table is always built.
                    if(lastActivity != null && lastActivity.ViewModelName == nameof(SelectIFForUniqueProductsViewModel))
                    {
                        // The newest printer stored in the shared IPrinter storage is used. The
                        // null-conditional call gives null when the storage returns no list
                        // instead of throwing.
                        var printerObj = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly()?.LastOrDefault();
                        var testobj = printerObj as IMSetupPrinter;
                        // testobj is null when the list is missing, empty, or its last printer is
                        // not an IMSetupPrinter, and the event is then sent.
                        if (testobj != null && testobj.IsDirectAvailable)
                        {
                            // A printer that reports IsDirectAvailable after the unique-products
                            // interface selection suppresses the event entirely.
                            return null;
                        }
                    }

                    // The interface text comes from "SelectedIFStr". "ShowViewContentsId" is read
                    // twice, once for title and once for location, so both values come from the
                    // collector at nearly the same moment.
                    return new Dictionary<string, object>
                {
                    { EventParam_name, ViewModelConstants.Eventname_setupbegin },
                    { EventParam_interface, UsageInfoCollector.ExtractUsageInfoValueStr("SelectedIFStr") },
                    { EventParam_printer_name, GetTargetPrinterName() },
                    { EventParam_pagetitle, UsageInfoCollector.ExtractUsageInfoValueStr("ShowViewContentsId") },
                    { EventParam_pagelocation, UsageInfoCollector.ExtractUsageInfoValueStr("ShowViewContentsId") },
                };
                }
            },

            // セットアップ成功
            { ViewModelConstants.Eventname_setupsuccess, () =>
                {
                    // The success table is built unconditionally. Its time is the whole setup
                    // duration from GetTotalTimeSeconds, which is "0" when no finish view model
                    // appears in the history.
                    return new Dictionary<string, object>
                {
                    { EventParam_name, ViewModelConstants.Eventname_setupsuccess },
                    { EventParam_interface, UsageInfoCollector.ExtractUsageInfoValueStr("SelectedIFStr") },
                    { EventParam_printer_name, GetTargetPrinterName() },
                    { EventParam_time, GetTotalTimeSeconds() },
                };
                }
            },
            
            // セットアップ終了
            { ViewModelConstants.Eventname_setupend, () =>
                {
                    // 送信時に使用する情報はビュー名（送信時にビューが存在しない為、ユーザー操作によるフェイルを検出する）
                    string pageTitle = UsageInfoCollector.ExtractUsageInfoValueStr("ShowViewContentsId");
                    
                    // Without a recorded view contents id there is nothing to report, so the end
                    // event is dropped.
                    if (string.IsNullOrEmpty(pageTitle))
                    {
                        return null;
                    }

                    // The base table is built first. result and time are appended afterwards
                    // because result depends on the page title and time on a separate history
                    // read.
                    var dictionary = new Dictionary<string, object>
                {
                    { EventParam_name, ViewModelConstants.Eventname_setupend },
                    { EventParam_pagetitle, pageTitle },
                    { EventParam_pagelocation, pageTitle },
                    { EventParam_printer_name, GetTargetPrinterName() },
                    { EventParam_interface, UsageInfoCollector.ExtractUsageInfoValueStr("SelectedIFStr") }
                };

                    // The outcome is decided only from the view contents id prefix. An id
                    // beginning with "3-8-" yields "success", and any other non-empty id yields
                    // "failed".
                    dictionary.Add(EventParam_result, pageTitle.StartsWith("3-8-") ? "success" : "failed");
                    // This read may find an empty history. GetDisplayTimeSeconds then returns "0"
                    // rather than failing, so the end event still carries a time.
                    var lastActivity = ActivityHistory.ListAllAsReadOnly().ToList().LastOrDefault();
                    dictionary.Add(EventParam_time, GetDisplayTimeSeconds(lastActivity));
                    return dictionary;
                }
            },

            // 無線設定：CLS通信開始
            { ViewModelConstants.Eventname_cls_start, () =>
                {
                    // Only the event name and the target printer name are sent when CLS
                    // communication starts.
                    return CreateParamTableOnlyPrinterName(ViewModelConstants.Eventname_cls_start);
                }
            },

            // 無線設定：CLS通信成功
            { ViewModelConstants.Eventname_cls_success, () =>
                {
                    // The shared cableless table supplies the signal levels, SSID frequency and
                    // count, NIC states and IP setting. The encrypt scheme and printer type are
                    // appended for the success case.
                    Dictionary<string, object> dictionary = CreateParamTableCableless(ViewModelConstants.Eventname_cls_success);
                    // 送信時に使用する情報はCLS通信成功で選択したAP情報
                    ApPassAuthentication? connectedSsidEncrypt =
                        (ApPassAuthentication?)UsageInfoCollector.ExtractUsageInfoValue(
                            "ConnectedSsidEncrypt");

                    // The value under "ConnectedSsidEncrypt" is cast from object to
                    // ApPassAuthentication?. A missing value becomes null and maps to an empty
                    // scheme, while a boxed value of another type would make the cast throw.
                    dictionary.Add(EventParam_encrypt_scheme, GetConectSSIDEncryptScheme(connectedSsidEncrypt));
                    // The printer type is sent as text. It is appended after the encrypt scheme,
                    // so the keys must stay distinct from those of the cableless table.
                    dictionary.Add(EventParam_type, UsageInfoCollector.ExtractUsageInfoValueStr("PrinterType"));
                    return dictionary;
                }
            },

            // 無線設定：CLS通信失敗
            { ViewModelConstants.Eventname_cls_failed, () =>
                {
                    // The failure event adds a detail string on top of the cableless table. The
                    // detail is worked out from the recorded failure result and, failing that,
                    // from the activity history.
                    Dictionary<string, object> dictionary = CreateParamTableCableless(ViewModelConstants.Eventname_cls_failed);
                    // The detail is an empty string when neither the recorded result nor the
                    // history matches a known failure case.
                    dictionary.Add(EventParam_detail, GetCablelessFailedDetail());
                    // 送信時に使用する情報はCLS通信失敗で選択したAP情報
                    ApPassAuthentication? connectedSsidEncrypt =
                        (ApPassAuthentication?)UsageInfoCollector.ExtractUsageInfoValue(
                            "ConnectedSsidEncrypt");
                    // The encrypt scheme is read and mapped the same way as for the success event,
                    // from the AP the connection was attempted with.
                    dictionary.Add(EventParam_encrypt_scheme, GetConectSSIDEncryptScheme(connectedSsidEncrypt));
                    // As for success, the printer type is taken from "PrinterType" as text.
                    dictionary.Add(EventParam_type, UsageInfoCollector.ExtractUsageInfoValueStr("PrinterType"));
                    return dictionary;
                }
            },

            // 無線設定：ssid候補の選択をせずに通信開始
            { ViewModelConstants.Eventname_cls_ssidselectskip, () =>
                {
                    // Skipping the SSID candidate selection sends only the event name and the
                    // printer name.
                    return CreateParamTableOnlyPrinterName(ViewModelConstants.Eventname_cls_ssidselectskip);
                }
            },

            // 無線設定：ssid候補を選択
            { ViewModelConstants.Eventname_cls_ssidselect, () =>
                {
                    // The SSID selection event uses the cableless table but not the printer type.
                    Dictionary<string, object> dictionary = CreateParamTableCableless(ViewModelConstants.Eventname_cls_ssidselect);
                    // 送信時に使用する情報は接続を試みるAP情報
                    ApPassAuth? selectSsidEncrypt =
                        (ApPassAuth?)UsageInfoCollector.ExtractUsageInfoValue(
                            "SelectSsidEncrypt");


                    // The selected scheme is stored as ApPassAuth, a different enum than the
                    // connected scheme. Its strings ("OPEN", "WPA2_WPA3", ...) therefore differ
                    // from the connected ones ("NONE", "WPA3", ...).
                    dictionary.Add(EventParam_encrypt_scheme, GetSelectSSIDEncryptScheme(selectSsidEncrypt));
                    return dictionary;
                }
            },

            // EIS-R
            { ViewModelConstants.Eventname_eir_install, () =>
                {
                    // The installer event is built step by step. Each stage whose result is
                    // missing returns only the name and the printer, and the first failing stage
                    // adds result "failed" with a detail naming that stage.
                    Dictionary<string, object> dictionary = new Dictionary<string, object>();
                    dictionary.Add(EventParam_name, ViewModelConstants.Eventname_eir_install);
                    dictionary.Add(EventParam_printer_name, GetTargetPrinterName());

                    // A missing download result returns the table with only the name and the
                    // printer. A boxed false means the download failed. Any other value, including
                    // true, lets the install stage be checked.
                    object downloadResultObj = UsageInfoCollector.ExtractUsageInfoValue("EISRDownloadResult");
                    // ダウンロード失敗
                    if (downloadResultObj == null)
                    {
                        return dictionary;
                    }
                    else if (downloadResultObj is bool && !(bool)downloadResultObj)
                    {
                        // A failed download is reported here, and the install and execute results
                        // are not looked at.
                        dictionary.Add(EventParam_result, "failed");
                        dictionary.Add(EventParam_detail, "download_failed");
                        return dictionary;
                    }

                    // The install result is read only once the download is known not to have
                    // failed.
                    object installResultObj =
                        UsageInfoCollector.ExtractUsageInfoValue("EISRInstallResult");
                    // インストール失敗
                    if (installResultObj == null)
                    {
                        // No recorded install result returns the bare table without any result
                        // key.
                        return dictionary;
                    }
                    else if (installResultObj is ViewProcessResult)
                    {
                        // Only ViewProcessResult.Fail stops the chain here. Any other
                        // ViewProcessResult value counts as a successful install and leads on to
                        // the execute stage.
                        var installResult = (ViewProcessResult)installResultObj;
                        if (installResult == ViewProcessResult.Fail)
                        {
                            dictionary.Add(EventParam_result, "failed");
                            dictionary.Add(EventParam_detail, "install_failed");
                            return dictionary;
                        }
                    }
                    else
                    {
                        // A stored install result of some other type also returns the bare table.
                        return dictionary;
                    }

                    // Eis-R実行
                    bool? isNeedEISRExecute =
                        (bool?)UsageInfoCollector.ExtractUsageInfoValue(
                            "IsNeedEISRExecuteResult");
                    // The execute result is read up front but only consulted when execution was
                    // needed. The cast of "IsNeedEISRExecuteResult" to bool? requires a bool or
                    // nothing to be stored there.
                    object executeResultObj =
                        UsageInfoCollector.ExtractUsageInfoValue("EISRExecuteResult");

                    // インストールに成功し、Eis-R実行
                    if (!isNeedEISRExecute.HasValue)
                    {
                        // With no record of whether execution was needed, the table is returned
                        // without a result.
                        return dictionary;
                    }
                    else if (isNeedEISRExecute.HasValue && isNeedEISRExecute.Value)
                    {
                        // Eis-R実行失敗
                        if (executeResultObj == null)
                        {
                            // Execution was needed but no result was recorded, so the bare table
                            // is returned.
                            return dictionary;
                        }
                        else if (executeResultObj is ViewProcessResult)
                        {
                            // Only Fail marks the execution as failed. Any other ViewProcessResult
                            // drops out of the if-chain and reaches the success entry at the end.
                            var installResult = (ViewProcessResult)executeResultObj;
                            if (installResult == ViewProcessResult.Fail)
                            {
                                dictionary.Add(EventParam_result, "failed");
                                dictionary.Add(EventParam_detail, "execute_failed");
                                return dictionary;
                            }
                        }
                        else
                        {
                            // An execute result of an unexpected type returns the bare table.
                            return dictionary;
                        }
                    }
                    else
                    {
                        // 対象外
                        dictionary.Add(EventParam_result, "not_support");
                        // A recorded false for the need to execute reports "not_support" without
                        // looking at the execute result.
                        return dictionary;
                    }

                    // Eis-R実行成功
                    dictionary.Add(EventParam_result, "success");
                    // This point is reached only when the download did not fail, the install gave
                    // a non-Fail result, execution was needed, and it gave a non-Fail result. For
                    // example, true, Success, true and Success all lead here.
                    return dictionary;
                }
            },

            // ログエラー1
            { ViewModelConstants.Eventname_error_log1, () =>
                 {
                        // The first error log event reports, as its detail, the interface text
                        // recorded under "SearchTimeoutIFStr" together with the printer name.
                        return new Dictionary<string, object>
                    {
                        { EventParam_name, ViewModelConstants.Eventname_error_log1 },
                        { EventParam_detail, UsageInfoCollector.ExtractUsageInfoValueStr("SearchTimeoutIFStr") },
                        { EventParam_printer_name, GetTargetPrinterName() }
                    };
                 }
             },

            // スマートGS - GS確認
            { ViewModelConstants.Eventname_sgs_check, () =>
                 {
                        // The smart GS check, execute, start, complete and app-close events all
                        // share this helper. Each sends its own name, the printer name and the
                        // current view contents id as title and location.
                        return CreateParamTablePrinterNameAndViewContentsId(ViewModelConstants.Eventname_sgs_check);
                 }
             },

            // スマートGS - GS実行
            { ViewModelConstants.Eventname_sgs_execute, () =>
                 {
                        return CreateParamTablePrinterNameAndViewContentsId(ViewModelConstants.Eventname_sgs_execute);
                 }
             },

            // スマートGS - GS開始
            { ViewModelConstants.Eventname_sgs_start, () =>
                 {
                        return CreateParamTablePrinterNameAndViewContentsId(ViewModelConstants.Eventname_sgs_start);
                 }
             },


            // スマートGS - GS完了
            { ViewModelConstants.Eventname_sgs_complete, () =>
                 {
                        return CreateParamTablePrinterNameAndViewContentsId(ViewModelConstants.Eventname_sgs_complete);
                 }
             },

            // スマートGS - アプリ終了
            { ViewModelConstants.Eventname_sgs_appclose, () =>
                 {
                        return CreateParamTablePrinterNameAndViewContentsId(ViewModelConstants.Eventname_sgs_appclose);
                 }
             },

            // スマートGS - エラー（内容あり）
            { ViewModelConstants.Eventname_sgs_error_with_contents, () =>
                 {
                     // The detail comes from "ErrorStatusWithContents". Title and location are
                     // added even when the view contents id is empty or missing, unlike the setup
                     // end event, which drops itself in that case.
                     var dictionary = new Dictionary<string, object>
                    {
                        { EventParam_name, ViewModelConstants.Eventname_sgs_error_with_contents },
                        { EventParam_detail, UsageInfoCollector.ExtractUsageInfoValueStr("ErrorStatusWithContents") },
                        { EventParam_printer_name, GetTargetPrinterName() }
                    };
                     // The id is read once and the same value is written to both keys.
                     string pageTitle = UsageInfoCollector.ExtractUsageInfoValueStr("ShowViewContentsId");
                     dictionary.Add(EventParam_pagetitle, pageTitle);
                     dictionary.Add(EventParam_pagelocation, pageTitle);
                     return dictionary;
                 }
             },

            // スマートGS - エラー（内容なし）
            { ViewModelConstants.Eventname_sgs_error_without_contents, () =>
                 {
                        // This case mirrors the error-with-contents event but takes its detail
                        // from "ErrorStatusWithoutContents".
                        var dictionary = new Dictionary<string, object>
                    {
                        { EventParam_name, ViewModelConstants.Eventname_sgs_error_without_contents },
                        { EventParam_detail, UsageInfoCollector.ExtractUsageInfoValueStr("ErrorStatusWithoutContents") },
                        { EventParam_printer_name, GetTargetPrinterName() }
                    };
                     // As above, title and location share one read of the view contents id and are
                     // never checked for emptiness.
                     string pageTitle = UsageInfoCollector.ExtractUsageInfoValueStr("ShowViewContentsId");
                     dictionary.Add(EventParam_pagetitle, pageTitle);
                     dictionary.Add(EventParam_pagelocation, pageTitle);
                     return dictionary;
                 }
             },

            // スマートGS - マニュアル表示
            { ViewModelConstants.Eventname_sgs_web_manual_show, () =>
                 {
                        // The manual, connection-error, web-install and error-download display
                        // events reuse the same printer-and-view-contents helper as the other
                        // smart GS events.
                        return CreateParamTablePrinterNameAndViewContentsId(ViewModelConstants.Eventname_sgs_web_manual_show);
                 }
             },

            // スマートGS - 接続出来ない場合の画面表示
            { ViewModelConstants.Eventname_sgs_connection_error_show, () =>
                 {
                        return CreateParamTablePrinterNameAndViewContentsId(ViewModelConstants.Eventname_sgs_connection_error_show);
                 }
             },

            // スマートGS - Webからインストール表示
            { ViewModelConstants.Eventname_sgs_web_gs_show, () =>
                 {
                        return CreateParamTablePrinterNameAndViewContentsId(ViewModelConstants.Eventname_sgs_web_gs_show);
                 }
             },

            // スマートGS - エラー内容のDL
            { ViewModelConstants.Eventname_sgs_error_contents_download, () =>
                 {
                        return CreateParamTablePrinterNameAndViewContentsId(ViewModelConstants.Eventname_sgs_error_contents_download);
                 }
             },

            // スマートGS- GSの成否判定
            { ViewModelConstants.Eventname_sgs_status, () =>
                 {
                     // The detail carries the recorded smart GS status text, and the printer name
                     // and view contents id are added as for the other smart GS events.
                     var dictionary = new Dictionary<string, object>
                    {
                        { EventParam_name, ViewModelConstants.Eventname_sgs_status },
                        { EventParam_detail, UsageInfoCollector.ExtractUsageInfoValueStr("SmartGSStatus") },
                        { EventParam_printer_name, GetTargetPrinterName() }
                    };
                     string pageTitle = UsageInfoCollector.ExtractUsageInfoValueStr("ShowViewContentsId");
                     dictionary.Add(EventParam_pagetitle, pageTitle);
                     dictionary.Add(EventParam_pagelocation, pageTitle);
                     return dictionary;
                 }
             },

            // 無線：SSID再選択タイミングでのCLS通信開始
            { ViewModelConstants.Eventname_cls_change_ssid_start, () =>
             {
                 // A CLS restart after choosing another SSID sends only the name and the printer
                 // name.
                 return CreateParamTableOnlyPrinterName(
                     ViewModelConstants.Eventname_cls_change_ssid_start);
             }
            },

            // 無線設定：自動パスワードでの接続確認
            { ViewModelConstants.Eventname_cls_auto_pw_connect_check, () =>
             {
                 // The automatic password check always produces a table.
                 var dictionary = new Dictionary<string, object>();
                 dictionary.Add(EventParam_name, ViewModelConstants.Eventname_cls_auto_pw_connect_check);

                 bool? isConnectAutoPW =
                     (bool?)UsageInfoCollector.ExtractUsageInfoValue("IsConnectAutoPW");

                 // Only a recorded true gives "success". Both false and a missing value give
                 // "failed", so the two cases cannot be told apart in the sent data.
                 if (isConnectAutoPW.HasValue && isConnectAutoPW.Value)
                 {
                     dictionary.Add(EventParam_detail, "success");
                 }
                 else
                 {
                     dictionary.Add(EventParam_detail, "failed");
                 }

                 // The printer name is added last and is present for both outcomes.
                 dictionary.Add(EventParam_printer_name, GetTargetPrinterName());
                 return dictionary;
             }
            },

            // EP-M 端末探索
            { ViewModelConstants.Eventname_ep_printer_detect, () =>
             {
                 // Printer detection uses the screen id rather than the view contents id. When it
                 // is empty the event is dropped.
                 var pageTitle = UsageInfoCollector.ExtractUsageInfoValueStr("ShowScreenId");

                 if (string.IsNullOrEmpty(pageTitle))
                 {
                     return null;
                 }

                // This table has no printer name, only the event name with title and location.
                return new Dictionary<string, object>
                {
                    { EventParam_name, ViewModelConstants.Eventname_ep_printer_detect },
                    { EventParam_pagetitle, pageTitle },
                    { EventParam_pagelocation, pageTitle },
                };
            }
            },

            // 位置情報サービスの許可エラー
            { ViewModelConstants.Eventname_location_access_denied, () =>
            {
                 // The location access error uses the view contents id, and an empty id drops the
                 // event.
                 string pageTitle = UsageInfoCollector.ExtractUsageInfoValueStr("ShowViewContentsId");

                 if (string.IsNullOrEmpty(pageTitle))
                 {
                     return null;
                 }
                // As with printer detection, no printer name is attached.
                return new Dictionary<string, object>
                {
                    { EventParam_name, ViewModelConstants.Eventname_location_access_denied },
                    { EventParam_pagetitle, pageTitle },
                    { EventParam_pagelocation, pageTitle },
                };
            }
            },

            // 無線NICの状態変更（回線切断）の結果
            { ViewModelConstants.Eventname_wireless_nic_state, () =>
             {
                 // The flag tells whether the wireless NIC state was changed. When it was never
                 // recorded the event is dropped instead of being reported as unchanged.
                 bool? isChangeWirelessNicState =
                     (bool?)UsageInfoCollector.ExtractUsageInfoValue(
                         "IsChangeWirelessNicState");

                 if (!isChangeWirelessNicState.HasValue)
                 {
                     return null;
                 }

                 // The NIC state table carries only the name and the result, with no printer name.
                 var dictionary = new Dictionary<string, object>();
                 dictionary.Add(EventParam_name, ViewModelConstants.Eventname_wireless_nic_state);

                 if (isChangeWirelessNicState.HasValue && isChangeWirelessNicState.Value)
                 {
                     // A recorded true reports "change", and a recorded false reports "no_change".
                     dictionary.Add(EventParam_result, "change");
                 }
                 else
                 {
                     dictionary.Add(EventParam_result, "no_change");
                 }

                 return dictionary;
             }
            },

            // 無線設定ssid選択入力確認
            { ViewModelConstants.Eventname_cls_select_ssid_check, () =>
            {
                // The name, printer name and selected encrypt scheme are added before any check,
                // so they are sent even when the result key is left out below.
                var dictionary = new Dictionary<string, object>();
                dictionary.Add(EventParam_name, ViewModelConstants.Eventname_cls_select_ssid_check);
                dictionary.Add(EventParam_printer_name, GetTargetPrinterName());
                dictionary.Add(EventParam_encrypt_scheme, GetSelectSSIDEncryptScheme(
                        (ApPassAuth?)UsageInfoCollector.ExtractUsageInfoValue(
                            "SelectSsidEncrypt")));

                // 送信時に使用する情報
                InputPaswordCheckResult? ssidCheckResult =
                    (InputPaswordCheckResult?)UsageInfoCollector.ExtractUsageInfoValue(
                        "SsidCheck");

                // The result starts as an empty string. It remains empty when the next button was
                // pushed but the check result is missing or is a value not listed below.
                string result = string.Empty;

                bool? isPushNextInputPassword =
                    (bool?)UsageInfoCollector.ExtractUsageInfoValue(
                        "IsPushNextInputPassword");

                // When it is unknown whether the next button was pushed, the table is returned
                // without any result key.
                if (!isPushNextInputPassword.HasValue)
                {
                    return dictionary;
                }
                else if (isPushNextInputPassword.HasValue && isPushNextInputPassword.Value)
                {
                    // セットしたパスワードが空のまま次へ押下し失敗した場合はこのフラグは送信しない
                    if (!ssidCheckResult.HasValue)
                    {

                    }
                    else if (ssidCheckResult.HasValue && ssidCheckResult.Value == InputPaswordCheckResult.Success_Skip)
                    {
                        // Each recorded check outcome is turned into a fixed text. For example,
                        // Invalid_Password gives "PasswordError" and Success_Connect gives
                        // "SuccessConnect".
                        result = "WPA3Skip";
                    }
                    else if (ssidCheckResult.HasValue && ssidCheckResult.Value == InputPaswordCheckResult.NotDetectSSID)
                    {
                        result = "NotDetectSSID";
                    }
                    else if (ssidCheckResult.HasValue && ssidCheckResult.Value == InputPaswordCheckResult.Invalid_Password)
                    {
                        result = "PasswordError";
                    }
                    else if (ssidCheckResult.HasValue &&
                             ssidCheckResult.Value == InputPaswordCheckResult.Invalid_IncorrenctLength)
                    {
                        result = "PasswordFormatError";
                    }
                    else if (ssidCheckResult.HasValue && ssidCheckResult.Value == InputPaswordCheckResult.Invalid_Empty)
                    {
                        // "PasswordNotInput" is reached two ways: an Invalid_Empty check after
                        // pushing next, or a recorded false for the next button.
                        result = "PasswordNotInput";
                    }
                    else if (ssidCheckResult.HasValue && ssidCheckResult.Value == InputPaswordCheckResult.Success_Connect)
                    {
                        result = "SuccessConnect";
                    }
                }
                else
                {
                    // A recorded false for the next button reports "PasswordNotInput" whatever the
                    // check result was.
                    result = "PasswordNotInput";
                }

                // The result key is always added once the next-button flag is known, even when its
                // text is empty.
                dictionary.Add(EventParam_result, result);
                return dictionary;
            }
            },

            // ドライバーインストール NW
            { ViewModelConstants.Eventname_driver_install_nw, () =>
             {
                 // A network driver install with no recorded result is not reported at all.
                 DriverInstallResult? installResult =
                     (DriverInstallResult?) UsageInfoCollector.ExtractUsageInfoValue(
                         "InstallDriverResultNW");

                 if (!installResult.HasValue)
                 {
                     return null;
                 }

                 var dictionary = new Dictionary<string, object>();
                 dictionary.Add(EventParam_name, ViewModelConstants.Eventname_driver_install_nw);
                 dictionary.Add(EventParam_printer_name, GetTargetPrinterName());
                 // The detection flag is consulted only for the queue-creation failure and success
                 // outcomes. A missing flag counts as not detected.
                 bool? isDetectForDriverInstall =
                     (bool?) UsageInfoCollector.ExtractUsageInfoValue(
                         "IsDetectForDriverInstall");
                 // The result stays empty for any DriverInstallResult value other than the three
                 // handled below. The result key is still added with that empty text.
                 string result = string.Empty;

                 if (installResult.HasValue)
                 {
                     switch (installResult.Value)
                     {
                         case DriverInstallResult.FailQueueCreate:
                             // The printer check count is attached as text only for the
                             // queue-creation failure and success outcomes. For example, a failed
                             // queue creation with detection true and count 2 sends result
                             // "failed_queue_create_detect_printer" and execute_count "2".
                             dictionary.Add(EventParam_execute_count,
                                 UsageInfoCollector.ExtractUsageInfoValueStr("CheckPrinterCount"));
                             if (isDetectForDriverInstall.HasValue && isDetectForDriverInstall.Value)
                             {
                                 result = "failed_queue_create_detect_printer";
                             }
                             else
                             {
                                 result = "failed_queue_create_not_detect_printer";
                             }
                             break;
                         case DriverInstallResult.FailDriverInstall:
                             // A driver install failure sends no execute_count and no detection
                             // detail.
                             result = "failed_driver_install";
                             break;
                         case DriverInstallResult.Success:
                             // Success reuses the count and detection logic of the queue-creation
                             // failure but with success-prefixed result texts.
                             dictionary.Add(EventParam_execute_count,
                                 UsageInfoCollector.ExtractUsageInfoValueStr("CheckPrinterCount"));
                             if (isDetectForDriverInstall.HasValue && isDetectForDriverInstall.Value)
                             {
                                 result = "success_detect_printer";
                             }
                             else
                             {
                                 result = "success_not_detect_printer";
                             }
                             break;
                     }
                 }

                 dictionary.Add(EventParam_result, result);
                 return dictionary;
             }
            },

            // ドライバーインストール USB
            { ViewModelConstants.Eventname_driver_install_usb, () =>
                 {
                     DriverInstallResult? installResult =
                         (DriverInstallResult?) UsageInfoCollector.ExtractUsageInfoValue(
                             "InstallDriverResultUSB");

                     // As for the network case, the USB event is dropped when its install result
                     // was never recorded.
                     if (!installResult.HasValue)
                     {
                         return null;
                     }

                     var dictionary = new Dictionary<string, object>();
                     dictionary.Add(EventParam_name, ViewModelConstants.Eventname_driver_install_usb);
                     dictionary.Add(EventParam_printer_name, GetTargetPrinterName());
                     string result = string.Empty;
                     // The friendly name is cast to string, so the stored value must be a string
                     // or nothing; a value of any other type would throw here.
                     string createdFriendlyNameValue =
                         (string) UsageInfoCollector.ExtractUsageInfoValue("CreatedFriendlyName");
                     // The detail defaults to an empty string and stays empty for a driver install
                     // failure or a missing friendly name.
                     string empytNotEmpty = string.Empty;
                     if (installResult.HasValue)
                     {
                         switch (installResult.Value)
                         {
                             case DriverInstallResult.FailQueueCreate:
                                 result = "failed_queue_create";
                                 // A missing name gives an empty detail, an empty string gives
                                 // "empty", and any other text gives "not_empty". In this branch
                                 // IsNullOrEmpty is true only for "", because null was handled
                                 // above.
                                 if (createdFriendlyNameValue == null)
                                 {
                                     empytNotEmpty = string.Empty;
                                 }
                                 else
                                 {
                                     empytNotEmpty = string.IsNullOrEmpty(createdFriendlyNameValue)
                                         ? "empty"
                                         : "not_empty";
                                 }

                                 break;
                             case DriverInstallResult.FailDriverInstall:
                                 result = "failed_driver_install";
                                 break;
                             case DriverInstallResult.Success:
                                 result = "success";
                                 // Success applies the same three-way friendly name classification
                                 // as the queue-creation failure.
                                 if (createdFriendlyNameValue == null)
                                 {
                                     empytNotEmpty = string.Empty;
                                 }
                                 else
                                 {
                                     empytNotEmpty = string.IsNullOrEmpty(createdFriendlyNameValue)
                                         ? "empty"
                                         : "not_empty";
                                 }

                                 break;
                         }
                     }

                     // Both result and detail are always added, possibly as empty strings.
                     dictionary.Add(EventParam_result, result);
                     dictionary.Add(EventParam_detail, empytNotEmpty);
                     return dictionary;
                 }
            },

            // ドライバーインストール NWのエラー
            { ViewModelConstants.Eventname_driver_install_error, () =>
                 {

                     // The installer error event sends the recorded API name as detail and its
                     // error code as result, both as text and without any check for missing
                     // values.
                     return new Dictionary<string, object>
                     {
                         { EventParam_name, ViewModelConstants.Eventname_driver_install_error },
                         { EventParam_printer_name, GetTargetPrinterName() },
                         { EventParam_detail, UsageInfoCollector.ExtractUsageInfoValueStr("DriverInstallerErrorApiName")},
                         { EventParam_result, UsageInfoCollector.ExtractUsageInfoValueStr("DriverInstallerApiErrorCode")}
                     };
                 }
            },

            // サブスクリプションの状態測定
            { ViewModelConstants.Eventname_sub_activation_status, () =>
                 {
                     // The subscription state must be stored as a SubScriptionState or nothing.
                     // When nothing is stored the event is dropped.
                     SubScriptionState? subScriptionState =
                         (SubScriptionState?) UsageInfoCollector.ExtractUsageInfoValue(
                             "SubScriptionStatus");

                     if (!subScriptionState.HasValue)
                     {
                         return null;
                     }

                     var dictionary = new Dictionary<string, object>
                    {
                        { EventParam_name, ViewModelConstants.Eventname_sub_activation_status },
                        { EventParam_printer_name, GetTargetPrinterName() }
                    };
                     // The result stays empty for any state not listed in the switch below.
                     string result = string.Empty;

                     if(subScriptionState.HasValue)
                     {
                         switch (subScriptionState.Value)
                         {
                             case SubScriptionState.Subscription_Avarable_Active:
                                 // The four known states map to fixed texts. For example,
                                 // Subscription_Unavarable gives "UnknownSubscription" and
                                 // Subscription_Avarable_Unknown gives "UnknownActivation".
                                 result = "Active";
                                 break;
                             case SubScriptionState.Subscription_Avarable_Inactive:
                                 result = "Inactive";
                                 break;
                             case SubScriptionState.Subscription_Avarable_Unknown:
                                 result = "UnknownActivation";
                                 break;
                             case SubScriptionState.Subscription_Unavarable:
                                 result = "UnknownSubscription";
                                 break;

                         }
                     }

                   
                     dictionary.Add(EventParam_result, result);
                     return dictionary;
                 }
            },

            // ドライバーのダウンロード失敗
            { ViewModelConstants.Eventname_download_failed, () =>
                 {
                     // The download failure event is always built and uses the screen id, not the
                     // view contents id, as title and location.
                     var dictionary = new Dictionary<string, object>
                    {
                        { EventParam_name, ViewModelConstants.Eventname_download_failed },
                        { EventParam_printer_name, GetTargetPrinterName() }
                    };

                     string pageTitle = UsageInfoCollector.ExtractUsageInfoValueStr("ShowScreenId");
                     dictionary.Add(EventParam_pagetitle, pageTitle);
                     dictionary.Add(EventParam_pagelocation, pageTitle);
                     return dictionary;
                 }
            },

            // 設定しているAPのSSID/暗号化方式/認証方式とプリンターの検出状態
            { ViewModelConstants.Eventname_cls_ap_search_by_printer, () =>
                 {
                     var dictionary = new Dictionary<string, object>();
                     dictionary.Add(EventParam_name, ViewModelConstants.Eventname_cls_ap_search_by_printer);

                     // The recorded match result is read with as, so a missing value or a value of
                     // another type both become null instead of throwing.
                     MatchApWithPcConnectedResult? result =
                         (UsageInfoCollector.ExtractUsageInfoValue(
                             "DetectedTargetApByPrinter") as
                          MatchApWithPcConnectedResult?);

                     // An empty result text here means no mapped match was recorded, and the event
                     // is then dropped below.
                     string eventVal = string.Empty;
                     if (result.HasValue)
                     {
                         switch (result.Value)
                         {
                             case MatchApWithPcConnectedResult.Matched_FullCondition:
                                 // The match level is reported from strongest to weakest. SSID
                                 // with MAC address, SSID with encryption type, SSID only, and no
                                 // match each get their own text.
                                 eventVal = "detect_same_ssid_and_macaddress";
                                 break;
                             case MatchApWithPcConnectedResult.Matched_BySSIDEncryptType:
                                 eventVal = "detect_same_ssid_and_encrypt";
                                 break;
                             case MatchApWithPcConnectedResult.Matched_BySSID:
                                 eventVal = "detect_same_ssid_only";
                                 break;
                             case MatchApWithPcConnectedResult.Unmatched:
                                 eventVal = "not_detect_ssid_same";
                                 break;
                         }
                     }

                     if (string.IsNullOrEmpty(eventVal))
                     {
                         return null;
                     }

                     // The printer name is added only after a match result is known.
                     dictionary.Add(EventParam_result, eventVal);
                     dictionary.Add(EventParam_printer_name, GetTargetPrinterName());
                     return dictionary;
                 }
            },

            // 無線通信で自動パスワードを勝ち取ったかどうか
            { ViewModelConstants.Eventname_cls_get_password_from_profile, () =>
                 {
                     // The name, view contents id and printer name are added before the flag is
                     // checked. The whole table is still discarded when the flag is missing.
                     var dictionary = new Dictionary<string, object>();
                     dictionary.Add(EventParam_name, ViewModelConstants.Eventname_cls_get_password_from_profile);
                     string pageTitle = UsageInfoCollector.ExtractUsageInfoValueStr("ShowViewContentsId");
                     dictionary.Add(EventParam_pagetitle, pageTitle);
                     dictionary.Add(EventParam_pagelocation, pageTitle);
                     dictionary.Add(EventParam_printer_name, GetTargetPrinterName());

                     // The success flag is cast to bool?, so it must be stored as a bool or not at
                     // all.
                     var result =
                         (bool?) UsageInfoCollector.ExtractUsageInfoValue("IsGetSuccessfulPW");

                     if (!result.HasValue)
                     {
                         return null;
                     }


                     if (result.HasValue && result.Value)
                     {
                         // A recorded true reports "success" and a recorded false reports
                         // "failed".
                         dictionary.Add(EventParam_result, "success");
                     }
                     else
                     {
                         dictionary.Add(EventParam_result, "failed");
                     }
                     return dictionary;
                 }
            },

            // プリンターの探索結果
            { ViewModelConstants.Eventname_printer_search_result, () =>
             {
                 // The name and printer name are added first. The table is discarded below when
                 // the newest stored printer is missing or is not an IMSetupPrinter.
                 var dictionary = new Dictionary<string, object>();
                 dictionary.Add(EventParam_name, ViewModelConstants.Eventname_printer_search_result);
                 dictionary.Add(EventParam_printer_name, GetTargetPrinterName());
                 var result = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly()?.LastOrDefault() as IMSetupPrinter;
                 if (result == null)
                 {
                     return null;
                 }

                 // Each connection the printer reports adds one fixed token. The tokens are
                 // checked in a fixed order: cls, wifi, direct, wired, usb.
                 var eventVals = new List<string>();

                 if (result.IsDetectedAsClsPrinter)
                 {
                     eventVals.Add("cls");
                 }

                 if (result.IsWifiInfraConnected)
                 {
                     eventVals.Add("wifi");
                 }

                 if (result.IsDirectConnected)
                 {
                     eventVals.Add("direct");
                 }

                 if (result.IsWiredLanConnected)
                 {
                     eventVals.Add("wired");
                 }

                 if (result.IsUsbConnected)
                 {
                     eventVals.Add("usb");
                 }

                 // The tokens are joined with commas. For example, a printer found as a CLS
                 // printer and connected by USB gives "cls,usb", and a printer with none of the
                 // flags gives an empty string.
                 dictionary.Add(EventParam_interface, string.Join(",", eventVals));
                 return dictionary;

             }
            },
        };
        #endregion

        #region メソッド

        /// <summary>
        /// イベント名と『プリンター名』のみのパラメータDictionaryを作成します。
        /// </summary>
        /// <param name="eventName">GAのイベント名</param>
        /// <returns>パラメータのDictionary</returns>
        private static Dictionary<string, object> CreateParamTableOnlyPrinterName(string eventName)
        {
            // The name and the target printer name are the only two entries.
            return new Dictionary<string, object>
            {
                { EventParam_name, eventName },
                { EventParam_printer_name, GetTargetPrinterName() },
            };
        }

        /// <summary>
        /// 無線設定のイベント用のパラメータDictionaryを作成します。
        /// イベント名に『プリンター名』『CLS信号強度』『SSIDの周波数』『重複するSSIDの数』『有線・無線の回線状態』『選んだSSIDの電波強度』『PCから見たSSIDの電波強度』
        /// 『WifiのIP設定』が追加
        /// </summary>
        /// <param name="eventName">GAのイベント名</param>
        /// <returns>パラメータのDictionary</returns>
        private static Dictionary<string, object> CreateParamTableCableless(string eventName)
        {
            // The cableless table gathers the printer's CLS signal, the SSID band, the count of
            // matching SSIDs and the printer name. It also holds the Wi-Fi and wired NIC states,
            // the signal of the connected and selected SSID seen by the printer and the PC's view
            // of the target AP, and the Wi-Fi IP mode. The same-SSID count is the only value here
            // read with a second argument of "0".
            return new Dictionary<string, object>
            {
                { EventParam_name, eventName },
                { EventParam_signal_cls, UsageInfoCollector.ExtractUsageInfoValueStr(
                    "SignalLevelOfClsPrinter") },
                { EventParam_ssid_frequency, GetSsidFrequency() },
                { EventParam_ssid_count, UsageInfoCollector.ExtractUsageInfoValueStr("SameSsidCount","0") },
                { EventParam_printer_name, GetTargetPrinterName() },
                { EventParam_wifi_nic_state, GetWifiNicState() },
                { EventParam_wired_nic_state, GetWiredLanNicState() },
                { EventParam_signal_ssid_by_printer, UsageInfoCollector.ExtractUsageInfoValueStr("ConnectedSsidSignal") },
                { EventParam_signal_select_ssid_by_printer, UsageInfoCollector.ExtractUsageInfoValueStr(
                    "SelectSsidSignal") },
                { EventParam_signal_ssid_by_pc, UsageInfoCollector.ExtractUsageInfoValueStr("SignalLevelOfTargetAP") },
                { EventParam_wifi_nic_ip, GetNicIpSetting() },
            };
        }

        /// <summary>
        /// イベント名と『プリンター名』『表示画面ID』のパラメータDictionaryを作成します。
        /// </summary>
        /// <param name="eventName">GAのイベント名</param>
        /// <returns>パラメータのDictionary</returns>
        private static Dictionary<string, object> CreateParamTablePrinterNameAndViewContentsId(string eventName)
        {
            // The view contents id is read once after the base entries and written to both title
            // and location.
            var dictionary = new Dictionary<string, object>
            {
                { EventParam_name, eventName },
                { EventParam_printer_name, GetTargetPrinterName() },
            };
            string viewContentsId = UsageInfoCollector.ExtractUsageInfoValueStr("ShowViewContentsId");
            dictionary.Add(EventParam_pagetitle, viewContentsId);
            dictionary.Add(EventParam_pagelocation, viewContentsId);
            return dictionary;
        }

        /// <summary>
        /// プリンター名 
        /// </summary>
        /// <returns>プリンター名</returns>
        private static string GetTargetPrinterName()
        {
            // The printer name sent with every event is the value recorded under "TargetDeviceID".
            return UsageInfoCollector.ExtractUsageInfoValueStr("TargetDeviceID");
        }

        /// <summary>
        /// 全体の経過時間（秒）
        /// </summary>
        /// <returns>全体の経過時間（秒）</returns>
        private static string GetTotalTimeSeconds()
        {
            // The last activity of either finish view model marks the end of the setup. The newest
            // such entry is used when several exist.
            var finishActivity =
                ActivityHistory.ListAllAsReadOnly().ToList().FindLast(va => va.ViewModelName == nameof(FinishViewModel) || va.ViewModelName == nameof(FinishRebootPCViewModel));

            // Without a finish activity the total time is reported as "0" instead of a duration.
            if (finishActivity == null)
            {
                return "0";
            }

            // 先頭のアクティビティ履歴
            int totalSeconds = (int)(finishActivity.NavigateTime - ActivityHistory.ListAllAsReadOnly().ToList().Find(va => true).NavigateTime).TotalSeconds;
            // The duration runs from the first history entry's navigation time to the finish
            // activity's navigation time, and the int cast drops the fraction. For example, a
            // finish reached 125.9 seconds after the first navigation gives "125".
            return totalSeconds.ToString();
        }

        /// <summary>
        /// 表示時間（秒）
        /// </summary>
        /// <returns>表示時間（秒）</returns>
        private static string GetDisplayTimeSeconds(ViewActivity lastActivity)
        {
            // A missing activity gives "0", which lets callers pass the result of LastOrDefault
            // directly.
            if (lastActivity == null)
            {
                return "0";
            }

            // The display time ends at the time of the last executed command. It starts either at
            // the latest command raised from the view model or at the navigation time when no such
            // command exists.
            int showViewTotalSeconds = 0;

            // 最終実行時刻
            DateTime lastExecutedTime = lastActivity.ExecutedCommandList.LastOrDefault().ExecuteTime;

            // コマンド実行履歴にCommandFromViewModelを含む場合
            if (lastActivity.ExecutedCommandList.Exists(v => v.CommandType == ViewCommandType.COMMAND_FROM_VIEW_MODEL))
            {
                // 最終のView上操作時刻から再操作までの秒数
                DateTime lastExecutedViewTime =
                    lastActivity.ExecutedCommandList.FindLast(v => v.CommandType == ViewCommandType.COMMAND_FROM_VIEW_MODEL).ExecuteTime;
                // Seconds are counted from the latest view-model command to the last command,
                // truncated. For example, a view-model command at 10.0 s and a last command at
                // 14.7 s give 4. When the last command is itself a view-model command the result
                // is 0.
                showViewTotalSeconds = (int)(lastExecutedTime - lastExecutedViewTime).TotalSeconds;
            }
            // Viewを開いてからAppModelのみ操作している場合
            else
            {
                // Viewを表示してからの秒数
                showViewTotalSeconds = (int)(lastExecutedTime - lastActivity.NavigateTime).TotalSeconds;
            }

            // The count is sent as text, as are all numeric parameters in these tables.
            return showViewTotalSeconds.ToString();
        }

        /// <summary>
        /// SSID Frequency
        /// </summary>
        /// <returns>SSID Frequency</returns>
        private static string GetSsidFrequency()
        {
            // The band is read as object and checked with is, so a missing value or one of another
            // type falls through to an empty string.
            object connectedSsidFrequency = UsageInfoCollector.ExtractUsageInfoValue("ConnectedSsidFrequency");

            if (connectedSsidFrequency is WifiFrequencyBand)
            {
                var target = (WifiFrequencyBand)connectedSsidFrequency;
                switch (target)
                {
                    // 2.4GHz
                    case WifiFrequencyBand._24GHz:
                        // The 2.4 GHz band is sent as "24" and the 5 GHz band as "5". Any other
                        // band value gives an empty string.
                        return "24";
                    // 5GHz
                    case WifiFrequencyBand._5GHz:
                        return "5";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Nic IP設定 
        /// </summary>
        /// <returns>Nic IP設定</returns>
        private static string GetNicIpSetting()
        {
            // A missing DHCP flag gives an empty string.
            var isDhcpEnableNic = UsageInfoCollector.ExtractUsageInfoValue("IsDhcpEnableNic");
            if (isDhcpEnableNic == null)
            {
                return string.Empty;
            }
            else if (isDhcpEnableNic is bool && (bool)isDhcpEnableNic)
            {
                // A boxed true reports "dhcp". False, and any non-bool value, report "other".
                return "dhcp";
            }

            return "other";
        }

        /// <summary>
        /// WifiNicステート 
        /// </summary>
        /// <returns>WifiNicステート</returns>
        private static string GetWifiNicState()
        {
            // The NIC list must be stored as a List<INic>. Any other type, or no value, gives an
            // empty state.
            var nicList = UsageInfoCollector.ExtractUsageInfoValue("LatestNicList") as List<INic>;
            if (nicList != null)
            {
                // 接続済み
                if (nicList.Exists((n) => n.NicType == NicType.Wifi && n.IsConnected))
                {
                    // The checks run in order of precedence, so one connected Wi-Fi NIC wins over
                    // others. For example, one enabled but unconnected Wi-Fi NIC and one disabled
                    // one give "NotConnected". A list with no Wi-Fi NIC gives "NoNics".
                    return "Connected";
                }
                // 有効だが回線切れ
                else if (nicList.Exists((n) => n.NicType == NicType.Wifi && n.IsEnabled))
                {
                    return "NotConnected";
                }
                // 無効化されている
                else if (nicList.Exists((n) => n.NicType == NicType.Wifi))
                {
                    return "Disabled";
                }
                // Wifi NICが存在しない
                else
                {
                    return "NoNics";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// UsageInfoに設定されている値を数値で抽出する
        /// </summary>
        /// <param name="propertyName">対象となる値のプロパティ名</param>
        /// <returns>UsageInfoに設定されている数値</returns>
        private static UInt64 ExtractUsageInfoValueAsNumber(string propertyName)
        {
            UInt64 result;
            if (UInt64.TryParse(UsageInfoCollector.ExtractUsageInfoValueStr(propertyName, "0"), out result))
            {
                return result;
            }

            return 0;
        }

        /// <summary>
        /// 無線設定失敗原因
        /// </summary>
        /// <returns>無線設定失敗原因</returns>
        private static string GetCablelessFailedDetail()
        {
            // The recorded failure result may be one of several enum types. Each as check tests
            // one type, and the first matching type decides which switch runs. An unlisted value
            // of a matching type does not return but falls through to the history checks at the
            // end.
            object target = UsageInfoCollector.ExtractUsageInfoValue("ClsFailResult");
            if ((target as CLSProcessResult?) != null)
            {
                var result = (CLSProcessResult)target;
                switch (result)
                {
                    // APの検出に失敗
                    case CLSProcessResult.PcConnectException_ApFind:
                        // APの検出に失敗
                        return "Fail_APSearch";

                    // APへの接続に失敗
                    case CLSProcessResult.PcConnectException_UnAllowWithTimeout:
                        // APへの接続に失敗
                        return "Fail_Connect";

                    // CLSチャレンジせずにタイムアウト
                    case CLSProcessResult.PcConnectException_CantStartChallenge:
                        // CLSチャレンジせずにタイムアウト
                        return "Fail_DetectCLS";

                    // プリンタ側の設定変更に失敗
                    case CLSProcessResult.PcConnectException_SsidChange:
                    // Three distinct results, an SSID change failure and two timeouts, are all
                    // reported as the same setting failure.
                    case CLSProcessResult.CLSAllProcessTimeOutException:
                    case CLSProcessResult.CLSTimeOutException:
                        // プリンタ側の設定変更に失敗
                        return "Fail_Setting";

                    // SSIDが一致しない
                    case CLSProcessResult.PcConnectException_NotMatchSsid:
                        // This path requires "IsExistIpv4EnableNic" to hold a bool. An
                        // IPv4-enabled NIC points to a network problem, otherwise IPv4 being
                        // disabled is reported.
                        if ((bool)UsageInfoCollector.ExtractUsageInfoValue("IsExistIpv4EnableNic"))
                        {
                            // ネットワークの問題
                            return "Fail_Network";
                        }
                        else
                        {
                            // IPv4が無効
                            return "Fail_IPv4Disabled";
                        }
                }
            }
            else if (target as CLSDisconnectResult? != null)
            {
                // Either disconnect failure, automatic or manual, gives the same text.
                var result = (CLSDisconnectResult)target;
                switch (result)
                {
                    // 回線切断に失敗
                    case CLSDisconnectResult.AutoDisconnect_Fail:
                    case CLSDisconnectResult.ManualDisConnect_Fail:
                        // 回線切断に失敗
                        return "Fail_DisConnect";
                }
            }
            else if (target as CLSChangePCSsidResult? != null)
            {
                // Only a profile failure is reported for a PC SSID change result. Other values
                // fall through to the history checks.
                var result = (CLSChangePCSsidResult)target;
                switch (result)
                {
                    // プロファイルの作成に失敗
                    case CLSChangePCSsidResult.Profile_Fail:
                        // プロファイルの作成に失敗
                        return "Fail_Change";
                }
            }

            else if (target as CLSAfterChangePCSsidResult? != null)
            {
                // After the PC SSID change, staying on the new SSID and failing gives a search
                // failure. Returning to the original SSID and failing gives an internet connection
                // failure.
                var result = (CLSAfterChangePCSsidResult)target;
                switch (result)
                {
                    // プリンタ探索に失敗
                    case CLSAfterChangePCSsidResult.Retry_FailWithStayNowSsid:
                        // プリンタ探索に失敗
                        return "Fail_SearchAfterChange";
                    // ネットワーク接続に失敗
                    case CLSAfterChangePCSsidResult.Retry_FailWithReturnOriginSsid:
                        // ネットワーク接続に失敗
                        return "Fail_InternetConnect";
                }
            }

            else if (target as CLSReconnectPCSsidResult? != null)
            {
                // Only Fail is mapped for the reconnect result.
                var result = (CLSReconnectPCSsidResult)target;
                switch (result)
                {
                    // プロファイルによるプリンタ側SSID選択に失敗
                    case CLSReconnectPCSsidResult.Fail:
                        // プロファイルによるプリンタ側SSID選択に失敗
                        return "Fail_ChangeWithProfile";
                }

            }
            else if (target as ViewProcessResult? != null)
            {
                // A ViewProcessResult.Fail stored as the failure result is reported as a printer
                // search failure.
                var result = (ViewProcessResult)target;
                switch (result)
                {
                    // プリンターの探索に失敗
                    case ViewProcessResult.Fail:
                        // プリンターの探索に失敗
                        return "Fail_Search";
                }
            }

            // 汎用CLSFailViewでプリンタ側の設定変更に失敗
            // アプリ的には判別できないため、前の画面がCLSSearchPrinterAfterChangePCSsidViewModelかつReturnToOriginalSsidCommandの場合の特判
            var afterChangePcSsidActivity =
                ActivityHistory.ListAllAsReadOnly().ToList().FindLast(
                    va => va.ViewModelName == nameof(CLSSearchPrinterAfterChangePCSsidViewModel));

            // When no recorded result matched, the history is searched. The newest
            // CLSSearchPrinterAfterChangePCSsidViewModel activity counts if
            // ReturnToOriginalSsidCommand appears anywhere in its command list, not only as its
            // last command. This check runs before the general CLSFailViewModel check and so wins
            // over it.
            if (afterChangePcSsidActivity != null
                && afterChangePcSsidActivity.ExecutedCommandList.Exists(vc => vc.CommandName == nameof(CLSSearchPrinterAfterChangePCSsidViewModel.ReturnToOriginalSsidCommand)))
            {
                return "Fail_SsidChangeRefuse";
            }

            // Any CLSFailViewModel entry in the history yields the general "Fail". Without one the
            // detail is an empty string.
            var clsFailViewActivity = ActivityHistory.ListAllAsReadOnly().ToList().FindLast(
                va => va.ViewModelName == nameof(CLSFailViewModel));

            if (clsFailViewActivity != null)
            {
                return "Fail";
            }

            return string.Empty;
        }

        /// <summary>
        /// 有線LANのNICステート
        /// </summary>
        /// <returns>有線LANのNICステート</returns>
        private static string GetWiredLanNicState()
        {
            // Wired state uses the same list and the same precedence as the Wi-Fi state, but
            // filters on NicType.Wired.
            var nicList = UsageInfoCollector.ExtractUsageInfoValue("LatestNicList") as List<INic>;
            if (nicList != null)
            {
                // 接続済み
                if (nicList.Exists((n) => n.NicType == NicType.Wired && n.IsConnected))
                {
                    return "Connected";
                }
                // 有効だが回線切れ
                else if (nicList.Exists((n) => n.NicType == NicType.Wired && n.IsEnabled))
                {
                    return "NotConnected";
                }
                // 無効化されている
                else if (nicList.Exists((n) => n.NicType == NicType.Wired))
                {
                    return "Disabled";
                }
                // 有線LANのNICが存在しない
                else
                {
                    return "NoNics";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// 暗号化状態（接続を試みるSSIDの暗号化）取得
        /// </summary>
        /// <returns>暗号化状態（接続を試みるSSIDの暗号化）の文字列</returns>
        private static string GetConectSSIDEncryptScheme(ApPassAuthentication? ssidEncrypt)
        {
            // Many authentication types are folded into three labels. For example, WpaWpa2mixEap
            // gives "WPA_WPA2" and Wpa3Sae gives "WPA3". A missing value or an unlisted one gives
            // an empty string.
            if (ssidEncrypt.HasValue)
            {
                switch (ssidEncrypt.Value)
                {
                    // Open networks are sent as "NONE".
                    case ApPassAuthentication.None:
                        return "NONE";
                    case ApPassAuthentication.WpaPsk:
                    case ApPassAuthentication.Wpa2Psk:
                    case ApPassAuthentication.WpaWpa2mixPsk:
                    case ApPassAuthentication.WpaEap:
                    case ApPassAuthentication.Wpa2Eap:
                    case ApPassAuthentication.WpaWpa2mixEap:
                        return "WPA_WPA2";
                    case ApPassAuthentication.Wpa3Sae:
                    case ApPassAuthentication.Wpa2Wpa3mixPsk:
                    case ApPassAuthentication.Wpa3Eap:
                    case ApPassAuthentication.Wpa3192Eap:
                    // WPA2/WPA3 mixed networks are grouped with WPA3.
                    case ApPassAuthentication.Wpa2Wpa3mixEap:
                        return "WPA3";
                }
            }

            return string.Empty;
        }
        /// <summary>
        /// 暗号化状態（無線設定ssid候補の選択で設定した暗号化）を取得
        /// </summary>
        /// <returns>暗号化状態（無線設定ssid候補の選択で設定した暗号化）の文字列</returns>
        private static string GetSelectSSIDEncryptScheme(ApPassAuth? ssidEncrypt)
        {
            // Each of the four selectable schemes maps one-to-one to its own text. A missing or
            // unlisted value gives an empty string.
            if (ssidEncrypt.HasValue)
            {
                switch (ssidEncrypt.Value)
                {
                    case ApPassAuth.OPEN:
                        return "OPEN";
                    case ApPassAuth.WPA_WPA2:
                        return "WPA_WPA2";
                    case ApPassAuth.WPA2_WPA3:
                        return "WPA2_WPA3";
                    case ApPassAuth.WPA3:
                        return "WPA3";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// 直前のActivityからpage_actionを取得
        /// </summary>
        /// <param name="targetActivity">直前のActivity</param>
        /// <returns>AnalyzeActionのメンバ名</returns>
        private static string GetActionFromLastActivity(ViewActivity targetActivity)
        {
            // The action is found in two steps: the view model name picks a group, then the last
            // executed command's name picks the action. Matching is by string from nameof, so a
            // shared name such as DefaultNextButtonCommand also matches every other view model in
            // the same group. Renaming a command therefore changes what is matched.
            if (targetActivity == null)
            {
                return string.Empty;
            }

            // viewの反応がない場合は、ボタンによる遷移ではないかつ、最終Commandをデフォルトレスポンスで検出するのは危険。
            ViewCommand lastCommand = targetActivity.ExecutedCommandList.LastOrDefault();

            // A view model not listed here gives an empty action, which drops the pageview event.
            switch (targetActivity.ViewModelName)
            {
                // USB接続確認
                case nameof(WaitConnectUSBViewModel):
                    {
                        // An empty command list gives a null command name, which lands in default
                        // and yields an empty action.
                        switch (lastCommand?.CommandName)
                        {
                            // 自動遷移
                            case nameof(WaitConnectUSBViewModel.AutoNavigateCommand):
                                return PageAction_auto;
                            // 自動遷移（2つめ）
                            case nameof(WaitConnectUSBViewModel.ShowWebManualMessageBoxCommand):
                                return PageAction_autosub1;
                            // 自動遷移（3つめ）
                            case nameof(WaitConnectUSBViewModel.ShowMessageBoxCommand):
                                return PageAction_autosub2;
                            // 次へ / USBケーブル接続済みでない場合
                            case nameof(WaitConnectUSBViewModel.OtherConnectIFCommand):
                                return PageAction_nextsub;
                            default:
                                return string.Empty;
                        }
                    }

                // ドライバー確認
                case nameof(DriverInstallViewModel):
                // DriverInstallViewModel and QueueCreatingViewModel share one mapping built from
                // DriverInstallViewModel's command names.
                case nameof(QueueCreatingViewModel):
                    {
                        switch (lastCommand?.CommandName)
                        {
                            // 自動遷移
                            case nameof(DriverInstallViewModel.AutoNavigateCommand):
                                return PageAction_auto;
                            // 自動遷移（2つめ）
                            case nameof(DriverInstallViewModel.ShowCofirmPopupCommand):
                                return PageAction_autosub;
                            default:
                                return string.Empty;
                        }
                    }

                // 無線設定CLS
                case nameof(WCKeyPushInstructionViewModel):
                // The CLS instruction and CLS web install views share one mapping. In it, the
                // confirm popup command counts as an automatic transition.
                case nameof(WebTRLCLSViewModel):
                    {
                        switch (lastCommand?.CommandName)
                        {
                            // 自動遷移
                            case nameof(WCKeyPushInstructionViewModel.ShowCofirmPopupCommand):
                                return PageAction_auto;
                            // 次へ（2つめ）
                            case nameof(WCKeyPushInstructionViewModel.AlternativeMethodCommand):
                                return PageAction_nextsub;
                            // 前へ
                            case nameof(WCKeyPushInstructionViewModel.DefaultBackButtonCommand):
                                return PageAction_back;
                            default:
                                return string.Empty;
                        }
                    }

                // 汎用次へ、戻る、最初に戻る、後で行う
                case nameof(CheckPowerSupplyViewModel):
                // These eight view models share the generic next, back and quit commands, compared
                // by the names taken from CheckPowerSupplyViewModel.
                case nameof(WebTRLManualViewModel):
                case nameof(WebTRLManualWithBackButtonViewModel):
                case nameof(WebTRLWiredViewModel):
                case nameof(InputIPAddressViewModel):
                case nameof(SmartGSStarterViewModel):
                case nameof(SmartGSViaUsbStarterViewModel):
                case nameof(WirelessNicEnableViewModel):
                    {
                        switch (lastCommand?.CommandName)
                        {
                            // 次へ
                            case nameof(CheckPowerSupplyViewModel.DefaultNextButtonCommand):
                                return PageAction_next;
                            // 前へ
                            case nameof(CheckPowerSupplyViewModel.DefaultBackButtonCommand):
                                return PageAction_back;
                            // 後で行う
                            case nameof(CheckPowerSupplyViewModel.DefaultQuitButtonCommand):
                                return PageAction_quit;

                            default:
                                return string.Empty;
                        }
                    }

                // 位置情報オフエラー
                case nameof(InductionLocationServiceViewModel):
                    {
                        // Both location service next commands, for the service off or on, report
                        // the same next action.
                        switch (lastCommand?.CommandName)
                        {
                            // 次へ
                            case nameof(InductionLocationServiceViewModel.InnerNextLocationServiceOffCommand):
                            case nameof(InductionLocationServiceViewModel.InnerNextLocationServiceOnCommand):
                                return PageAction_next;
                            // 次へ（2つめ）
                            case nameof(InductionLocationServiceViewModel.OtherConnectIFCommand):
                                return PageAction_nextsub;
                            // 後で行う
                            case nameof(InductionLocationServiceViewModel.DefaultQuitButtonCommand):
                                return PageAction_quit;
                            default:
                                return string.Empty;
                        }
                    }

                // プリンター探索失敗
                case nameof(SearchWirelessPrinterFailViewModel):
                // The message box and other-interface commands deliberately return empty here.
                // GetPopupActionFromLastActivity maps them to next and next_sub for the popup
                // event.
                case nameof(SearchWiredPrinterFailViewModel):
                    {
                        switch (lastCommand?.CommandName)
                        {
                            // 次へ
                            case nameof(SearchWirelessPrinterFailViewModel.NextButtonCommand):
                                return PageAction_next;
                            // 最初に戻る
                            case nameof(SearchWirelessPrinterFailViewModel.BackToTopCommand):
                                return PageAction_backtop;
                            // ツールチップ表示、ポップアップボタンコマンド
                            case nameof(SearchWirelessPrinterFailViewModel.ShowMessageBoxCommand):
                            case nameof(SearchWirelessPrinterFailViewModel.OtherConnectIFCommand):
                                return string.Empty;
                            // 後で行う
                            case nameof(SearchWirelessPrinterFailViewModel.DefaultQuitButtonCommand):
                                return PageAction_quit;
                            default:
                                return string.Empty;
                        }
                    }

                // 汎用CLSFail
                case nameof(CLSFailViewModel):
                // Showing the message box counts as next here, while pressing its OK button gives
                // an empty action.
                case nameof(CLSFailAfterReturnPCSsidViewModel):
                    {
                        switch (lastCommand?.CommandName)
                        {
                            // 次へ
                            case nameof(CLSFailViewModel.InnerGotoNextCommand):
                            case nameof(CLSFailViewModel.InnerShowMessageBoxCommand):
                                return PageAction_next;
                            // 次へ（2つめ）
                            case nameof(CLSFailViewModel.OtherConnectIFCommand):
                                return PageAction_nextsub;
                            // ツールチップ表示、イベント送出用ダミー、ポップアップボタンコマンド
                            case nameof(CLSFailViewModel.InnerMessageBoxOkCommand):
                                return string.Empty;
                            // 後で行う
                            case nameof(CLSFailViewModel.DefaultQuitButtonCommand):
                                return PageAction_quit;
                            default:
                                return string.Empty;
                        }
                    }

                // WebからインストールSelectIF版
                case nameof(WebTRLManualWithSelectIFViewModel):
                    {
                        // The select-interface variant of the web install view adds the
                        // other-interface command as next_sub.
                        switch (lastCommand?.CommandName)
                        {
                            // 次へ
                            case nameof(WebTRLManualWithSelectIFViewModel.DefaultNextButtonCommand):
                                return PageAction_next;
                            // その他のIFで接続
                            case nameof(WebTRLManualWithSelectIFViewModel.OtherConnectIFCommand):
                                return PageAction_nextsub;
                            // 後で行う
                            case nameof(WebTRLManualWithSelectIFViewModel.DefaultQuitButtonCommand):
                                return PageAction_quit;
                            default:
                                return string.Empty;
                        }
                    }

                // Wifiルーターのチェック
                case nameof(WirelessRouterCheckViewModel):
                    {
                        // Both continuing and showing the popup count as next on the router check
                        // view.
                        switch (lastCommand?.CommandName)
                        {
                            // 次へ
                            case nameof(WirelessRouterCheckViewModel.ContinueCommand):
                            case nameof(WirelessRouterCheckViewModel.ShowPopupCommand):
                                return PageAction_next;
                            // 次へ（2つめ）
                            case nameof(WirelessRouterCheckViewModel.OtherConnectIFCommand):
                                return PageAction_nextsub;
                            // 後で行う
                            case nameof(WirelessRouterCheckViewModel.DefaultQuitButtonCommand):
                                return PageAction_quit;
                            default:
                                return string.Empty;
                        }
                    }
                // Wifiインターフェース選択
                case nameof(SelectIFForWirelessViewModel):
                // The infrastructure selection, go-next and popup commands all report next for
                // both wireless selection views.
                case nameof(SelectIFForWirelessDirectViewModel):
                    {
                        switch (lastCommand?.CommandName)
                        {
                            // 次へ
                            case nameof(SelectIFForWirelessViewModel.SelectInfraInnerCommand):
                            case nameof(SelectIFForWirelessViewModel.InnerGotoNextCommand):
                                return PageAction_next;
                            // 次へ
                            case nameof(SelectIFForWirelessViewModel.ShowPopupCommand):
                                return PageAction_next;
                            // 戻る
                            case nameof(SelectIFForWirelessViewModel.DefaultBackButtonCommand):
                                return PageAction_back;
                            // 後で行う
                            case nameof(SelectIFForWirelessViewModel.DefaultQuitButtonCommand):
                                return PageAction_quit;
                            default:
                                return string.Empty;
                        }
                    }

                // 汎用プリンター探索成功
                case nameof(SearchWirelessPrinterSuccessViewModel):
                // Choosing another printer is reported as next_sub on both search success views.
                case nameof(SearchWiredPrinterSuccessViewModel):
                    {
                        switch (lastCommand?.CommandName)
                        {
                            // 次へ
                            case nameof(SearchWirelessPrinterSuccessViewModel.NextButtonCommand):
                                return PageAction_next;
                            // 次へ（2つめ）
                            case nameof(SearchWirelessPrinterSuccessViewModel.OtherPrinterCommand):
                                return PageAction_nextsub;
                            // 後で行う
                            case nameof(SearchWirelessPrinterSuccessViewModel.DefaultQuitButtonCommand):
                                return PageAction_quit;
                            default:
                                return string.Empty;
                        }
                    }

                // FULL機プリンター探索成功
                case nameof(SearchFullPrinterSuccessViewModel):
                    {
                        // ConnectCommand and the popup's other-interface command are empty here,
                        // because they are reported through the popup event instead.
                        switch (lastCommand?.CommandName)
                        {
                            // 次へ
                            case nameof(SearchFullPrinterSuccessViewModel.InnerGotoNextCommand):
                            case nameof(SearchFullPrinterSuccessViewModel.ShowCofirmPopupCommand):
                                return PageAction_next;
                            // 次へ（2つめ）
                            case nameof(SearchFullPrinterSuccessViewModel.OtherPrinterCommand):
                                return PageAction_nextsub;
                            // ポップアップボタンコマンド
                            case nameof(SearchFullPrinterSuccessViewModel.ConnectCommand):
                            case nameof(SearchFullPrinterSuccessViewModel.OtherConnectIFInPopupCommand):
                                return string.Empty;
                            // 後で行う
                            case nameof(SearchFullPrinterSuccessViewModel.DefaultQuitButtonCommand):
                                return PageAction_quit;
                            default:
                                return string.Empty;
                        }
                    }

                // おまかせセットアップIFの種類選択
                case nameof(SelectIFForUniqueProductsViewModel):
                // The case labels mix command names from both selection view models. Any of them
                // matches for either view model, since only the string is compared.
                case nameof(SelectIFForCommonProductsViewModel):
                    {
                        switch (lastCommand?.CommandName)
                        {
                            // 次へ
                            case nameof(SelectIFForUniqueProductsViewModel.InnerGotoNextCommand):
                            case nameof(SelectIFForUniqueProductsViewModel.SelectWifiIfInnerCommand):
                            case nameof(SelectIFForUniqueProductsViewModel.SelectWiredIfInnerCommand):
                            case nameof(SelectIFForUniqueProductsViewModel.InnerGotoCheckRouterCommand):
                                return PageAction_next;
                            // 次へ
                            case nameof(SelectIFForUniqueProductsViewModel.ShowPopupCommand):
                            case nameof(SelectIFForUniqueProductsViewModel.ShowCofirmPopupCommand):
                                return PageAction_next;
                            // 次へ（2つめ）
                            case nameof(SelectIFForCommonProductsViewModel.IPSearchButtonCommand):
                                return PageAction_nextsub;
                            // ポップアップボタンコマンド
                            case nameof(SelectIFForCommonProductsViewModel.ClosePopupCommand):
                                return string.Empty;
                            // 後で行う
                            case nameof(SelectIFForUniqueProductsViewModel.DefaultQuitButtonCommand):
                                return PageAction_quit;
                            default:
                                return string.Empty;
                        }
                    }

                // WC判定
                case nameof(WCKeyCheckViewModel):
                    {
                        // The WC key check is the only page with separate yes and no next actions.
                        switch (lastCommand?.CommandName)
                        {
                            // 次へyes
                            case nameof(WCKeyCheckViewModel.InnerGotoWCYesCommand):
                                return PageAction_next_yes;
                            // 次へno
                            case nameof(WCKeyCheckViewModel.InnerGotoWCNoCommand):
                                return PageAction_next_no;
                            // おまかせIF選択
                            case nameof(WCKeyCheckViewModel.InnerSelectIFForUniqueProductsCommand):
                            case nameof(WCKeyCheckViewModel.InnerSelectIFForCommonProductsCommand):
                                return PageAction_nextsub;
                            // 後で行う
                            case nameof(WCKeyCheckViewModel.DefaultQuitButtonCommand):
                                return PageAction_quit;
                            default:
                                return string.Empty;
                        }
                    }
                // Any other view model yields an empty action.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 直前のActivityからPageのmanual_openを取得
        /// </summary>
        /// <param name="targetActivity">直前のActivity</param>
        /// <returns>Manualを開いた回数</returns>
        private static string GetManualOpenCountFromLastActivity(ViewActivity targetActivity)
        {
            // A missing activity gives an empty string, not "0".
            if (targetActivity == null)
            {
                return string.Empty;
            }

            int result = 0;
            var exCmdList = targetActivity.ExecutedCommandList;

            switch (targetActivity.ViewModelName)
            {   // 無線設定RTL
                case nameof(WebTRLManualViewModel):
                case nameof(WebTRLManualWithBackButtonViewModel):
                case nameof(WebTRLManualWithSelectIFViewModel):
                case nameof(WebTRLWiredViewModel):
                    {
                        // For the manual-based install views, every timed command in the activity
                        // counts as one manual opening. For example, three timed commands give
                        // "3".
                        result = exCmdList?.Where((v) => v.CommandType is ViewCommandType.TIMED_COMMAND)?.Count() ?? 0;
                        break;
                    }
                // 無線設定CLS
                case nameof(WebTRLCLSViewModel):
                    {
                        // The CLS web install view counts only the explicit web manual commands.
                        result = exCmdList?.Where((v) => v.CommandName == nameof(WebTRLCLSViewModel.OpenWebManualCommand))?.Count() ?? 0;
                        break;
                    }
                default:
                    {
                        // View models without a manual counter give an empty string.
                        return string.Empty;
                    }
            }

            return result.ToString();
        }

        /// <summary>
        /// 直前のActivityからPageのsetting_openを取得
        /// </summary>
        /// <param name="targetActivity">直前のActivity</param>
        /// <returns>Settingを開いた回数</returns>
        private static string GetSettingOpenCountFromLastActivity(ViewActivity targetActivity)
        {
            if (targetActivity == null)
            {
                return string.Empty;
            }

            int result = 0;
            var exCmdList = targetActivity.ExecutedCommandList;

            switch (targetActivity.ViewModelName)
            {   // 位置情報オフエラー
                case nameof(InductionLocationServiceViewModel):
                    {
                        // Each executed location service setting command counts once. Other view
                        // models get an empty string.
                        result = exCmdList?.Where((v) => v.CommandName is nameof(InductionLocationServiceViewModel.LocationServiceSettingCommand))?.Count() ?? 0;
                        break;
                    }
                default:
                    {
                        return string.Empty;
                    }
            }

            return result.ToString();
        }

        /// <summary>
        /// 直前のActivityからpage_actionを取得
        /// </summary>
        /// <param name="targetActivity">直前のActivity</param>
        /// <returns>AnalyzeActionのメンバ名</returns>
        private static string GetPopupActionFromLastActivity(ViewActivity targetActivity)
        {
            // A missing activity gives an empty popup action.
            if (targetActivity == null)
            {
                return string.Empty;
            }

            // ポップアップにはDefaultResponse機構がないので
            // 実行されたコマンドリストは空っぽにならない
            ViewCommand lastCommand = targetActivity.ExecutedCommandList.LastOrDefault();

            // The last command decides the action. View models not listed give an empty action,
            // which drops the popup event.
            switch (targetActivity.ViewModelName)
            {
                // コネクト失敗でCLS変更先を選択（その中のポップアップ）
                case nameof(SearchFullPrinterViewModel):
                    {
                        switch (lastCommand?.CommandName)
                        {
                            // 次へ
                            case nameof(SearchFullPrinterViewModel.ConnectCommand):
                                return PageAction_next;
                            // 次へ（2つめ）
                            case nameof(SearchFullPrinterViewModel.OtherConnectIFInPopupCommand):
                                return PageAction_nextsub;
                            default:
                                return string.Empty;
                        }
                    }

                // FULL機プリンター探索成功（その中のポップアップ）
                case nameof(SearchFullPrinterSuccessViewModel):
                    {
                        switch (lastCommand?.CommandName)
                        {
                            // 次へ
                            case nameof(SearchFullPrinterSuccessViewModel.ConnectCommand):
                                return PageAction_next;
                            // 次へ（2つめ）
                            case nameof(SearchFullPrinterSuccessViewModel.OtherConnectIFInPopupCommand):
                                return PageAction_nextsub;
                            default:
                                return string.Empty;
                        }
                    }

                // プリンタ情報DL
                case nameof(PrinterInfoDLViewModel):
                    {
                        switch (lastCommand?.CommandName)
                        {
                            // 次へ
                            case nameof(PrinterInfoDLViewModel.ConnectByWirelessCommand):
                            case nameof(PrinterInfoDLViewModel.ConnectByUSBCommand):
                            case nameof(PrinterInfoDLViewModel.ConnectByWiredCommand):
                                return PageAction_next;
                            // 次へ（2つめ）
                            case nameof(PrinterInfoDLViewModel.OtherConnectIFCommand):
                                return PageAction_nextsub;
                            default:
                                return string.Empty;
                        }
                    }

                // 無線設定CLS
                case nameof(WCKeyPushInstructionViewModel):
                case nameof(WebTRLCLSViewModel):
                    {
                        switch (lastCommand?.CommandName)
                        {
                            // 次へ
                            case nameof(WCKeyPushInstructionViewModel.SetTargetAndConnectCommand):
                            case nameof(WCKeyPushInstructionViewModel.ConnectCommand):
                                return PageAction_next;
                            // 次へ（2つめ）
                            case nameof(WCKeyPushInstructionViewModel.ConnectOtherPrinterCommand):
                            // The WC key group also matches the popup's other-interface command
                            // name taken from SearchFullPrinterViewModel.
                            case nameof(SearchFullPrinterViewModel.OtherConnectIFInPopupCommand):
                                return PageAction_nextsub;
                            default:
                                return string.Empty;
                        }
                    }

                // おまかせセットアップIFの種類選択
                case nameof(SelectIFForUniqueProductsViewModel):
                    {
                        switch (lastCommand?.CommandName)
                        {
                            // 次へ
                            case nameof(SelectIFForUniqueProductsViewModel.ConnectCommand):
                                return PageAction_next;
                            // 次へ（2つめ）
                            case nameof(SelectIFForUniqueProductsViewModel.OtherConnectIFInPopupCommand):
                                return PageAction_nextsub;
                            default:
                                return string.Empty;
                        }
                    }

                // holdon yokoso出せなかったときのポップアップ
                case nameof(SearchWirelessPrinterFailViewModel):
                case nameof(SearchWiredPrinterFailViewModel):
                    {
                        switch (lastCommand?.CommandName)
                        {
                            // 次へ
                            case nameof(SearchWirelessPrinterFailViewModel.ShowMessageBoxCommand):
                                return PageAction_next;
                            // 次へ（2つめ）
                            case nameof(SearchWirelessPrinterFailViewModel.OtherConnectIFCommand):
                                return PageAction_nextsub;
                            default:
                                return string.Empty;
                        }
                    }

                // 無線設定のCLSエラーからの遷移
                case nameof(CLSSearchPrinterAfterChangePCSsidViewModel):
                    {
                        switch (lastCommand?.CommandName)
                        {
                            // 次へ
                            case nameof(CLSSearchPrinterAfterChangePCSsidViewModel.ContinueCommand):
                                return PageAction_next;
                            // 次へ（2つめ）
                            case nameof(CLSSearchPrinterAfterChangePCSsidViewModel.ReturnToOriginalSsidCommand):
                                return PageAction_nextsub;
                            default:
                                return string.Empty;
                        }
                    }

                // Wifi接続（無線設定失敗後に進む画面）
                case nameof(CLSConnectionViewModel):
                    {
                        // On the connection view, the recorded next-button flag decides the action
                        // rather than which of the two commands came last.
                        bool? isPushNextInputPassword =
                (bool?)UsageInfoCollector.ExtractUsageInfoValue(
                    "IsPushNextInputPassword");

                        switch (lastCommand?.CommandName)
                        {
                            case nameof(CLSConnectionViewModel.InputPasswordNextButtonCommand):
                            case nameof(CLSConnectionViewModel.BackToSSIDSelectionButtonCommand):
                                {
                                    // A recorded true reports next and a recorded false reports
                                    // back. A missing flag gives an empty action, dropping the
                                    // popup event.
                                    if (isPushNextInputPassword.HasValue && isPushNextInputPassword.Value)
                                    {
                                        return PageAction_next;
                                    }
                                    else if (isPushNextInputPassword.HasValue && !isPushNextInputPassword.Value)
                                    {
                                        return PageAction_back;
                                    }

                                    return string.Empty;
                                }

                            default:
                                return string.Empty;
                        }
                    }

                // The initial setup status view and the two smart GS USB views share one mapping.
                // The Wi-Fi and USB connect commands count as next, while the USB setup and
                // other-interface commands count as next_sub.
                case nameof(GetDeviceStatusForInitialSetupViewModel):
                case nameof(SmartGSViaUsbDownloadViewModel):
                case nameof(SmartGSViaUsbCompleteViewModel):
                    {
                        switch (lastCommand?.CommandName)
                        {
                            // 無線設定
                            case nameof(GetDeviceStatusForInitialSetupViewModel.WifiInfraSetupCommand):
                            // USB設定
                            case nameof(GetDeviceStatusForInitialSetupViewModel.ConnectByUSBCommand):
                                return PageAction_next;
                            // USBセットアップ
                            case nameof(GetDeviceStatusForInitialSetupViewModel.UsbSetupCommand):
                            // その他のIFで接続
                            case nameof(GetDeviceStatusForInitialSetupViewModel.OtherConnectIFCommand):
                                return PageAction_nextsub;
                            default:
                                return string.Empty;
                        }
                    }
                // Any other view model gives an empty popup action.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 直前のActivityからPopupのmanual_openを取得
        /// </summary>
        /// <param name="targetActivity">直前のActivity</param>
        /// <returns>Manualを開いた回数</returns>
        private static string GetPopupManualOpenCountFromLastActivity(ViewActivity targetActivity)
        {
            if (targetActivity == null)
            {
                return string.Empty;
            }

            // The count stays 0 only for the listed view models. For any other view model an empty
            // string is returned instead.
            List<ViewCommand> exCmd = targetActivity.ExecutedCommandList;
            int count = 0;

            switch (targetActivity.ViewModelName)
            {
                // 無線設定のSSID選択入力結果 検索失敗だけ。
                case nameof(CLSSearchPrinterAfterChangePCSsidViewModel):
                    {
                        // The search view after an SSID change counts timed commands as manual
                        // openings, as the page counter does for the install views.
                        count = exCmd?.Where((v) => v.CommandType is ViewCommandType.TIMED_COMMAND)?.Count() ?? 0;
                        break;
                    }
                case nameof(CLSConnectionViewModel):
                    {
                        // The connection view uses a count recorded in the collector. A missing
                        // value, or one that is not an int, becomes 0.
                        count = UsageInfoCollector.ExtractUsageInfoValue(
                                "ManualOpenCount") as int? ?? 0;
                        break;
                    }
                default:
                    {
                        return string.Empty;
                    }
            }

            return count.ToString();
        }

        /// <summary>
        /// 直前のActivityからDialogのactionを取得
        /// </summary>
        /// <param name="targetActivity">直前のActivity</param>
        /// <returns>AnalyzeActionのメンバ名</returns>
        private static string GetDialogActionFromLastActivity(ViewActivity targetActivity)
        {
            // A missing activity gives an empty dialog action.
            if (targetActivity == null)
            {
                return string.Empty;
            }

            // The search looks for the newest message box button command anywhere in the list, not
            // just the last command. A later non-button command therefore does not hide an earlier
            // OK press.
            var msgButtonCmd = targetActivity.ExecutedCommandList.FindLast(
                v => v.CommandName == nameof(SearchWirelessPrinterFailViewModel.InnerMessageBoxOkCommand)
                     || v.CommandName == nameof(SearchWirelessPrinterFailViewModel.InnerMessageBoxCancelCommand)
                     || v.CommandName == nameof(SearchWirelessPrinterFailViewModel.InnerMessageBoxYesCommand)
                     || v.CommandName == nameof(SearchWirelessPrinterFailViewModel.InnerMessageBoxNoCommand));

            switch (targetActivity.ViewModelName)
            {
                // プリンター探索失敗
                case nameof(SearchWiredPrinterFailViewModel):
                case nameof(SearchWirelessPrinterFailViewModel):
                // 汎用CLSFail
                case nameof(CLSFailViewModel):
                case nameof(CLSFailAfterReturnPCSsidViewModel):
                    {
                        // Only OK and Cancel are mapped. A newest Yes or No press, or no button at
                        // all, gives an empty action.
                        switch (msgButtonCmd?.CommandName)
                        {
                            // ok
                            case nameof(SearchWirelessPrinterFailViewModel.InnerMessageBoxOkCommand):
                                return PageAction_ok;
                            // cancel
                            case nameof(SearchWirelessPrinterFailViewModel.InnerMessageBoxCancelCommand):
                                return PageAction_cancel;
                            default:
                                return string.Empty;
                        }
                    }
                // Dialog actions are read only for the search failure and CLS failure views. Any
                // other view model gives an empty action.
                default:
                    return string.Empty;
            }
        }
        #endregion
    }
}
