/*
 * Sends usage events to Google Analytics through a native SDK wrapper, after a send mode, a
 * prohibited-country list and the user's consent decide whether each event may be recorded and
 * whether it may be dispatched. Construction loads the wrapper, obtains a service-manager handle,
 * applies the mode's opt-out and license settings, checks the user's region and finally creates a
 * tracker handle. CollectAndSendEvent validates the event name, takes the caller-supplied
 * parameter factory for that event (optionally merged with local values), builds native parameter
 * and user-property tables, and sends them under a lock shared by all instances.
 * SetAppAnalyzeAgreement updates the consent flag that the DEFAULT mode's checks read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using LogLevel = EvleBex.WPF.CrossModel.AppAnalyze.Properties.LogLevel;

namespace EvleBex.WPF.CrossModel.AppAnalyze
{
    /// <summary>
    /// Google Analytics の送信通信制御
    /// </summary>
    public class AppAnalyzeHandler : IAppAnalyzeHandler
    {
        #region Constants

        /// <summary>
        /// [定数] 送信モード「通信（通常）」
        /// </summary>
        private const string GaMode_Default = "DEFAULT";

        /// <summary>
        /// [定数] 送信モード「通信」
        /// </summary>
        private const string GaMode_Send = "SEND";

        /// <summary>
        /// [定数] 送信モード「通信(デバッグ用)」
        /// </summary>
        private const string GaMode_SendDebug = "SENDDEBUG";

        /// <summary>
        /// [定数] 送信モード「ログ保存」
        /// </summary>
        private const string GaMode_File = "FILE";

        /// <summary>
        /// [定数] 送信モード「送信も保存も行わない」
        /// </summary>
        private const string GaMode_None = "NONE";

        #endregion // Constants

        #region private static variables

        /// <summary>
        /// 排他用ロックオブジェクト
        /// </summary>
        private static readonly object SendTrackerSyncObject = new object();

        #endregion // private static variables

        #region private const variables

        /// <summary>
        /// 利用状況追跡のパラメータ辞書
        /// </summary>
        private readonly IReadOnlyDictionary<string, Func<Dictionary<string, object>>> eventParamDictionary;

        /// <summary>
        /// ユーザープロパティ辞書
        /// </summary>
        private readonly Func<IReadOnlyDictionary<string, string>> userPropDictionaryFunc;

        /// <summary>
        /// API Secret
        /// </summary>
        private readonly string apisecret = string.Empty;

        /// <summary>
        /// 計測 ID
        /// </summary>
        private readonly string measurementID = string.Empty;

        #endregion // private const variables
        #region private variables

        /// <summary>
        /// GA送信モード
        /// </summary>
        private string gaMode = GaMode_Default;

        /// <summary>
        /// 地域情報の取得許可(取得できない、許可していない国ではfalse)
        /// </summary>
        private bool isCollectArea;

        /// <summary>
        /// ユーザーから利用状況追跡システム収集状況
        /// </summary>
        private bool isCollectAgree;

        /// <summary>
        /// SDK Wrapper
        /// </summary>
        private AppAnalyzeWrapper appAnalyzeWrapper;

        /// <summary>
        /// AnalyzeNative.dllの機能を管理するサービスマネージャハンドル
        /// </summary>
        private IntPtr serviceManager = IntPtr.Zero;

        /// <summary>
        /// AnalyzeNative.dllの機能を管理するトラッカーハンドル
        /// </summary>
        private IntPtr tracker = IntPtr.Zero;

        #endregion // private variables
        #region properties

        /// <summary>
        /// 利用状況追跡システム利用可能状態
        /// </summary>
        public bool IsCollectAvailable => (appAnalyzeWrapper != null) && (serviceManager != IntPtr.Zero);

        /// <summary>
        /// 利用状況追跡システム送信可能状態
        /// </summary>
        public bool IsSendingAvailable => IsCollectAvailable && isCollectArea && isCollectAgree;

        /// <summary>
        /// デバッグモード適用フラグ
        /// </summary>
        private bool IsDebugMode { get; set; } = false;

        #endregion // properties
        #region Constructors

        /// <summary>
        /// コンストラクター
        /// </summary>
        public AppAnalyzeHandler()
        {
            // With no arguments there is no prohibited-country list, so the area check passes, and
            // no folder path, so no SDK log file is set; measurement ID and API secret stay empty
            // when the tracker is requested.
            this.LoadAppAnalyzeWrapper(null, GaMode_Default, string.Empty, string.Empty);
        }

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="gaMode">送信モード定義値</param>
        /// <param name="analyzeProhibitAreaLists">利用状況追跡を行わない国名（ISO3166のカントリーコードリスト）</param>
        /// <param name="eventParamDictionary">利用状況追跡のパラメータ辞書</param>
        /// <param name="userPropDictionaryFunc">ユーザープロパティ辞書</param>
        /// <param name="trackingFolderPath">トラッキングログを保存するフォルダのパス</param>
        /// <param name="measurementID">計測 ID</param>
        /// <param name="apisecret">API Secret</param>
        /// <param name="appVer">ユーザープロパティ(アプリバージョン)</param>
        /// <param name="userid">ユーザー ID</param>
        public AppAnalyzeHandler(
            string gaMode,
            List<string> analyzeProhibitAreaLists,
            IReadOnlyDictionary<string, Func<Dictionary<string, object>>> eventParamDictionary,
            Func<IReadOnlyDictionary<string, string>> userPropDictionaryFunc,
            string trackingFolderPath,
            string measurementID,
            string apisecret,
            string appVer = null,
            string userid = null)
        {
            // The fields are stored before validation, so even when loading is skipped below,
            // later code sees the supplied dictionaries and IDs.
            this.eventParamDictionary = eventParamDictionary;
            this.userPropDictionaryFunc = userPropDictionaryFunc;
            this.measurementID = measurementID;
            this.apisecret = apisecret;

            // If any required argument is missing, the wrapper is never loaded: appAnalyzeWrapper
            // stays null and both handles stay zero, so IsCollectAvailable is false and every send
            // returns early at the serviceManager check.
            if (eventParamDictionary == null
                || userPropDictionaryFunc == null
                || string.IsNullOrEmpty(this.measurementID)
                || string.IsNullOrEmpty(this.apisecret)
                || string.IsNullOrEmpty(trackingFolderPath))
            {
                return;
            }

            // Loading happens last because it reads measurementID and apisecret from the fields
            // set above when the tracker is created.
            this.LoadAppAnalyzeWrapper(analyzeProhibitAreaLists, gaMode, trackingFolderPath, appVer, userid);
        }

        #endregion // Constructors

        /// <summary>
        /// Finalizer
        /// </summary>
        ~AppAnalyzeHandler()
        {
            // The tracker is removed only when a tracker handle was actually obtained; a handler
            // whose loading stopped early has nothing to release.
            if (this.tracker != IntPtr.Zero)
            {
                this.appAnalyzeWrapper?.RemoveTracker(this.serviceManager,  this.measurementID);
            }
        }

        /// <summary>
        /// ユーザーの国コードを取得する。
        /// </summary>
        /// <returns>国コード</returns>
        public string GetUserLocaleCountryCode()
        {
            // Without a wrapper there is no service manager to ask, so the country is reported as
            // unknown (empty).
            if (appAnalyzeWrapper == null)
            {
                return string.Empty;
            }

            try
            {
                var locale = new StringBuilder();
                // The SDK writes the region text into the StringBuilder; a false return means it
                // could not supply one, which is also reported as empty.
                if (appAnalyzeWrapper.GetRegion(serviceManager, locale))
                {
                    // RegionInfo accepts either a two-letter code or a culture name and normalizes
                    // both, e.g. "ja-JP" or "JP" both yield "JP"; an unrecognized name throws
                    // ArgumentException, which the catch below turns into an empty string.
                    return new RegionInfo(locale?.ToString())?.TwoLetterISORegionName ?? string.Empty;
                }
                else
                {
                    return string.Empty;
                }
            }
            catch
            {
                // Any failure, from the native call or from RegionInfo, maps to empty, which
                // IsGACollectArea treats as a non-permitted area.
                return string.Empty;
            }
        }

        /// <summary>
        /// アプリケーションの利用状況追跡の同意状態を指定する。
        /// </summary>
        /// <param name="isAgree">同意状態</param>
        public void SetAppAnalyzeAgreement(bool isAgree)
        {
            // The flag is stored first because both the reapplied SDK settings and the later
            // save/send checks read it; only DEFAULT mode actually depends on it, the other modes
            // reapply their fixed settings.
            this.isCollectAgree = isAgree;
            SetAgreementViaSDK(isAgree);
        }

        /// <summary>
        /// 利用状況追跡システムの記録（Measurement Protocol付き）
        /// </summary>
        /// <param name="eventName">イベント名</param>
        public void CollectAndSendEvent(string eventName)
        {
            // Validation runs outside the try block, so an empty or undefined event name reaches
            // the caller as an exception, while failures during sending are only logged.
            if (string.IsNullOrEmpty(eventName))
            {
                throw new ArgumentNullException($"GAイベント名が空です");
            }

            // Only names registered in the constructor's parameter dictionary are accepted; a
            // handler built with the parameterless constructor has no dictionary here.
            if (!this.eventParamDictionary.ContainsKey(eventName))
            {
                throw new ArgumentException($"'eventName' は GAイベント名として定義されていません", nameof(eventName));
            }

            try
            {
                // Exceptions from sending, including the ArgumentException raised when the built
                // parameters lack a matching "name" entry, are caught and written to the trace log
                // instead of propagating.
                SendCustomEvent(eventName);
            }
            catch (Exception exception)
            {
                CrossModelHandler.TraceLog($"[GA4] ErrorMessage: '{exception.Message}'");
            }
        }

        /// <summary>
        /// 利用状況追跡システムの記録（Measurement Protocol付き）
        /// </summary>
        /// <param name="eventName">イベント名</param>
        /// <param name="eventParamDictionary">ローカル環境のパラメータ辞書</param>
        public void CollectAndSendEvent(string eventName, Dictionary<string, object> eventParamDictionary)
        {
            // Same validation order as the single-argument overload: empty name first, then
            // registration in the constructor's dictionary.
            if (string.IsNullOrEmpty(eventName))
            {
                throw new ArgumentNullException($"GAイベント名が空です");
            }

            if (!this.eventParamDictionary.ContainsKey(eventName))
            {
                throw new ArgumentException($"'eventName' は GAイベント名として定義されていません", nameof(eventName));
            }

            try
            {
                // The caller's dictionary is merged over the registered defaults inside
                // SendCustomEvent; errors there are logged and swallowed like in the other
                // overload.
                SendCustomEvent(eventName, eventParamDictionary);
            }
            catch (Exception exception)
            {
                CrossModelHandler.TraceLog($"[GA4] ErrorMessage: '{exception.Message}'");
            }
        }

        /// <summary>
        /// 現在すでにトラッキング情報を送信中かを返す
        /// </summary>
        /// <returns>true..送信中; false..送信終了</returns>
        public bool IsActive()
        {
            // Reports the SDK's own activity state for this service manager, i.e. whether tracking
            // data is still being transmitted.
            return this.appAnalyzeWrapper.IsActive(this.serviceManager);
        }

        #region private methods

        /// <summary>
        /// ローカル環境のイベント名のパラメータ辞書を取得する
        /// ※パラメータディクショナリに値が見つからない場合は空のディクショナリを返却する
        /// </summary>
        /// <param name="target">対象のイベント名</param>
        /// <returns>対象のイベント名のパラメータ辞書</returns>
        private Dictionary<string, object> GetEventParamDictionary(string target)
        {
            // An empty target yields null rather than an empty dictionary, which the
            // single-argument SendCustomEvent treats as "nothing to send".
            if (string.IsNullOrEmpty(target))
            {
                return null;
            }

            // Starts empty so an unregistered name returns an empty dictionary; the public methods
            // reject such names before reaching here.
            var paramDictionary = new Dictionary<string, object>();
            foreach (var eventContents in this.eventParamDictionary)
            {
                if (eventContents.Key == target)
                {
                    // The stored factory is invoked on every lookup, so parameter values are
                    // computed fresh for each event rather than cached.
                    paramDictionary = eventContents.Value();
                    break;
                }
            }

            return paramDictionary;
        }

        /// <summary>
        /// ローカル環境のイベント名のパラメータ辞書を使用して、利用状況追跡システムのログ送信
        /// </summary>
        /// <param name="eventName">対象のイベント名</param>
        private void SendCustomEvent(string eventName)
        {
            // A zero service manager means loading failed or was skipped, so the event is silently
            // dropped.
            if (this.serviceManager == IntPtr.Zero)
            {
                return;
            }

            // 保存チェック
            if (!IsContinueSaveTracking())
            {
                // IsContinueSaveTracking also turns opt-out on as a side effect when it refuses,
                // e.g. in DEFAULT mode without consent.
                return;
            }

            var gaParamDictionary = GetEventParamDictionary(eventName);
            if (gaParamDictionary == null)
            {
                // Only reached with a null result, which GetEventParamDictionary returns for an
                // empty name.
                return;
            }

            // The built parameters must carry a "name" entry equal to the event name; a factory
            // that omits or mismatches it causes this exception, which the public caller logs.
            if (!IsExistTargetEventName(gaParamDictionary, eventName))
            {
                throw new ArgumentException("対象のGAイベント名が送信パラメータに含まれていません");
            }

            // The start message is traced outside the lock, so it marks when the event was
            // requested, not when the send begins.
            TraceLogWrapper(gaParamDictionary, $"SendEvent Start.");

            // The lock object is static, so native table building and sending are serialized
            // across every handler instance, not just this one.
            lock (SendTrackerSyncObject)
            {
                // GoogleAnalyticsへの送信処理を起動
                SendTrackerWithParamTable(gaParamDictionary);

                // Logged inside the lock so the end message follows the native send of this same
                // event.
                TraceLogWrapper(gaParamDictionary, $"SendEvent End.");
            }
        }

        /// <summary>
        /// ローカル環境のイベント名のパラメータ辞書と、引数のパラメータ辞書を
        /// マージして利用状況追跡システムのログ送信
        /// </summary>
        /// <param name="eventName">対象のイベント名</param>
        /// <param name="eventParamDictionary">ローカル環境のパラメータ辞書</param>
        private void SendCustomEvent(string eventName, Dictionary<string, object> eventParamDictionary)
        {
            // Same early exits as the single-argument overload: no service manager, or recording
            // not allowed in the current mode.
            if (this.serviceManager == IntPtr.Zero)
            {
                return;
            }

            // 保存チェック
            if (!IsContinueSaveTracking())
            {
                return;
            }

            // The registered factory's values are the defaults that the caller's local dictionary
            // is layered over.
            var gaParamDictionary = GetEventParamDictionary(eventName);
            var localParamDictionary = eventParamDictionary;
            // Concatenating defaults then local entries and keeping each key's last value lets
            // local values win: defaults {name:"page_view", page_title:"Top"} with local
            // {page_title:"Settings"} give {name:"page_view", page_title:"Settings"}; a local
            // "name" would likewise replace the registered one.
            var complementParamDictionary = gaParamDictionary.Concat(localParamDictionary)
                                                             .GroupBy(param => param.Key)
                                                             .ToDictionary(g => g.Key, g => g.Last().Value);
            if (complementParamDictionary == null)
            {
                return;
            }

            // Checked after the merge, so a local override of "name" that differs from eventName
            // is rejected here.
            if (!IsExistTargetEventName(complementParamDictionary, eventName))
            {
                throw new ArgumentException("対象のGAイベント名が送信パラメータに含まれていません");
            }

            TraceLogWrapper(complementParamDictionary, $"SendEvent Start.");

            // Shares the static lock with the other overload, so merged and plain events never run
            // the native send concurrently.
            lock (SendTrackerSyncObject)
            {
                // GoogleAnalyticsへの送信処理を起動
                SendTrackerWithParamTable(complementParamDictionary);

                TraceLogWrapper(complementParamDictionary, $"SendEvent End.");
            }
        }

        /// <summary>
        /// Google Analytics へのログ送信処理を行う
        /// </summary>
        /// <param name="gaParamDictionary">パラメータ辞書</param>
        /// <returns>true..処理実行成功; false..処理実行失敗</returns>
        private bool SendTrackerWithParamTable(IDictionary<string, object> gaParamDictionary)
        {
            // Both handles are needed: the tracker receives the tables and the service manager
            // dispatches them.
            if (this.serviceManager == IntPtr.Zero || this.tracker == IntPtr.Zero)
            {
                TraceLogWrapper(gaParamDictionary, $"Error! serviceManager or trackerHandle is IntPtr.Zero");
                return false;
            }

            // Both builders start as zero so the finally block can tell which ones were actually
            // created and must be deleted.
            var userpropBuilder = IntPtr.Zero;
            var parameterBuilder = IntPtr.Zero;
            try
            {
                TraceLogWrapper(gaParamDictionary, $"CreateUserPropetiesTable Start...");

                // ユーザープロパティテーブル
                userpropBuilder = this.CreateUserPropetiesTable();

                TraceLogWrapper(gaParamDictionary, $"CreateUserPropetiesTable End.");
                TraceLogWrapper(gaParamDictionary, $"CreateUserPropetiesTable DatabaseBuild Start...");

                // The builder is converted into the table form that SendTracker accepts; the
                // builder itself still has to be deleted afterwards.
                var userPropValueTable = this.appAnalyzeWrapper.DatabaseBuild(userpropBuilder);

                TraceLogWrapper(gaParamDictionary, $"CreateUserPropetiesTable DatabaseBuild End.");
                TraceLogWrapper(gaParamDictionary, $"CreateParamTable Start...");

                // パラメータテーブル
                parameterBuilder = this.CreateParamTable(gaParamDictionary);

                TraceLogWrapper(gaParamDictionary, $"CreateParamTable End.");
                TraceLogWrapper(gaParamDictionary, $"CreateParamTable DatabaseBuild Start...");

                // The event parameters go through the same build step as the user properties
                // before both tables are handed to the tracker.
                var parameterValueTable = this.appAnalyzeWrapper.DatabaseBuild(parameterBuilder);

                TraceLogWrapper(gaParamDictionary, $"CreateParamTable DatabaseBuild End.");
                TraceLogWrapper(gaParamDictionary, $"SendTracker Start...");

                // A true result means the SDK accepted the event; whether it is also transmitted
                // now depends on the send check below.
                if (this.appAnalyzeWrapper.SendTracker(this.tracker, parameterValueTable, userPropValueTable))
                {
                    TraceLogWrapper(gaParamDictionary, $"SendTracker End.");

                    // 送信制御チェック
                    if (IsContinueSendTracking())
                    {
                        // Dispatch is requested explicitly after each accepted event; the interval
                        // passed during loading is -1.
                        TraceLogWrapper(gaParamDictionary, $"Dispatch Start...");

                        // ディスパッチ実行
                        this.appAnalyzeWrapper.Dispatch(this.serviceManager);

                        TraceLogWrapper(gaParamDictionary, $"Dispatch End.");
                    }

                    // True is returned once SendTracker succeeds, even when the send check stops
                    // the dispatch, e.g. in FILE mode the event is recorded but not dispatched.
                    return true;
                }
                else
                {
                    TraceLogWrapper(gaParamDictionary, $"Error! SendTracker");
                    return false;
                }
            }
            finally
            {
                // The finally block frees both native builders whether the send succeeded, failed
                // or threw, so no builder outlives this call.
                if (userpropBuilder != IntPtr.Zero)
                {
                    TraceLogWrapper(gaParamDictionary, $"DeleteParameterBuilder(userpropBuilder) Start...");

                    // ユーザープロパティテーブル破棄
                    this.appAnalyzeWrapper.DeleteParameterBuilder(userpropBuilder);

                    TraceLogWrapper(gaParamDictionary, $"DeleteParameterBuilder(userpropBuilder) End.");
                }

                if (parameterBuilder != IntPtr.Zero)
                {
                    TraceLogWrapper(gaParamDictionary, $"DeleteParameterBuilder(parameterBuilder) Start...");

                    // パラメータテーブル破棄
                    this.appAnalyzeWrapper.DeleteParameterBuilder(parameterBuilder);

                    TraceLogWrapper(gaParamDictionary, $"DeleteParameterBuilder(parameterBuilder) End.");
                }
            }
        }

        /// <summary>
        /// 引数のディクショナリを元にパラメータテーブルを作成する。
        /// </summary>
        /// <param name="gaParamDictionary">パラメータ辞書</param>
        /// <returns>パラメータビルダー</returns>
        private IntPtr CreateParamTable(IDictionary<string, object> gaParamDictionary)
        {
            // Without a wrapper no builder can be made; zero is returned so the caller's finally
            // block has nothing to delete.
            if (this.appAnalyzeWrapper == null)
            {
                return IntPtr.Zero;
            }

            CrossModelHandler.TraceLog($"[GA4] CreateParamTable: appAnalyzeWrapper.CreateParameterBuilder()");
            var parameterBuilder = this.appAnalyzeWrapper.CreateParameterBuilder();
            // A zero builder is returned as-is and skips the parameter loop.
            if (parameterBuilder == IntPtr.Zero)
            {
                return IntPtr.Zero;
            }

            if (gaParamDictionary != null)
            {
                foreach (var paramData in gaParamDictionary)
                {
                    // Only two value types reach the SDK: non-empty strings and ulong numbers;
                    // anything else, e.g. an int 5 rather than 5UL, or a bool, is skipped without
                    // error.
                    if (paramData.Value is string)
                    {
                        // Empty strings are left out entirely rather than sent as empty values.
                        if (!string.IsNullOrEmpty(paramData.Value.ToString()))
                        {
                            CrossModelHandler.TraceLog($"[GA4] CreateParamTable: SetParameterBuilderString() Start... => key:{paramData.Key} / value:{paramData.Value}");
                            this.appAnalyzeWrapper.SetParameterBuilderString(parameterBuilder, paramData.Key, paramData.Value.ToString());
                            CrossModelHandler.TraceLog($"[GA4] CreateParamTable: SetParameterBuilderString() End => key:{paramData.Key} / value:{paramData.Value}");
                        }
                    }
                    else if (paramData.Value is ulong)
                    {
                        CrossModelHandler.TraceLog($"[GA4] CreateParamTable: SetParameterBuilderNumber() Start... => key:{paramData.Key} / value:{paramData.Value}");
                        // The unboxing cast is valid only because the type was checked to be
                        // exactly ulong just above.
                        this.appAnalyzeWrapper.SetParameterBuilderNumber(parameterBuilder, paramData.Key, (ulong)paramData.Value);
                        CrossModelHandler.TraceLog($"[GA4] CreateParamTable: SetParameterBuilderNumber() End => key:{paramData.Key} / value:{paramData.Value}");
                    }
                }
            }

            return parameterBuilder;
        }

        /// <summary>
        /// ユーザープロパティパラメータのテーブルを作成する。
        /// </summary>
        /// <returns>プロパティパラメータビルダー</returns>
        private IntPtr CreateUserPropetiesTable()
        {
            // Requires both the service manager and the wrapper, otherwise zero is returned and no
            // user properties are attached.
            if (this.serviceManager == IntPtr.Zero || this.appAnalyzeWrapper == null)
            {
                return IntPtr.Zero;
            }

            CrossModelHandler.TraceLog($"[GA4] CreateUserPropetiesTable: appAnalyzeWrapper.CreateParameterBuilder()");
            var userpropBuilder = this.appAnalyzeWrapper.CreateParameterBuilder();

            CrossModelHandler.TraceLog($"[GA4] CreateUserPropetiesTable: userPropDictionaryFunc.Invoke()");
            // The user-property factory is invoked on every send, so values such as a current
            // setting are read at send time.
            foreach (var complementParam in this.userPropDictionaryFunc.Invoke())
            {
                // Properties with null or empty values are omitted, matching the handling of empty
                // strings in CreateParamTable.
                if (!string.IsNullOrEmpty(complementParam.Value))
                {
                    CrossModelHandler.TraceLog($"[GA4] CreateUserPropetiesTable: SetParameterBuilderString() Start... => key:{complementParam.Key} / value:{complementParam.Value}");
                    this.appAnalyzeWrapper.SetParameterBuilderString(userpropBuilder, complementParam.Key, complementParam.Value);
                    CrossModelHandler.TraceLog($"[GA4] CreateUserPropetiesTable: SetParameterBuilderString() End => key:{complementParam.Key} / value:{complementParam.Value}");
                }
            }

            return userpropBuilder;
        }

        /// <summary>
        /// AppAnalyzeWrapper をロードする
        /// </summary>
        /// <param name="analyzeProhibitAreaLists">利用状況追跡を行わない国名リスト</param>
        /// <param name="gaMode">送信モード</param>
        /// <param name="folderPath">ログファイルパス</param>
        /// <param name="appVer">ユーザープロパティ(アプリバージョン)</param>
        /// <param name="userid">ユーザー ID</param>
        private void LoadAppAnalyzeWrapper(List<string> analyzeProhibitAreaLists, string gaMode, string folderPath, string appVer = null, string userid = null)
        {
            // The wrapper is wrapped by the logger factory, and the result is checked for null
            // before any native call is made.
            this.appAnalyzeWrapper = LoggerFactory.CreateAutoLogger(new AppAnalyzeWrapper());
            if (this.appAnalyzeWrapper == null)
            {
                return;
            }

            this.serviceManager = this.appAnalyzeWrapper.GetInstanceServiceManager();
            // Without a service manager nothing else can be configured, so the tracker handle
            // stays zero and IsCollectAvailable stays false.
            if (this.serviceManager == IntPtr.Zero)
            {
                return;
            }

            // Only the five known mode strings are accepted (exact, case-sensitive match);
            // anything else leaves the field at its DEFAULT initial value.
            if (gaMode == GaMode_Default || gaMode == GaMode_Send || gaMode == GaMode_File || gaMode == GaMode_None || gaMode == GaMode_SendDebug)
            {
                // The mode must be set before SetAgreementViaSDK below, which chooses opt-out and
                // license settings from this field.
                this.gaMode = gaMode;
            }

            // 初期化
            this.appAnalyzeWrapper.Initialize(this.serviceManager, folderPath, null, null, appVer, null);

            // 通信設定を指定する
            SetAgreementViaSDK(false);

            // ディスパッチ処理を呼び出して送信を行う時間間隔（ミリ秒）を指定する。
            this.appAnalyzeWrapper.SetDispatchInterval(this.serviceManager, -1);

            // 地域情報の取得許可状態を確認
            this.isCollectArea = IsGACollectArea(analyzeProhibitAreaLists);

            // SDKのログ取得設定を行う
            SetSDKLogSetting(folderPath, gaMode);

            // トラッカーの計測IDで指定された追跡を行う
            this.tracker = this.appAnalyzeWrapper.GetInstanceTracker(this.serviceManager, this.apisecret, this.measurementID, userid, IsDebugMode);
        }

        /// <summary>
        /// 通信の同意の設定を変更する
        /// </summary>
        /// <param name="isAgree">ユーザー同意フラグ</param>
        private void SetAgreementViaSDK(bool isAgree)
        {
            // Called with false during loading and with the user's choice later; only the DEFAULT
            // branch reads isAgree, the other modes always apply the same pair of settings.
            switch (this.gaMode)
            {
                // SEND enables tracking and the license regardless of consent.
                case GaMode_Send:
                    // オプトアウトOFF
                    SetOptoutSDK(false);
                    // ライセンス許諾ON
                    SetLicenseAgreementSDK(true);
                    break;

                // SENDDEBUG behaves like SEND and also sets IsDebugMode; because loading calls
                // this method before creating the tracker, the flag is already set when
                // GetInstanceTracker receives it. The flag is never reset here.
                case GaMode_SendDebug:
                    // オプトアウトOFF
                    SetOptoutSDK(false);
                    // ライセンス許諾ON
                    SetLicenseAgreementSDK(true);
                    // DebugMode(デバッグモード)ON
                    IsDebugMode = true;
                    break;

                // FILE allows recording (opt-out off) but keeps the license off;
                // IsContinueSendTracking also refuses dispatch for this mode.
                case GaMode_File:
                    // オプトアウトOFF
                    SetOptoutSDK(false);
                    // ライセンス許諾OFF
                    SetLicenseAgreementSDK(false);
                    break;

                // NONE switches tracking off completely: opt-out on and license off.
                case GaMode_None:
                    // オプトアウトON
                    SetOptoutSDK(true);
                    // ライセンス許諾OFF
                    SetLicenseAgreementSDK(false);
                    break;

                // DEFAULT follows the user's consent: agreement turns tracking and license on,
                // refusal turns both off.
                case GaMode_Default:
                    // 同意
                    if (isAgree)
                    {
                        SetOptoutSDK(false);
                        SetLicenseAgreementSDK(true);
                    }
                    // 不同意 
                    else
                    {
                        SetOptoutSDK(true);
                        SetLicenseAgreementSDK(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// 追跡情報の記録時、続けてよいかを呼び出し
        /// </summary>
        /// <returns>
        /// true..記録して良い; false..記録を行わない
        /// </returns>
        private bool IsContinueSaveTracking()
        {
            // In DEFAULT mode recording needs both a permitted region and user consent.
            if (this.gaMode == GaMode_Default)
            {
                if (this.isCollectArea && this.isCollectAgree)
                {
                    return true;
                }
            }
            else if (gaMode == GaMode_Send || gaMode == GaMode_SendDebug || gaMode == GaMode_File)
            {
                return true;
            }

            // Refusal also pushes opt-out on in the SDK, so a refused event re-asserts the off
            // state for this tracker.
            SetOptoutSDK(true);

            return false;
        }

        /// <summary>
        /// 追跡情報の送信時、続けてよいかを呼び出し
        /// </summary>
        /// <returns>
        /// true..送信する; false..送信しない
        /// </returns>
        private bool IsContinueSendTracking()
        {
            // The same DEFAULT rule as for recording: region permitted and consent given.
            if (this.gaMode == GaMode_Default)
            {
                if (this.isCollectArea && this.isCollectAgree)
                {
                    return true;
                }
            }
            else if (gaMode == GaMode_Send || gaMode == GaMode_SendDebug)
            {
                return true;
            }

            // A refused dispatch switches the license agreement off in the SDK.
            SetLicenseAgreementSDK(false);

            return false;
        }

        /// <summary>
        /// ユーザーの国が利用状況追跡を許可されているか。
        /// </summary>
        /// <param name="analyzeProhibitAreaLists">利用状況追跡を行わない国名リスト</param>
        /// <returns>利用状況追跡を収集の許可状態</returns>
        private bool IsGACollectArea(List<string> analyzeProhibitAreaLists)
        {
            // 制限リストがない場合はチェックせずに送信を許可
            if (analyzeProhibitAreaLists == null)
            {
                // With no restriction list, every region is accepted without querying the SDK.
                return true;
            }

            var userLocale = GetUserLocaleCountryCode();
            if (string.IsNullOrEmpty(userLocale))
            {
                // When the country cannot be determined, collection is refused even if the list is
                // empty.
                return false;
            }

            // The comparison is an exact string match against the two-letter code from
            // GetUserLocaleCountryCode, e.g. a list containing "DE" blocks a user whose region
            // resolves to "DE", but "de" in the list would not.
            if (analyzeProhibitAreaLists.Contains(userLocale))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 追跡情報収集の操作
        /// </summary>
        /// <param name="setFlag">true..ON; false..OFF</param>
        private void SetOptoutSDK(bool setFlag)
        {
            // Applies the opt-out flag only to the tracker identified by this handler's
            // measurement ID.
            this.appAnalyzeWrapper.SetOptOutSpecifyTracker(this.serviceManager, setFlag, this.measurementID);
        }

        /// <summary>
        /// ライセンスの許諾の操作
        /// </summary>
        /// <param name="setFlag">true..ON; false..OFF</param>
        private void SetLicenseAgreementSDK(bool setFlag)
        {
            // The current license state is read first so the SDK is written only when the value
            // actually changes.
            if (this.appAnalyzeWrapper.GetLicenseAgreement(this.serviceManager) != setFlag)
            {
                this.appAnalyzeWrapper.SetLicenseAgreement(this.serviceManager, setFlag);
            }
        }

        /// <summary>
        /// パラメータディクショナリに 'name' = name が存在するか確認する
        /// </summary>
        /// <param name="dict">パラメータディクショナリ</param>
        /// <param name="eventName">対象のイベント名</param>
        /// <returns>
        /// true..含まれている; false..含まれていない
        /// </returns>
        private bool IsExistTargetEventName(IDictionary<string, object> dict, string eventName)
        {
            // The check is strict: a missing key, a non-string value or any difference in text
            // (ordinal, case-sensitive) makes it fail.
            if (dict == null)
            {
                return false;
            }

            if (!dict.TryGetValue("name", out var name))
            {
                return false;
            }

            if (name is string)
            {
                if (eventName != name.ToString())
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// SDK動作ログの取得設定を行う
        /// </summary>
        /// <param name="logFilePath">各アプリケーションのログファイル保存先</param>
        /// <param name="gaMode">GA動作モード</param>
        private void SetSDKLogSetting(string logFilePath, string gaMode)
        {
            // 出力先が指定されていない場合は取得処理を終了
            if (string.IsNullOrEmpty(logFilePath))
            {
                // With no folder, the SDK's own log file is not configured at all.
                return;
            }

            // サービスマネージャにSDK動作ログの取得設定を行う
            var filePath = Path.Combine(logFilePath, "AppAnalyze4.log");
            // The SDK log goes to a fixed file name inside the given folder, the same folder
            // passed to Initialize.
            this.appAnalyzeWrapper.SetSDKLogFile(filePath);

            // ログレベルを指定する
            this.appAnalyzeWrapper.SetSDKLogLevel(LogLevel.Error);
        }

        /// <summary>
        /// Googleアナリティクスのイベント内容のトレースログを出力する
        /// </summary>
        /// <param name="gaParamDictionary">パラメータ辞書</param>
        /// <param name="message">メッセージ</param>
        private void TraceLogWrapper(IDictionary<string, object> gaParamDictionary, string message)
        {
            // Nothing is logged for a null dictionary or empty message.
            if (gaParamDictionary == null || string.IsNullOrEmpty(message))
            {
                return;
            }

            // Events without a "name" entry produce no trace line at all.
            if (gaParamDictionary.TryGetValue("name", out var eventName))
            {
                if (eventName is string s)
                {
                    // For the three view events the log also carries the page title and action,
                    // with "unknown" standing in for a missing key.
                    if (s == "page_view" || s == "popup_view" || s == "dialog_view")
                    {
                        var pageTitle = gaParamDictionary.TryGetValue("page_title", out var title) ? title.ToString() : "unknown";
                        var pageAction = gaParamDictionary.TryGetValue("page_action", out var action) ? action.ToString() : "unknown";
                        CrossModelHandler.TraceLog($"[GA4] eventName:{eventName} / screen:{pageTitle} / action:{pageAction} / message: {message}");
                        return;
                    }
                }

                // Any other event, including a non-string "name" value, is logged with the name
                // and message only.
                CrossModelHandler.TraceLog($"[GA4] eventName:{eventName} / message: {message}");
            }
        }

        #endregion // private methods
    }
}
