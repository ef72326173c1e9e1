/*
 * Registers five actions to run when the application closes, and implements three of them: ALM
 * collection and sending, GA event sending, and a log of installer results. The static stopwatch
 * links registration to the ALM action. RegisterCloseProcess starts it and CollectAndSendAlm stops
 * it to report SetupTime, so registration must happen before that action runs. The other two
 * registered actions hand off to handlers that delete downloaded files and stop packet capture.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.AppModel.ALM;
using Selnevel.IJ.EvleBex.WPF.AppModel.CoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;

namespace Selnevel.IJ.EvleBex.WPF.AppModel
{
    /// <summary>
    /// MSetup終了時の終了処理を登録する。
    /// </summary>
    public static class EvleBexCloseProcesses
    {
        /// <summary>
        /// Shared static state that is never reset, so a second RegisterCloseProcess call resumes
        /// the existing count instead of restarting it.
        /// </summary>
        private static Stopwatch sw = new Stopwatch();

        /// <summary>
        /// 終了処理を登録する。
        /// </summary>
        public static void RegisterCloseProcess()
        {
            // Timing begins at registration. SetupTime therefore covers the span from here until
            // the ALM close action stops the watch.
            sw.Start();
            // Each call is wrapped in a lambda, so nothing runs until AppCloseProcessor executes
            // the registered process.
            AppCloseProcessor.RegistProcess(() => CollectAndSendAlm());
            AppCloseProcessor.RegistProcess(() => CollectAndSendGa());
            AppCloseProcessor.RegistProcess(() => CollectAppInstallLog());
            AppCloseProcessor.RegistProcess(() => EvleBexDLSrcDstMakeHandler.DeleteDLFile());
            AppCloseProcessor.RegistProcess(() => CrossModelHandler.StopPacketCapture());
        }

        /// <summary>
        /// ALMを収集し送信する。
        /// </summary>
        private static void CollectAndSendAlm()
        {
            sw.Stop();
            // The cast truncates toward zero, so 125.9 elapsed seconds is sent as 125.
            EvleBexAlmUsageInfo.CreateAndUpdate(EvleBexAlmTags.SetupTime, (uint)sw.Elapsed.TotalSeconds);
            // Local time with its UTC offset (for example ending in +09:00), formatted with the
            // invariant culture so the user's calendar settings cannot change the text.
            EvleBexAlmUsageInfo.CreateAndUpdate(EvleBexAlmTags.InstallDate, DateTime.Now.ToString(@"yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture));
            // Only the most recently stored ISendDataInfo counts. With none stored, consent falls
            // back to false and the library path to null.
            var appsInfo = StorageFactory.GetSharedInstanceAsReadOnly<ISendDataInfo>().ListAllAsReadOnly().LastOrDefault();
            CrossModelHandler.SetIsAgreeSendALM(appsInfo?.IsAgreeSendALM ?? false);
            CrossModelHandler.SetAlmLibPath(appsInfo?.AlmLibPath);
            // Runs only after the consent flag and library path have been passed to
            // CrossModelHandler.
            CrossModelHandler.CollectAndSendAlm();
        }

        /// <summary>
        /// GAを収集し送信する。
        /// </summary>
        private static void CollectAndSendGa()
        {
            // A quit from a SmartGS screen adds the sgs_appclose event ahead of the pageview and
            // setupend events that every close sends.
            if (IsSmartGSCanceled())
            {
                CrossModelHandler.CollectAndSendGaEvent(ViewModel.Properties.ViewModelConstants.Eventname_sgs_appclose);
            }
            CrossModelHandler.CollectAndSendGaEvent(ViewModel.Properties.ViewModelConstants.Eventname_pageview);
            CrossModelHandler.CollectAndSendGaEvent(ViewModel.Properties.ViewModelConstants.Eventname_setupend);

            var timer = new Stopwatch();
            timer.Start();
            // Polls without sleeping until no analytics sends remain or the elapsed milliseconds
            // exceed AppAnalyzeSendTimeout. Sends still pending after the timeout are not waited
            // for.
            while (CrossModelHandler.IsAppAnalyzeSendRemains())
            {
                if (timer.ElapsedMilliseconds > Properties.AppModelSettings.AppAnalyzeSendTimeout)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// SmartGS処理が中止されたかを判定する。
        /// </summary>
        private static bool IsSmartGSCanceled()
        {
            // Only the last activity is examined. An empty history gives null here, and the ?.
            // checks then return false.
            var activity = ActivityHistory.LastAsClone;
            if (activity?.ViewModelName == "SmartGSViewModel" || activity?.ViewModelName == "SmartGSViaUsbViewModel")
            {
                if (activity.ExecutedCommandList.Count > 0)
                {
                    // Only the final executed command matters. A null entry makes ?. yield null,
                    // and the comparison is then false.
                    if (activity.ExecutedCommandList.Last()?.CommandName == "DefaultQuitButtonCommand")
                    {
                        return true;
                    }
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// アプリケーションのインストール結果を収集しログを出力します。
        /// </summary>
        private static void CollectAppInstallLog()
        {
            // Writes one trace line per stored result, for example "[ID] result:Failed /
            // IsNeedReboot:NeedReboot". Empty storage logs nothing.
            foreach (var result in StorageFactory.GetSharedInstanceAsReadOnly<IInstaller>().ListAllAsReadOnly())
            {
                CrossModelHandler.TraceLog(string.Format(
                    CultureInfo.InvariantCulture,
                    @"[{0}] result:{1} / IsNeedReboot:{2}",
                    result.AppID,
                    result.IsSuccess ? "Success" : "Failed",
                    result.IsNeedReboot ? "NeedReboot" : "NoNeed"));
            }
            // Driver installer results are logged in the same format as app results.
            foreach (var drvresult in StorageFactory.GetSharedInstanceAsReadOnly<IDrvInstaller>().ListAllAsReadOnly())
            {
                CrossModelHandler.TraceLog(string.Format(
                    CultureInfo.InvariantCulture,
                    @"[{0}] result:{1} / IsNeedReboot:{2}",
                    drvresult.AppID,
                    drvresult.IsSuccess ? "Success" : "Failed",
                    drvresult.IsNeedReboot ? "NeedReboot" : "NoNeed"));
            }
        }
    }
}
