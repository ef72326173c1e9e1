/*
 * Exchanges XML command messages with the printer, over the network route (ICnmpu2Wrapper) or the
 * USB route (ICnmpu3Wrapper) chosen by the type argument T, and extracts reply values by tag path
 * through ICnclxmlWrapper. The public methods format a request, pass it to IvecCommunication,
 * which runs the open, write and read sequence, and hand the reply to IvecDataParse or
 * GetSGSStatusFromIvecData. SmartGS calls poll up to twenty times with one transport attempt each,
 * while GetDeviceStatus makes one request with up to three attempts. ivecSetData is an IP address
 * on the network route and a printer name on the USB route.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Setup.Core.CoreHandlers.IvecHandler
{
    /// <summary>
    /// IVEC通信を行うクラス
    /// </summary>
    /// <typeparam name="T"></typeparam>
    class IvecCommunicationHandler<T>: IIvecCommunicationHandler where T : class
    {

        #region プロパティ
        /// <summary>
        /// CNCLXMLWrapper クラスのインスタンス
        /// </summary>
        private readonly ICnclxmlWrapper cnclxmlWrapper;

        /// <summary>
        /// CNMPU2Wrapper クラスのインスタンス
        /// </summary>
        private readonly ICnmpu2Wrapper cnmpu2Wrapper;

        /// <summary>
        /// CNMPU3Wrapper クラスのインスタンス
        /// </summary>
        private readonly ICnmpu3Wrapper cnmpu3Wrapper;

        /// <summary>
        /// IVECリトライ回数
        /// </summary>
        private readonly int ivecRetryCount = 3;

        /// <summary>
        /// IVECリトライタイム(ms)
        /// </summary>
        private readonly int ivecRetryWaitTime = 4000;

        /// <summary>
        /// SGSポーリング回数
        /// </summary>
        private readonly int sgsPollingCount = 20;

        /// <summary>
        /// IVEC パラメータ読み込みヘッダ文字列クラス
        /// </summary>
        private static class IvecHeader
        {
            /// <summary>
            /// GetStatus送信フォーマット文字列
            /// </summary>
            internal static readonly string IvecFormatGetStatus =
            "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" +
            "<cmd xmlns:ivec=\"http://www.selnevel.com/ns/cmd/2008/07/common/\">" +
            "<ivec:contents>" +
            "<ivec:operation>GetStatus</ivec:operation>" +
            "<ivec:param_set servicetype=\"{0}\">" +
            "</ivec:param_set>" +
            "</ivec:contents>" +
            "</cmd>";

            /// <summary>
            /// SmartGS送信フォーマット文字列
            /// </summary>
            internal static readonly string IvecFormatSetConfigurationWithoutStartJob =
            "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" +
            "<cmd xmlns:ivec=\"http://www.selnevel.com/ns/cmd/2008/07/common/\" xmlns:vcn=\"http://www.selnevel.com/ns/cmd/2008/07/selnevel/\">" +
            "<ivec:contents>" +
            "<ivec:operation>VendorCmd</ivec:operation>" +
            "<ivec:param_set servicetype=\"{0}\">" +
            "<vcn:ijoperation>SetConfigurationWithoutStartJob</vcn:ijoperation>" +
            "<vcn:printer_setup>" +
            "<vcn:main_status>{1}</vcn:main_status>" +
            "<vcn:support_param>{2}</vcn:support_param>" +
            "<ivec:current_support_code>{3}</ivec:current_support_code>" +
            "</vcn:printer_setup>" +
            "</ivec:param_set>" +
            "</ivec:contents>" +
            "</cmd>";

            /// <summary>
            /// IVEC勘定Typeタグ
            /// </summary>
            internal static readonly string IvecServiceType_Print = "print";

            /// <summary>
            /// IVEC勘定Typeタグ
            /// </summary>
            internal static readonly string IvecServiceType_Device = "device";

            /// <summary>
            /// CNMPUコントロールURLタグ
            /// </summary>
            internal static readonly string CnmpuUrlControl = "/selnevel/ij/command2/port1";
        }

        /// <summary>
        /// IVEC パラメータ読み込みタグ文字列クラス
        /// </summary>
        private static class IvecTargetTag
        {
            /// <summary>
            /// IVEC通信Operationタグ文字列.
            /// </summary>
            internal static readonly string IvecTagIjOperation =
                                        "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:ijoperation";

            /// <summary>
            /// IVEC通信Operation内容文字列.
            /// </summary>
            internal static readonly string IvecResponseOperation = "SetConfigurationWithoutStartJobResponse";

            /// <summary>
            /// IVEC通信Responseタグ文字列
            /// </summary>
            internal static readonly string IvecTagIjResponse =
                                        "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:ijresponse";

            /// <summary>
            /// IVEC通信Response内容文字列.
            /// </summary>
            internal static readonly string IvecResponseParam = "OK";

            /// <summary>
            /// IVEC通信Printer_setupタグ文字列
            /// </summary>
            internal static readonly string IvecTagPrinterSetup =
                                        "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup";

            /// <summary>
            /// IVEC通信Main_statusタグ文字列
            /// </summary>
            internal static readonly string IvecTagMainStatus =
                                        "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:main_status";

            /// <summary>
            /// IVEC通信Current_support_codeタグ文字列
            /// </summary>
            internal static readonly string IvecTagCurrentSupportCode =
                                        "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:sub_status/ivec:current_support_code";

            /// <summary>
            /// IVEC通信VcnProcessingStatusタグ文字列
            /// </summary>
            internal static readonly string IvecTagProcessingStatus =
                                        "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:sub_status/vcn:processing_status";

            /// <summary>
            /// IVEC通信VcnProcessingTotalタグ文字列
            /// </summary>
            internal static readonly string IvecTagProcessingTotal =
                "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:sub_status/vcn:processing_status/vcn:processing_total";

            /// <summary>
            /// IVEC通信VcnProcessingRemainタグ文字列
            /// </summary>
            internal static readonly string IvecTagProcessingRemain =
                "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:sub_status/vcn:processing_status/vcn:processing_remain";

            /// <summary>
            /// IVEC通信VcnProcessingUnitタグ文字列
            /// </summary>
            internal static readonly string IvecTagProcessingUnit =
                "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:sub_status/vcn:processing_status/vcn:processing_unit";

            /// <summary>
            /// IVEC通信Marker_infoタグ文字列
            /// </summary>
            internal static readonly string IvecTagInk =
                                        "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/ivec:marker_info/ivec:ink";

            /// <summary>
            /// IVEC通信Colorタグ文字列
            /// </summary>
            internal static readonly string IvecTagInkColor =
                                        "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/ivec:marker_info/ivec:ink/ivec:color";

            /// <summary>
            /// IVEC通信Statusタグ文字列
            /// </summary>
            internal static readonly string IvecTagInkStatus =
                                        "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/ivec:marker_info/ivec:ink/ivec:status";

            /// <summary>
            /// IVEC通信Orderタグ文字列
            /// </summary>
            internal static readonly string IvecTagInkOrder =
                                        "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/ivec:marker_info/ivec:ink/ivec:order";

            /// <summary>
            /// IVEC通信Support_paramタグ文字列
            /// </summary>
            internal static readonly string IvecTagSupportParam =
                                        "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/vcn:printer_setup/vcn:support_param";

            /// <summary>
            /// IVEC通信PDRタグ文字列
            /// </summary>
            internal static readonly string IvecTagPDR =
                                        "cmd/ivec:contents/ivec:param_set servicetype=\"print\"/vcn:pdr";

            /// <summary>
            /// IVEC通信Initial Setup Modeタグ文字列
            /// </summary>
            internal static readonly string IvecTagInitialSetupMode =
                                        "cmd/ivec:contents/ivec:param_set servicetype=\"print\"/vcn:isu";

            /// <summary>
            /// IVEC通信Current_support_codeタグ文字列
            /// </summary>
            internal static readonly string IvecTagCurrentSupportCode_Print =
                                        "cmd/ivec:contents/ivec:param_set servicetype=\"print\"/ivec:current_support_code";
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="cnclxmlWrapper">CNCLXMLWrapper クラスのインスタンス</param>
        /// <param name="cnmpuWrpper">CNMPUWrapper クラスのインスタンス</param>
        internal IvecCommunicationHandler(ICnclxmlWrapper cnclxmlWrapper, T cnmpuWrpper)
        {
            // Only the wrapper field matching T is set and the other stays null; if T is neither
            // interface both stay null and IvecCommunication fails at once.
            this.cnclxmlWrapper = cnclxmlWrapper;

            if (typeof(T) == typeof(ICnmpu2Wrapper))
            {
                this.cnmpu2Wrapper = cnmpuWrpper as ICnmpu2Wrapper;
            }
            else if (typeof(T) == typeof(ICnmpu3Wrapper))
            {
                this.cnmpu3Wrapper = cnmpuWrpper as ICnmpu3Wrapper;
            }
        }
        #endregion

        #region SGS送信、SGSステータス取得
        /// <summary>
        /// スマートGS送信データを送信する
        /// </summary>
        /// <param name="setParamSGSAction">SmartGS送信用パラメータ</param>
        /// <returns></returns>
        public bool SetSmartGsAction(IParamSmartGsAction setParamSGSAction, string ivecSetData)
        {
            string readIvecData = null;

            // Slot 0 gets the device service type, and slots 1 to 3 the status name, send
            // parameter and support code, which land in main_status, support_param and
            // current_support_code.
            string writeIvecData = string.Format(CultureInfo.CurrentCulture,
                                                IvecHeader.IvecFormatSetConfigurationWithoutStartJob,
                                                IvecHeader.IvecServiceType_Device,
                                                setParamSGSAction.PrinterStatusName,
                                                setParamSGSAction.SendParam,
                                                setParamSGSAction.CurrentSupportCode);

            // Polls up to sgsPollingCount (20) times with one transport attempt per poll; the 100
            // ms pause before each later poll adds up to at most 1.9 s of waiting, plus the time
            // of the calls.
            for (int i = 0; i < sgsPollingCount; i++)
            {
                // No pause before the first poll.
                if (i != 0)
                {
                    Thread.Sleep(100);
                }

                List<string> operationList;
                List<string> responseList;

                // Success needs a reply whose first ijoperation value is
                // SetConfigurationWithoutStartJobResponse and whose first ijresponse value is OK.
                // Element [0] is read only after IvecDataParse returned true, which means at least
                // one match. Any other reply, or a transport failure, leads to another poll.
                if (this.IvecCommunication(ivecSetData, writeIvecData, ref readIvecData, true)
                    && this.IvecDataParse(readIvecData, IvecTargetTag.IvecTagIjOperation, out operationList)
                    && this.IvecDataParse(readIvecData, IvecTargetTag.IvecTagIjResponse, out responseList)
                    && operationList[0] == IvecTargetTag.IvecResponseOperation
                    && responseList[0] == IvecTargetTag.IvecResponseParam)
                {
                    return true;
                }
            }

            // Every poll failed or the printer never acknowledged the action.
            return false;
        }


        /// <summary>
        /// SmartGSステータス情報を取得する
        /// </summary>
        /// <param name="getParamSGSStatus">SmartGS取得用パラメータ</param>
        /// <param name="ivecSetData"></param>
        /// <returns>成功/失敗</returns>
        public bool GetSmartGSStatus(ref IParamSmartGsStatus getParamSGSStatus, string ivecSetData)
        {
            string readIvecData = null;


            // Requests the device service status; the reply is decoded by
            // GetSGSStatusFromIvecData.
            string writeIvecData = string.Format(CultureInfo.CurrentCulture, IvecHeader.IvecFormatGetStatus, IvecHeader.IvecServiceType_Device);

            for (int i = 0; i < sgsPollingCount; i++)
            {
                if (i != 0)
                {
                    Thread.Sleep(100);
                }

                // A reply without a printer_setup element, or with mismatched ink lists, counts as
                // a failed poll, and getParamSGSStatus is replaced only on a successful one.
                if (this.IvecCommunication(ivecSetData, writeIvecData, ref readIvecData, true) && this.GetSGSStatusFromIvecData(readIvecData, ref getParamSGSStatus))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// デバイスサービスのステータス情報を取得する
        /// </summary>
        /// <param name="getParamSGSStatus">取得用パラメータ</param>
        /// <param name="ivecSetData"></param>
        /// <returns></returns>
        public bool GetStatusFromDeviceService(ref IParamSmartGsStatus getParamSGSStatus, string ivecSetData)
        {
            string readIvecData = null;
            // Same request, polling and parsing as GetSmartGSStatus, so both give the same result
            // for the same reply.
            string writeIvecData = string.Format(CultureInfo.CurrentCulture, IvecHeader.IvecFormatGetStatus, IvecHeader.IvecServiceType_Device);

            for (int i = 0; i < sgsPollingCount; i++)
            {
                if (i != 0)
                {
                    System.Threading.Thread.Sleep(100);  // ポーリングウエイト間隔100msec
                }

                if (this.IvecCommunication(ivecSetData, writeIvecData, ref readIvecData, true) &&
                    this.GetSGSStatusFromIvecData(readIvecData, ref getParamSGSStatus))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// プリンタデバイス情報を取得する
        /// </summary>
        /// <param name="initialSetupMode"></param>
        /// <param name="currentSupportCode"></param>
        /// <param name="pdr"></param>
        /// <param name="ivecSetData"></param>
        /// <returns></returns>
        public bool GetDeviceStatus(out string initialSetupMode, out string currentSupportCode, out string pdr, string ivecSetData)
        {
            string readIvecData = null;
            // Uses the print service type, whose reply carries the pdr, isu and print-side
            // current_support_code elements read below.
            string writeIvecData = string.Format(CultureInfo.CurrentCulture, IvecHeader.IvecFormatGetStatus, IvecHeader.IvecServiceType_Print);

            // Each out value stays null unless its tag is found in the reply.
            initialSetupMode = null;
            currentSupportCode = null;
            pdr = null;

            LoggerFactory.GetLogger().TraceLog("GetDeviceStatus Start.");

            // isSmartGS is false here, so IvecCommunication makes up to three attempts with 4000
            // ms between them before this returns false.
            if (this.IvecCommunication(ivecSetData, writeIvecData, ref readIvecData, false) == false)
            {
                LoggerFactory.GetLogger().TraceLog("GetDeviceStatus IvecCommunication Failed.");
                return false;
            }

            List<string> parseStringList;

            LoggerFactory.GetLogger().TraceLog("GetDeviceStatus IvecDataParse PDR.");
            // Each value is parsed on its own: a missing tag leaves that value null without
            // failing the call, and when a tag matches more than once only the first value is
            // kept.
            if (this.IvecDataParse(readIvecData, IvecTargetTag.IvecTagPDR, out parseStringList))
            {
                pdr = parseStringList[0];
            }

            LoggerFactory.GetLogger().TraceLog("GetDeviceStatus IvecDataParse InitialSetupmode.");
            if (this.IvecDataParse(readIvecData, IvecTargetTag.IvecTagInitialSetupMode, out parseStringList))
            {
                initialSetupMode = parseStringList[0];
            }

            LoggerFactory.GetLogger().TraceLog("GetDeviceStatus IvecDataParse CurrentSuppoertCode.");
            if (this.IvecDataParse(readIvecData, IvecTargetTag.IvecTagCurrentSupportCode_Print, out parseStringList))
            {
                currentSupportCode = parseStringList[0];
            }

            // True means only that the exchange succeeded, not that any value was found.
            return true;
        }

        #endregion

        #region SGS、IVEC通信用メソッド

        /// <summary>
        /// IVEC通信を行う
        /// </summary>
        /// <param name="ivecSetData"></param>
        /// <param name="writeIvecData">送信データ</param>
        /// <param name="readIvecData">受信データ</param>
        /// <param name="isSmartGS">Pu2Readで使用</param>
        /// <returns>成功/失敗</returns>
        private bool IvecCommunication(string ivecSetData, string writeIvecData, ref string readIvecData, bool isSmartGS)
        {
            // Attempts run i = 1 to ivecRetryCount. With isSmartGS false and every attempt
            // failing, the order is attempt, wait 4000 ms, attempt, wait 4000 ms, attempt, then
            // false: up to 8 s of waiting, with no wait after the last attempt.
            for (int i = 1; i <= this.ivecRetryCount; i++)
            {
                // T is fixed per instance, so every pass takes the same branch.
                if (typeof(T) == typeof(ICnmpu2Wrapper))
                {
                    if (this.IvecCommunicationPU2(ivecSetData, writeIvecData, ref readIvecData, isSmartGS) == Cnmpu2Error.CNMPU2_ERR_SUCCESS)
                    {
                        return true;
                    }
                }
                else if (typeof(T) == typeof(ICnmpu3Wrapper))
                {
                    if (this.IvecCommunicationPU3(ivecSetData, writeIvecData, ref readIvecData, isSmartGS) == Cnmpu3Error.CNMPU3_ERR_SUCCESS)
                    {
                        return true;
                    }
                }
                else
                {
                    // With an unsupported T there is no transport to try.
                    return false;
                }

                if (i < this.ivecRetryCount)
                {
                    // SmartGS calls stop after the first failure, leaving repetition to the
                    // callers' polling loops with their 100 ms pauses.
                    if (isSmartGS)
                    {
                        break;
                    }

                    Thread.Sleep(this.ivecRetryWaitTime);
                }
            }

            return false;
        }
        #endregion

        #region PU2,PU3通信用ヘルパメソッド

        /// <summary>
        /// IVEC通信を行う(ネットワークルート)
        /// </summary>
        /// <param name="ivecData">受信データ</param>
        /// <param name="ipAddress">IPアドレス</param>
        /// <param name="isSmartGS">Pu2Readで使用</param>
        /// <returns>成功：CNMPU2_ERR_SUCCESS</returns>
        private Cnmpu2Error IvecCommunicationPU2(string ipAddress, string writeIvecData, ref string ivecData, bool isSmartGS)
        {
            // Returns FATAL without opening a handle when this instance was built for the USB
            // route.
            if (cnmpu2Wrapper == null)
            {
                return Cnmpu2Error.CNMPU2_ERR_FATAL;
            }

            Cnmpu2Error result;

            // A zero handle means the open failed, so nothing needs closing.
            var handle = cnmpu2Wrapper.Pu2Open();
            if (handle == IntPtr.Zero)
            {
                return Cnmpu2Error.CNMPU2_ERR_INVALID_HANDLE;
            }

            // Each step runs only if the one before succeeded: HTTP interface, target IP, control
            // URL, write, read. result keeps the code of the first failing step, and that code is
            // returned.
            result = cnmpu2Wrapper.Pu2SetIF(handle, Cnmpu2IfType.CNMPU2_IFTYPE_HTTP);

            if (result == Cnmpu2Error.CNMPU2_ERR_SUCCESS)
            {
                result = cnmpu2Wrapper.Pu2SetIP(handle, ipAddress);

                if (result == Cnmpu2Error.CNMPU2_ERR_SUCCESS)
                {
                    result = cnmpu2Wrapper.Pu2SetUrl(handle, IvecHeader.CnmpuUrlControl);

                    if (result == Cnmpu2Error.CNMPU2_ERR_SUCCESS)
                    {
                        result = cnmpu2Wrapper.Pu2Write(handle, writeIvecData);

                        if (result == Cnmpu2Error.CNMPU2_ERR_SUCCESS)
                        {
                            string readData;

                            // isSmartGS is passed through to the read call; its effect lies inside
                            // the wrapper.
                            result = cnmpu2Wrapper.Pu2Read(handle, out readData, isSmartGS);
                            if (result == Cnmpu2Error.CNMPU2_ERR_SUCCESS)
                            {
                                // ivecData is replaced only on a successful read; on failure it
                                // keeps whatever the caller passed in.
                                ivecData = readData;
                            }
                        }
                    }
                }
            }

            // The handle is closed once opened, whichever step failed.
            if (handle != IntPtr.Zero)
            {
                cnmpu2Wrapper.Pu2Close(handle);
            }

            return result;
        }

        /// <summary>
        /// IVEC通信を行う(USBルート)
        /// </summary>
        /// <param name="ivecData">受信データ</param>
        /// <param name="writeIvecData">送信データ</param>
        /// <param name="isSmartGS">Pu2Readで使用</param>
        /// <returns>成功：CNMPU3_ERR_SUCCESS</returns>
        private Cnmpu3Error IvecCommunicationPU3(string printerName, string writeIvecData, ref string ivecData, bool isSmartGS)
        {
            // Unlike the network route, the output is cleared first, so a failure leaves an empty
            // string here.
            ivecData = string.Empty;

            if (cnmpu3Wrapper == null)
            {
                return Cnmpu3Error.CNMPU3_ERR_FATAL;
            }

            Cnmpu3Error result;

            var handle = cnmpu3Wrapper.Pu3Open();
            if (handle == IntPtr.Zero)
            {
                return Cnmpu3Error.CNMPU3_ERR_INVALID_HANDLE;
            }

            // The USB route addresses the printer by name instead of an IP address and sets no
            // interface type.
            result = cnmpu3Wrapper.Pu3SetPrinterName(handle, printerName);

            if (result == Cnmpu3Error.CNMPU3_ERR_SUCCESS)
            {
                result = cnmpu3Wrapper.Pu3SetUrl(handle, IvecHeader.CnmpuUrlControl);

                if (result == Cnmpu3Error.CNMPU3_ERR_SUCCESS)
                {
                    result = cnmpu3Wrapper.Pu3Write(handle, writeIvecData);

                    if (result == Cnmpu3Error.CNMPU3_ERR_SUCCESS)
                    {
                        string readData;

                        result = cnmpu3Wrapper.Pu3Read(handle, out readData, isSmartGS);

                        // A successful read with null or empty data still returns SUCCESS but
                        // leaves ivecData empty, so the caller goes on to parse an empty reply.
                        if (result == Cnmpu3Error.CNMPU3_ERR_SUCCESS && !string.IsNullOrEmpty(readData))
                        {
                            ivecData = readData;
                        }
                    }
                }
            }

            if (handle != IntPtr.Zero)
            {
                cnmpu3Wrapper.Pu3Close(handle);
            }

            return result;
        }

        #endregion

        /// <summary>
        /// IVEC受信データからSmartGSステータスを取得する
        /// </summary>
        /// <param name="ivecData">IVEC受信文字列</param>
        /// <param name="getParamSGSStatus">SmartGS取得用パラメータ</param>
        /// <returns>true:成功  false:失敗</returns>
        private bool GetSGSStatusFromIvecData(string ivecData, ref IParamSmartGsStatus getParamSGSStatus)
        {
            bool isSuccess = false;
            // Values go into a new object that reaches the caller only at the end, so a false
            // result leaves getParamSGSStatus unchanged.
            IParamSmartGsStatus sgsStatus = new ParamSmartGsStatus();
            List<string> tempStatus;

            // A printer_setup element marks SmartGS support; without it nothing else is read and
            // the result is false.
            if (this.IvecDataParse(ivecData, IvecTargetTag.IvecTagPrinterSetup, out tempStatus))
            {
                sgsStatus.IsSmartGSSupport = true;

                // IsInitialStatus records only whether main_status was present; PrinterStatus
                // keeps its first value.
                if (this.IvecDataParse(ivecData, IvecTargetTag.IvecTagMainStatus, out tempStatus))
                {
                    sgsStatus.IsInitialStatus = true;
                    sgsStatus.PrinterStatus = tempStatus[0];
                }
                else
                {
                    sgsStatus.IsInitialStatus = false;
                }

                List<string> inkColorName;
                List<string> inkStatus;
                List<string> inkOrder;

                // tempStatus holds one entry per ink element, and the color, status and order
                // lists must have the same count because entries are paired by index. For example,
                // three ink elements with only two colors make the whole status fail. Each order
                // value goes through Convert.ToInt32, which throws FormatException on non-numeric
                // text, and this method does not catch it.
                if (this.IvecDataParse(ivecData, IvecTargetTag.IvecTagInk, out tempStatus))
                {
                    this.IvecDataParse(ivecData, IvecTargetTag.IvecTagInkColor, out inkColorName);
                    this.IvecDataParse(ivecData, IvecTargetTag.IvecTagInkStatus, out inkStatus);
                    this.IvecDataParse(ivecData, IvecTargetTag.IvecTagInkOrder, out inkOrder);

                    if (tempStatus.Count != inkColorName.Count ||
                        tempStatus.Count != inkStatus.Count ||
                        tempStatus.Count != inkOrder.Count)
                    {
                        return false;
                    }

                    for (int i = 0; i < tempStatus.Count; i++)
                    {
                        // InkInfo entries are added in reply order, not sorted by InkOrder.
                        IInkInfoData inkInfoData = new InkInfoData()
                                                    {
                                                        InkColorName = inkColorName[i],
                                                        InkStatus = inkStatus[i],
                                                        InkOrder = Convert.ToInt32(inkOrder[i], CultureInfo.InvariantCulture)
                                                    };
                        sgsStatus.InkInfo.Add(inkInfoData);
                    }
                }

                // The first support_param value is split on commas, so a,b,c adds three entries,
                // and an empty value adds one empty entry.
                if (this.IvecDataParse(ivecData, IvecTargetTag.IvecTagSupportParam, out tempStatus))
                {
                    var paramStatus = tempStatus[0].Split(',');
                    foreach (string item in paramStatus)
                    {
                        sgsStatus.SupportParam.Add(item);
                    }
                }

                if (this.IvecDataParse(ivecData, IvecTargetTag.IvecTagCurrentSupportCode, out tempStatus))
                {
                    sgsStatus.CurrentSupportCode = tempStatus[0];
                }

                // IsProcessingStatus is set when the processing_status element exists. The total,
                // remain and unit children are read independently, with total and remain converted
                // in the invariant culture.
                if (this.IvecDataParse(ivecData, IvecTargetTag.IvecTagProcessingStatus, out tempStatus))
                {
                    sgsStatus.IsProcessingStatus = true;
                }

                if (this.IvecDataParse(ivecData, IvecTargetTag.IvecTagProcessingTotal, out tempStatus))
                {
                    sgsStatus.ProcessingTotal = Convert.ToInt32(tempStatus[0], CultureInfo.InvariantCulture);
                }

                if (this.IvecDataParse(ivecData, IvecTargetTag.IvecTagProcessingRemain, out tempStatus))
                {
                    sgsStatus.ProcessingRemain = Convert.ToInt32(tempStatus[0], CultureInfo.InvariantCulture);
                }

                if (this.IvecDataParse(ivecData, IvecTargetTag.IvecTagProcessingUnit, out tempStatus))
                {
                    sgsStatus.ProcessingUnit = tempStatus[0];
                }

                // Reached only when printer_setup was found and the ink lists matched.
                getParamSGSStatus = sgsStatus;
                isSuccess = true;
            }

            return isSuccess;
        }

        /// <summary>
        /// IVEC解析を行う
        /// </summary>
        /// <param name="ivecData">解析データ</param>
        /// <param name="target">ターゲット文字列列</param>
        /// <param name="parseStringList">戻りバイト配列</param>
        /// <returns>成功/失敗</returns>
        private bool IvecDataParse(string ivecData, string target, out List<string> parseStringList)
        {
            // The out list is never null; it is empty on every false return.
            parseStringList = new List<string>();
            if (cnclxmlWrapper == null)
            {
                return false;
            }

            List<byte[]> parseByteArrayList;

            // Both the reply and the tag path are passed as UTF-8 bytes, and each matched value
            // comes back as a byte array decoded as UTF-8.
            if (this.cnclxmlWrapper.IvecXmlParse(Encoding.UTF8.GetBytes(ivecData), Encoding.UTF8.GetBytes(target), out parseByteArrayList))
            {
                // Returns true only when the parser reports success and yields at least one value,
                // which is why callers can read element [0] after a true result.
                if (parseByteArrayList != null && parseByteArrayList?.Count != 0)
                {
                    LoggerFactory.GetLogger().TraceLog("IvecDataParse IvecXmlParse Success.");
                    foreach (var parseByteArray in parseByteArrayList)
                    {
                        parseStringList.Add(Encoding.UTF8.GetString(parseByteArray));
                        // Every matched value is written to the trace log.
                        LoggerFactory.GetLogger().TraceLog("IvecDataParse {0}.", Encoding.UTF8.GetString(parseByteArray));
                    }
                    return true;
                }
            }

            return false;
        }
    }
}
