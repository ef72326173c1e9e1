/*
 * Acts as a static switchboard through which setup code reaches host-supplied handlers for ALM
 * usage reporting, app analytics, packet logging and tracing. The host installs handlers through
 * the Initialize methods. Until it does, each forwarding call finds a null handler and does
 * nothing. Analytics sends and the packet-capture start are queued with Task.Run and not awaited,
 * so they return at once, run in no guaranteed order, and never pass their exceptions back to the
 * caller. ALM tag values are not held here; they go to UsageInfoCollector, which also keeps the
 * list of tags reset at setup start.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility.ICrossModel;

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// 他モデルとの通信を扱う
    /// </summary>
    public static class CrossModelHandler
    {
        #region A.L.M

        /// <summary>
        /// Null until InitializeAlm or InitializeAlmHandler runs; every ALM forwarding method skips
        /// the call while it is null.
        /// </summary>
        public static IAlmHandler AlmHandler { get; private set; }

        #endregion A.L.M

        #region GA

        public static IAppAnalyzeHandler AppAnalyzeHandler { get; private set; }

        #endregion GA

        /// <summary>
        /// Unlike the other handlers, this one may be set to null, which turns both capture calls
        /// into no-ops.
        /// </summary>
        public static IPacketLogger PacketLogger { get; private set; }

        /// <summary>
        /// The last capture start, which StopPacketCapture waits for
        /// </summary>
        private static Task packetCaptureStartTask = Task.CompletedTask;

        #region A.L.M

        #region 初期化
        /// <summary>
        /// A.L.M送信処理のinitializeメソッドを行う
        /// </summary>
        /// <param name="almHandler">IAlmHandler</param>
        /// <param name="resetOnSetupStartList">Setup起動時にリセットするALM項目のリスト</param>
        public static void InitializeAlm(IAlmHandler almHandler, IReadOnlyList<string> resetOnSetupStartList)
        {
            // The handler is set first, so a null handler throws ArgumentNullException before the
            // reset list is touched.
            InitializeAlmHandler(almHandler);
            InitializeAlmResetList(resetOnSetupStartList);
        }
        #endregion

        #region A.L.M送信処理の初期化
        /// <summary>
        /// A.L.M送信処理のinitializeメソッドを行う
        /// </summary>
        /// <param name="almHandler">IAlmHandler</param>
        public static void InitializeAlmHandler(IAlmHandler almHandler)
        {
            // Null is rejected rather than stored, so an installed handler can be replaced but
            // never cleared.
            IAlmHandler newAlmHandler = almHandler ?? throw new ArgumentNullException(nameof(almHandler));

            AlmHandler = newAlmHandler;
        }
        #endregion

        #region A.L.Mの送信時にリセットする項目の初期化
        /// <summary>
        /// ALM送信時にリセットする項目のリストを渡し、初期化する<br/>
        /// </summary>
        /// <param name="resetOnSetupStartList">Setup起動時にリセットするALM項目のリスト</param>
        public static void InitializeAlmResetList(IReadOnlyList<string> resetOnSetupStartList)
        {
            // Stored as given, including null; a null list makes ResetAlmOnSetupStart do nothing.
            UsageInfoCollector.ResetOnSetupStartList = resetOnSetupStartList;
        }
        #endregion

        #region ALM送信
        /// <summary>
        /// A.L.Mを送信を行う
        /// </summary>
        public static void CollectAndSendAlm()
        {
            AlmHandler?.CollectAndSendAlm();
        }
        #endregion

        #region ALM Setup起動時の項目リセット
        /// <summary>
        /// A.L.MのSetup起動時にリセットを行う
        /// </summary>
        public static void ResetAlmOnSetupStart()
        {
            // Only values already collected whose tag appears in the list from
            // InitializeAlmResetList are reset.
            UsageInfoCollector.ResetOnSetupStart();
        }
        #endregion
        #endregion

        #region GA

        #region Appアナライズ送信処理の初期化
        /// <summary>
        /// Appアナライズ送信のハンドルの初期化
        /// </summary>
        /// <param name="appAnalyzeHandler">IAppAnalyzeHandler</param>
        public static void InitializeAppAnalyzeHandler(IAppAnalyzeHandler appAnalyzeHandler)
        {
            // Same null rule as InitializeAlmHandler.
            IAppAnalyzeHandler newAppAnalyzeHandler = appAnalyzeHandler ?? throw new ArgumentNullException(nameof(appAnalyzeHandler));

            AppAnalyzeHandler = newAppAnalyzeHandler;
        }
        #endregion

        #region アプリケーション使用状況データ送信同意／ 拒否の制御
        /// <summary>
        /// アプリケーション使用状況データ送信同意／ 拒否の制御
        /// </summary>
        /// <param name="isAgree">同意の場合はtrue、拒絶の場合はFalse</param>
        public static void SetAppAnalyzeAgreement(bool isAgree)
        {
            // The agreement is not stored here, so it reaches only the handler installed at the
            // time of this call.
            AppAnalyzeHandler?.SetAppAnalyzeAgreement(isAgree);
        }

        /// <summary>
        /// ユーザーの国コードを取得する
        /// </summary>
        /// <returns>国コード（ハンドラ未設定時は空文字）</returns>
        public static string GetUserLocaleCountryCode()
        {
            return AppAnalyzeHandler?.GetUserLocaleCountryCode() ?? string.Empty;
        }
        #endregion

        #region アプリケーション使用状況データ送信
        /// <summary>
        /// Number of queued sends whose task has not finished yet.
        /// </summary>
        private static int appAnalyzeSendCount;

        /// <summary>
        /// アプリケーション使用状況データ送信（イベント）
        /// </summary>
        /// <param name="eventType">イベントの種類</param>
        public static void CollectAndSendEvent(string eventType)
        {
            CollectAndSendGaEvent(eventType);
        }

        /// <summary>
        /// アプリケーション使用状況データ送信（イベント）
        /// </summary>
        /// <param name="eventName">イベント名</param>
        /// <param name="eventParamDictionary">イベントパラメータ（登録済みの値より優先）</param>
        public static void CollectAndSendGaEvent(string eventName, Dictionary<string, object> eventParamDictionary = null)
        {
            // The lambda reads AppAnalyzeHandler when the task runs, not when this method is
            // called, so a handler installed or replaced in between is the one used.
            Interlocked.Increment(ref appAnalyzeSendCount);
            _ = Task.Run(() =>
            {
                try
                {
                    if (eventParamDictionary == null) AppAnalyzeHandler?.CollectAndSendEvent(eventName);
                    else AppAnalyzeHandler?.CollectAndSendEvent(eventName, eventParamDictionary);
                }
                finally
                {
                    Interlocked.Decrement(ref appAnalyzeSendCount);
                }
            });
        }

        /// <summary>
        /// 送信待ちのアプリケーション使用状況データが残っているか
        /// </summary>
        public static bool IsAppAnalyzeSendRemains()
        {
            return Volatile.Read(ref appAnalyzeSendCount) > 0;
        }
        #endregion

        #endregion

        #region A.L.M

        /// <summary>
        /// A.L.Mの送信するUsageInfoを記録する
        /// </summary>
        /// <param name="usageInfo">ALMに渡すUsageInfo</param>
        public static void CollectAlmTagValue(UsageInfo usageInfo)
        {
            UsageInfoCollector.Collect(usageInfo);
        }

        #endregion

        #region A.L.M

        #region  ALM送信用ライブラリパスの設定

        /// <summary>
        /// A.L.M送信用DLLのパス設定
        /// </summary>
        /// <param name="dllPath">A.L.M送信用ライブラリのパス</param>
        public static void SetAlmLibPath(string dllPath)
        {
            // Forwarded only when AlmHandler is set; the path is not kept here for a handler
            // installed later.
            AlmHandler?.SetDllPath(dllPath);
        }

        #endregion

        #region A.L.Mの送信の同意の制御

        /// <summary>
        /// （A.L.M送信用DLLに対して）A.L.Mの送信の同意／ 拒否を制御
        /// </summary>
        /// <param name="isAgreeSendALM">同意の場合はtrue、拒絶の場合はFalse</param>
        public static void SetIsAgreeSendALM(bool isAgreeSendALM)
        {
            AlmHandler?.SetIsAgreeSendALM(isAgreeSendALM);
        }
        #endregion

        #endregion

        #region 通信のログを記録する機能
        /// <summary>
        /// 通信のログ記録処理の初期化
        /// </summary>
        /// <param name="packetLogger">IPacketLogger</param>
        public static void InitializePacketLogger(IPacketLogger packetLogger)
        {
            PacketLogger = packetLogger;
        }

        /// <summary>
        /// 通信のログを記録開始
        /// </summary>
        public static void StartPacketCapture()
        {
            // CaptureStart runs on a pool thread and this method returns before capture has begun,
            // whereas StopPacketCapture calls CaptureStop on the calling thread.
            packetCaptureStartTask = Task.Run(() => { PacketLogger?.CaptureStart(); });
        }

        /// <summary>
        /// 通信のログを記録停止
        /// </summary>
        public static void StopPacketCapture()
        {
            packetCaptureStartTask.ContinueWith(_ => { }).Wait();
            PacketLogger?.CaptureStop();
        }
        #endregion

        #region Logに対するトレース
        public static void TraceLog(string logMessage, [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null)
        {
            // Passing callerName and callerFilePath on explicitly keeps the original caller's
            // member and file in the log instead of this method's; before
            // LoggerFactory.Initialize, GetLogger returns null and nothing is logged.
            LoggerFactory.GetLogger()?.TraceLog(logMessage, callerName, callerFilePath);
        }
        #endregion
    }
}
