/*
 * Reads and writes printer state during setup by sending lists of tags to the printer and turning
 * the returned values into answers. Each public method picks its tags, builds timing settings with
 * GetIvecSettingInfo or GetIvecSettingInfoSGS, and passes both to a private Get or Set helper.
 * Each helper gets a fresh handler from GetIvecHandler, which chooses the USB or network path from
 * the runtime type of TargetPrinter. TargetPrinter therefore has to be set before any of these
 * methods is called. Results become bool or nullable bool values, where null means the value could
 * not be read or was not one of the known values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.CoreHandlers.IvecHandler;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// プリンタ通信サービスを提供するサービスクラスです。
    /// </summary>
    public class PrinterCommunicationService : ServiceBase, IPrinterCommunicationService
    {
        /// <summary>
        /// PU2 DLLラッパー
        /// </summary>
        private readonly ICnmpu2Wrapper cnmpu2wapper;

        /// <summary>
        /// PU3 DLLラッパー
        /// </summary>
        private readonly ICnmpu3Wrapper cnmpu3wapper;

        /// <summary>
        /// IVEC DLLラッパー
        /// </summary>
        private readonly ICnclxmlWrapper cnclxmlWapper;

        /// <summary>
        /// Takes the first object of each wrapper type from the list. FirstOrDefault gives null
        /// when a type is absent.
        /// </summary>
        public PrinterCommunicationService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            this.cnmpu2wapper = dllWrapperList.FirstOrDefault(d => d is ICnmpu2Wrapper) as ICnmpu2Wrapper;
            this.cnmpu3wapper = dllWrapperList.FirstOrDefault(d => d is ICnmpu3Wrapper) as ICnmpu3Wrapper;
            this.cnclxmlWapper = dllWrapperList.FirstOrDefault(d => d is ICnclxmlWrapper) as ICnclxmlWrapper;

            // Each wrapper field is replaced by what LoggerFactory.CreateAutoLogger returns for
            // it. Every handler built later by GetIvecHandler receives these returned objects, not
            // the raw entries of the list.
            this.cnmpu2wapper = LoggerFactory.CreateAutoLogger(this.cnmpu2wapper);
            this.cnmpu3wapper = LoggerFactory.CreateAutoLogger(this.cnmpu3wapper);
            this.cnclxmlWapper = LoggerFactory.CreateAutoLogger(this.cnclxmlWapper);
        }

        /// <summary>
        /// 通信対象のプリンタ
        /// </summary>
        public IPrinter TargetPrinter { get; set; }
        #region notify device error
        /// <summary>
        /// デバイスの通知対象のエラーチェック。
        /// 対象となるエラー：初期設定未完了エラー
        /// </summary>
        /// <param name="isSkipNotifyError">エラー通知の失敗を無視（エラーとしない）</param>
        /// <param name="previousSupportCode">前回のサポートコードの値</param>
        /// <param name="tagResultPairs">現在のサポートコードとPDRの値</param>
        /// <returns>対象のエラーがある場合:true、それ以外の場合:false</returns>
        public bool IsNotifyDeviceError(bool isSkipNotifyError, string previousSupportCode, out Dictionary<string, string> tagResultPairs)
        {
            // Assigned first so the finally block can add to it on every exit path. It stays empty
            // when no read ever succeeded.
            tagResultPairs = new Dictionary<string, string>();

            //nullはIvec通信失敗、空文字は取得できたけど設定されていない。
            string currentSupportCode = null;
            string pdrValue = null;
            bool isEverCompleteProcess = false;

            try
            {
                // The three tags are requested together on each pass, so the setup mode, support
                // code and PDR always come from the same read.
                var targetList = new List<string>()
                {
                    CoreConstants.IvecTagInitialSetupMode,
                    CoreConstants.IvecTagCurrentSupportCode_Print,
                    CoreConstants.IvecTagPDR,
                };

                // Normal, non-SmartGS timing is used for every read inside this retry loop.
                var ivecSettingInfo = GetIvecSettingInfo();

                // Repeats until a decision is reached. The loop breaks after the pass with i == 2,
                // so there are at most three passes, or fewer if IvecNotifyErrorTryCount is
                // smaller. No wait follows the last pass.
                for (int i = 0; i < CoreConstants.IvecNotifyErrorTryCount; i++)
                {
                    Dictionary<string, List<string>> readDataListWithIvecTag;

                    if (GetPrintServiceStatus(targetList, out readDataListWithIvecTag, ivecSettingInfo))
                    {
                        // Set before any check. A later failed pass still leaves the values from
                        // the last successful read to be reported, and the read is counted in the
                        // final return value.
                        isEverCompleteProcess = true;
                        List<string> initialSetupResult, supportCodeResult, pdrResult;
                        readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInitialSetupMode, out initialSetupResult);
                        readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagCurrentSupportCode_Print, out supportCodeResult);
                        readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagPDR, out pdrResult);

                        // An empty value list gives null here, the same value used when
                        // communication fails.
                        currentSupportCode = supportCodeResult?.FirstOrDefault();
                        pdrValue = pdrResult?.FirstOrDefault();

                        // Finished setup, or a skip, ends the check at once with no error, even if
                        // the support code changed.
                        if (IsCompleteInitSetup(initialSetupResult?.FirstOrDefault(), currentSupportCode, isSkipNotifyError))
                        {
                            return false;
                        }

                        // This is an ordinal string comparison. For example, a previous code of
                        // null and a current code of "1000" count as a change, so an error is
                        // reported at once.
                        if (previousSupportCode != currentSupportCode)
                        {
                            return true;
                        }
                    }

                    if (i == 2)
                    {
                        break;
                    }
                    Thread.Sleep(CoreConstants.IvecRetryWaitTime);
                }

                // Reached when every pass either failed or read an unchanged support code while
                // setup was not finished. The result is true if at least one read succeeded, so an
                // unchanged non-empty code still counts as an error. It is false only when all
                // reads failed.
                return isEverCompleteProcess;
            }
            finally
            {
                // Runs after the return value is fixed, so callers get the last support code and
                // PDR that were read whichever answer is returned.
                if (isEverCompleteProcess)
                {
                    tagResultPairs.Add(CoreConstants.IvecTagCurrentSupportCode_Print, currentSupportCode);
                    tagResultPairs.Add(CoreConstants.IvecTagPDR, pdrValue);
                }
            }
        }
        #endregion

        #region SmartGS
        /// <summary>
        /// SmartGSServiceのIsSmartGSReceiveProcessSuccessの判定で利用するデータを取得する
        /// </summary>
        /// <param name="readDataListWithIvecTag">取得状況データ</param>
        /// <returns>取得結果</returns>
        public virtual bool GetDeviceServiceBeforeSmartGS(out Dictionary<string, List<string>> readDataListWithIvecTag)
        {
            // Reads printer setup and main status through the device-service status request, not
            // the print-service one used for the support code.
            var targetList = new List<string>()
            {
                CoreConstants.IvecTagPrinterSetup,
                CoreConstants.IvecTagMainStatus
            };
            // SmartGS timing, where PU2 and PU3 each have their own try count.
            var ivecSettingInfo = GetIvecSettingInfoSGS();

            // SmartGSService.IsSmartGSReceiveProcessSuccess is handed to the handler as its
            // filter, which is the extra success condition described for the filter parameter
            // below.
            if (!GetDeviceServiceStatus(targetList, out readDataListWithIvecTag, ivecSettingInfo, SmartGSService.IsSmartGSReceiveProcessSuccess))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// PDRを取得する。
        /// </summary>
        /// <returns>PDR。取得失敗時はNull</returns>
        public virtual string GetPDR()
        {
            var targetList = new List<string>()
            {
                CoreConstants.IvecTagPDR,
            };

            // This is a single read with no retry loop of its own. Any retries are the ones set in
            // the settings object.
            var ivecSettingInfo = GetIvecSettingInfo();

            string pdr = null;
            Dictionary<string, List<string>> readDataListWithIvecTag;

            if (GetPrintServiceStatus(targetList, out readDataListWithIvecTag, ivecSettingInfo))
            {
                List<string> pdrResult;
                readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagPDR, out pdrResult);
                // pdr stays null when the read fails. An empty value list also yields null.
                pdr = pdrResult?.FirstOrDefault();
            }

            return pdr;
        }
        #endregion

        #region SmartGS+AirPrint
        /// <summary>
        /// プリンタ本体の自動Rom更新設定の設定済フラグ取得（Smart_GSで表示する用）
        /// 対象となるプリンタ
        ///   PU205ベース：TR45x、TR55x、GX 全機種
        /// </summary>
        /// <returns>true:設定済み false;未設定</returns>
        public bool? IsNeedSettingAutoRomUpdate()
        {
            var tagResultPairs = new Dictionary<string, string>();
            // A failed read, a missing tag and an unknown value all end in null, so callers can
            // tell "cannot say" apart from true and false.
            var result = GetDeviceServiceAutoRomUpdate(out tagResultPairs);

            string tagValue;
            if (result && tagResultPairs.TryGetValue(CoreConstants.IvecTagAutoPrinterRomUpdate, out tagValue))
            {
                // Only the not-set value returns true. An explicit ON or OFF both count as already
                // set and return false.
                if (tagValue == CoreConstants.IvecTagParam_AutoRomUpdate_NotSet)
                {
                    return true;
                }
                else if (tagValue == CoreConstants.IvecTagParam_AutoRomUpdate_ON)
                {
                    return false;
                }
                else if (tagValue == CoreConstants.IvecTagParam_AutoRomUpdate_OFF)
                {
                    return false;
                }
                else
                {
                    return null;
                }
            }

            return null;
        }
        #endregion

        #region SmartGS+AirPrint
        /// <summary>
        /// プリンタ本体の自動Rom更新を設定する
        /// 対象となるプリンタ
        ///   PU205ベース：TR45x、TR55x
        /// </summary>
        /// <param name="isEnable">本体の自動Rom更新の有効・無効</param>
        /// <returns>true:成功 false;失敗</returns>
        public bool SetConfigurationAutoRomUpdate(bool isEnable)
        {
            var ivecSettingInfo = GetIvecSettingInfo();
            // Maps the flag to the ON or OFF parameter, the same constants
            // IsNeedSettingAutoRomUpdate compares against after a read.
            var setParam = isEnable
                ? CoreConstants.IvecTagParam_AutoRomUpdate_ON
                : CoreConstants.IvecTagParam_AutoRomUpdate_OFF;
            // Returns the handler's success flag. The new value is not read back here.
            var result = SetDeviceConfiguration(CoreConstants.IvecTagParamAutoPrinterRomUpdate, setParam, ivecSettingInfo);
            if (result)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region AirPrint
        /// <summary>
        /// Capability（Printer_Setup系）を取得する
        /// </summary>
        /// <param name="tagResultPairs">取得状況データ</param>
        /// <returns>取得結果</returns>
        public bool GetDeviceServiceCapability(out Dictionary<string, bool> tagResultPairs)
        {
            // Asks about these three features. The result maps each tag to a bool rather than to
            // read values.
            var targetList = new List<string>()
            {
                CoreConstants.IvecTagPrinterSetup,
                CoreConstants.IvecTagAutoPrinterRomUpdate,
                CoreConstants.IvecTagSubscriptionState
            };
            var ivecSettingInfo = GetIvecSettingInfo();

            // On failure, tagResultPairs holds whatever the handler assigned to its out argument.
            if (!GetDeviceCapability(targetList, out tagResultPairs, ivecSettingInfo))
            {
                return false;
            }

            return true;
        }
        #endregion

        #region AirPrint
        /// <summary>
        /// Off Subscription Id Activation の実行状態チェック
        /// 対象となるプリンタ
        ///   AirPrint機体全般
        /// </summary>
        /// <returns>Off Subscription Id Activation の実行状態</returns>
        public bool? IsNeedSubScriptionActivate()
        {
            var tagResultPairs = new Dictionary<string, string>();
            // The inner method returns true whenever the tag is present, even with no value, so
            // the checks below still choose between true, false and null.
            var IsResult = GetDeviceServiceSubScriptionState(out tagResultPairs);
            if (IsResult)
            {
                string tagValue = string.Empty;
                // The ?. together with == true treats a null dictionary the same as a missing tag.
                // Inactive means activation is needed and returns true. Active returns false. Any
                // other value falls through to null.
                if (tagResultPairs?.TryGetValue(CoreConstants.IvecTagSubscriptionState, out tagValue) == true)
                {
                    if (tagValue == CoreConstants.IvecTagParam_SubScription_Inactive)
                    {
                        return true;
                    }
                    else if (tagValue == CoreConstants.IvecTagParam_SubScription_Active)
                    {
                        return false;
                    }
                }
            }

            return null;
        }
        #endregion

        #region private method
        /// <summary>
        /// プリンタの自動Rom更新設定の現在値を取得する
        /// 対象となるプリンタ
        ///   PU205ベース：TR45x、TR55x、GX 全機種
        /// </summary>
        /// <param name="tagResultPairs">タグと値のペアデータ</param>
        /// <returns>true:成功 false;失敗</returns>
        private bool GetDeviceServiceAutoRomUpdate(out Dictionary<string, string> tagResultPairs)
        {
            // Reads through the device configuration request, unlike the subscription state, which
            // uses the device status request.
            tagResultPairs = new Dictionary<string, string>();
            string result = null;
            var targetList = new List<string>()
            {
                CoreConstants.IvecTagAutoPrinterRomUpdate
            };

            var ivecSettingInfo = GetIvecSettingInfo();

            Dictionary<string, List<string>> tmpReadDataListWithIvecTag;
            if (GetDeviceConfiguration(targetList, out tmpReadDataListWithIvecTag, ivecSettingInfo))
            {
                List<string> targetResult;
                // Success requires the tag to be in the reply. A present tag with an empty value
                // list still returns true, with a null value stored.
                if (tmpReadDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagAutoPrinterRomUpdate, out targetResult))
                {
                    result = targetResult.FirstOrDefault();
                    tagResultPairs.Add(CoreConstants.IvecTagAutoPrinterRomUpdate, result);
                    return true;
                }
                else
                {
                    // Both failure branches only write a trace and then return false, leaving the
                    // dictionary empty.
                    CrossModelHandler.TraceLog("GetDeviceServiceAutoRomUpdate: auto_printer_rom_update is not exist.");
                }
            }
            else
            {
                CrossModelHandler.TraceLog("GetDeviceServiceAutoRomUpdate: Failed Ivec Communication.");
            }

            return false;
        }

        /// <summary>
        /// Subscription Id Activation の実行状態チェック
        /// 対象となるプリンタ
        ///   AirPrint機体全般
        /// </summary>
        /// <param name="tagResultPairs">タグと値のペアデータ</param>
        /// <returns>Subscription Id Activation の実行状態</returns>
        private bool GetDeviceServiceSubScriptionState(out Dictionary<string, string> tagResultPairs)
        {
            tagResultPairs = new Dictionary<string, string>();
            string result = null;
            var targetList = new List<string>()
            {
                CoreConstants.IvecTagSubscriptionState
            };

            var ivecSettingInfo = GetIvecSettingInfo();

            Dictionary<string, List<string>> tmpReadDataListWithIvecTag;
            if (GetDeviceServiceStatus(targetList, out tmpReadDataListWithIvecTag, ivecSettingInfo))
            {
                List<string> targetResult;
                // Same pattern as GetDeviceServiceAutoRomUpdate: a present tag gives true,
                // possibly with a null value from the ?. chain.
                if (tmpReadDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagSubscriptionState, out targetResult))
                {
                    result = targetResult?.FirstOrDefault();
                    tagResultPairs.Add(CoreConstants.IvecTagSubscriptionState, result);
                    return true;
                }
                else
                {
                    CrossModelHandler.TraceLog("GetDeviceServiceSubScriptionState: targetParam is not exist.");
                }
            }
            else
            {
                CrossModelHandler.TraceLog("GetDeviceServiceSubScriptionState: Failed Ivec Communication.");
            }

            return false;
        }

        /// <summary>
        /// デバイスからCapability（Printer_Setup系）情報を取得する
        /// </summary>
        /// <param name="ivecTagList">ivecタグ</param>
        /// <param name="readDataListWithIvecTag">取得状況データ</param>
        /// <param name="ivecSettingInfo">Ivec設定データ</param>
        /// <returns>true:成功 false;失敗</returns>
        private bool GetDeviceCapability(List<string> ivecTagList, out Dictionary<string, bool> readDataListWithIvecTag, IIvecSettingInfo ivecSettingInfo)
        {
            // Capability results come back as one bool per requested tag.
            var ivecHandler = GetIvecHandler(ivecSettingInfo);

            if (!ivecHandler.GetDeviceServiceCapability(ivecTagList, out readDataListWithIvecTag))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// デバイスから設定情報を取得する
        /// </summary>
        /// <param name="ivecTagList">ivecタグ</param>
        /// <param name="readDataListWithIvecTag">取得状況データ</param>
        /// <param name="ivecSettingInfo">Ivec設定データ</param>
        /// <param name="filter">成功判定の追加条件(Null時はIvec通信のみで判定)</param>
        /// <returns>true:成功 false;失敗</returns>
        private bool GetDeviceConfiguration(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, IIvecSettingInfo ivecSettingInfo, System.Predicate<Dictionary<string, List<string>>> filter = null)
        {
            // With a null filter, success depends only on communication, as the filter parameter's
            // description states.
            var ivecHandler = GetIvecHandler(ivecSettingInfo);

            if (!ivecHandler.GetDeviceServiceConfiguration(ivecTagList, out readDataListWithIvecTag, filter))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// デバイスから受け取った設定情報を設定する
        /// </summary>
        /// <param name="tagName">設定対象のtagName</param>
        /// <param name="param">設定対象の値</param>
        /// <param name="ivecSettingInfo">Ivec設定データ</param>
        /// <returns>true:成功 false;失敗</returns>
        private bool SetDeviceConfiguration(string tagName, string param, IIvecSettingInfo ivecSettingInfo)
        {
            // Sends a single tag and value pair. The handler's result is passed on with nothing
            // added.
            var ivecHandler = GetIvecHandler(ivecSettingInfo);

            if (!ivecHandler.SetDeviceServiceConfiguration(tagName, param))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shared by the SmartGS pre-check and the subscription check. The optional filter is
        /// passed on unchanged.
        /// </summary>
        private bool GetDeviceServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, IIvecSettingInfo ivecSettingInfo, System.Predicate<Dictionary<string, List<string>>> filter = null)
        {
            readDataListWithIvecTag = new Dictionary<string, List<string>>();

            var ivecHandler = GetIvecHandler(ivecSettingInfo);

            if (!ivecHandler.GetDeviceServiceStatus(ivecTagList, out readDataListWithIvecTag, filter))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same shape as GetDeviceServiceStatus, but uses the handler's print-service status
        /// request. It serves the support code and PDR reads.
        /// </summary>
        private bool GetPrintServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, IIvecSettingInfo ivecSettingInfo, System.Predicate<Dictionary<string, List<string>>> filter = null)
        {
            readDataListWithIvecTag = new Dictionary<string, List<string>>();

            var ivecHandler = GetIvecHandler(ivecSettingInfo);

            if (!ivecHandler.GetPrintServiceStatus(ivecTagList, out readDataListWithIvecTag, filter))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when the notify check should end with no error. The checks run in order:
        /// the skip flag wins over everything, then initial setup mode "0", then an empty support
        /// code. Example: mode "1" with code "" gives true, while mode "1" with code "1000" gives
        /// false.
        /// </summary>
        private bool IsCompleteInitSetup(string initialSetupMode, string currentSupportCode, bool isSkipNotifyError)
        {
            // ネットワーク通信を無効にした場合は、スキップ.
            if (isSkipNotifyError)
            {
                return true;
            }

            // ユーザモードの場合は、スキップ.
            if (initialSetupMode == "0")
            {
                return true;
            }

            // サポートコードが未設定の場合は、成功になる.
            if (currentSupportCode?.Length == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a new settings object on every call. PU2 and PU3 share the try count and wait
        /// time and differ only in their timeout constant.
        /// </summary>
        private static IIvecSettingInfo GetIvecSettingInfo()
        {
            var pU2IvecSettingInfo = new PrinterCommInfo()
            {
                PuConnectionTimeout = CoreConstants.PU2READ_NOCONTENT_RETRY_TIMEOUT,
                PuConnectionTryCount = CoreConstants.IvecTryCount,
                PuConnectionRetryWaitTime = CoreConstants.IvecRetryWaitTime
            };
            var pU3IvecSettingInfo = new PrinterCommInfo()
            {
                PuConnectionTimeout = CoreConstants.PU3READ_NOCONTENT_RETRY_TIMEOUT,
                PuConnectionTryCount = CoreConstants.IvecTryCount,
                PuConnectionRetryWaitTime = CoreConstants.IvecRetryWaitTime
            };

            var ivecSettingInfo = new IvecSettingInfo()
            {
                PU2IvecSettingInfo = pU2IvecSettingInfo,
                PU3IvecSettingInfo = pU3IvecSettingInfo
            };
            return ivecSettingInfo;
        }

        /// <summary>
        /// SmartGS variant. PU2 and PU3 get separate timeouts and try counts but share one wait
        /// time.
        /// </summary>
        private static IIvecSettingInfo GetIvecSettingInfoSGS()
        {
            var pU2IvecSettingInfo = new PrinterCommInfo()
            {
                PuConnectionTimeout = CoreConstants.PU2READ_NOCONTENT_RETRY_TIMEOUT_SGS,
                PuConnectionTryCount = CoreConstants.IvecTryCountForPU2SGS,
                PuConnectionRetryWaitTime = CoreConstants.IvecRetryWaitTimeForSGS
            };
            var pU3IvecSettingInfo = new PrinterCommInfo()
            {
                PuConnectionTimeout = CoreConstants.PU3READ_NOCONTENT_RETRY_TIMEOUT_SGS,
                PuConnectionTryCount = CoreConstants.IvecTryCountForPU3SGS,
                PuConnectionRetryWaitTime = CoreConstants.IvecRetryWaitTimeForSGS
            };

            var ivecSettingInfo = new IvecSettingInfo()
            {
                PU2IvecSettingInfo = pU2IvecSettingInfo,
                PU3IvecSettingInfo = pU3IvecSettingInfo
            };
            return ivecSettingInfo;
        }

        /// <summary>
        /// A new handler is built on every call from the current TargetPrinter, so changing
        /// TargetPrinter between calls switches the connection used.
        /// </summary>
        private IIvecHandler GetIvecHandler(IIvecSettingInfo ivecSettingInfo)
        {
            IIvecHandler ivecHandler;
            // USB printers go through the PU3 wrapper, addressed by port name. Network printers go
            // through the PU2 wrapper, addressed by IP address string. The XML wrapper is used on
            // both paths, and each handler gets a one-element target list.
            if (this.TargetPrinter is IUsbPrinter uTargetPrinter)
            {
                ivecHandler = new IvecHandler<ICnmpu3Wrapper>(
                        cnclxmlWapper, cnmpu3wapper, new List<string>() { uTargetPrinter?.PortName }, ivecSettingInfo);
            }
            else if (this.TargetPrinter is IInfraPrinter iTargetPrinter)
            {
                ivecHandler = new IvecHandler<ICnmpu2Wrapper>(
                     cnclxmlWapper, cnmpu2wapper, new List<string>() { iTargetPrinter?.IPAddressStr }, ivecSettingInfo);
            }
            else
            {
                // Thrown when TargetPrinter is null or of any other type, because neither pattern
                // matches.
                throw new System.InvalidOperationException(nameof(TargetPrinter));
            }

            return ivecHandler;
        }
        #endregion
    }
}
