/*
 * Constants of the core layer. Values that depend on the application come from the injected
 * ICoreConstants (set by the AppModel layer); the IVEC tag paths, retry counts, SNMP OIDs and pipe
 * settings are fixed here. IVEC tags are paths below the reply's param_set element; IvecHandler
 * puts the service type in front of them.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    using System.Collections.Generic;

    /// <summary>
    /// コア層の定数
    /// </summary>
    public static class CoreConstants
    {
        /// <summary>
        /// アプリケーションから注入される定数
        /// </summary>
        public static ICoreConstants Constants { get; set; }

        #region アプリケーション依存
        /// <summary>
        /// Each application-dependent value reads through Constants and falls back when it is
        /// unset, so these can be read before the AppModel layer injects it; the string ones then
        /// give an empty string.
        /// </summary>
        public static string CommunityNameStoreLocationIndicateFilePath => Constants?.CommunityNameStoreLocationIndicateFilePath ?? string.Empty;

        public static string EisFirstExeParam => Constants?.EisFirstExeParam ?? string.Empty;

        public static string PipeServerName => Constants?.PipeServerName ?? string.Empty;

        /// <summary>
        /// With Constants unset each access builds a new empty list, so items added to the result
        /// are lost on the next read; with it set, the result is whatever the injected property
        /// returns.
        /// </summary>
        public static List<string> ClsSsid => Constants?.ClsSsid ?? new List<string>();

        public static List<string> CidEnd => Constants?.CidEnd ?? new List<string>();

        /// <summary>
        /// List of ints; empty when Constants is unset, like ClsSsid and CidEnd.
        /// </summary>
        public static List<int> InfraDeviceType => Constants?.InfraDeviceType ?? new List<int>();
        #endregion

        #region IVEC タグ (param_set 以下のパス)
        /// <summary>
        /// Every printer-setup path below begins with this element, so renaming it means changing
        /// each path nested under it.
        /// </summary>
        public const string IvecTagPrinterSetup = "vcn:printer_setup";
        public const string IvecTagMainStatus = "vcn:printer_setup/vcn:main_status";
        public const string IvecTagCurrentSupportCode = "vcn:printer_setup/vcn:sub_status/ivec:current_support_code";
        /// <summary>
        /// The three tags after this one are its children, each made by adding one more step to
        /// this path.
        /// </summary>
        public const string IvecTagProcessingStatus = "vcn:printer_setup/vcn:sub_status/vcn:processing_status";
        public const string IvecTagProcessingTotal = "vcn:printer_setup/vcn:sub_status/vcn:processing_status/vcn:processing_total";
        public const string IvecTagProcessingRemain = "vcn:printer_setup/vcn:sub_status/vcn:processing_status/vcn:processing_remain";
        public const string IvecTagProcessingUnit = "vcn:printer_setup/vcn:sub_status/vcn:processing_status/vcn:processing_unit";
        /// <summary>
        /// Color, status and order below are children of this ink element.
        /// </summary>
        public const string IvecTagInk = "vcn:printer_setup/ivec:marker_info/ivec:ink";
        public const string IvecTagInkColor = "vcn:printer_setup/ivec:marker_info/ivec:ink/ivec:color";
        public const string IvecTagInkStatus = "vcn:printer_setup/ivec:marker_info/ivec:ink/ivec:status";
        public const string IvecTagInkOrder = "vcn:printer_setup/ivec:marker_info/ivec:ink/ivec:order";
        public const string IvecTagSupportParam = "vcn:printer_setup/vcn:support_param";
        /// <summary>
        /// These tags sit directly under param_set rather than under printer_setup, so they are one
        /// step deep.
        /// </summary>
        public const string IvecTagPDR = "vcn:pdr";
        public const string IvecTagInitialSetupMode = "vcn:isu";
        /// <summary>
        /// Same leaf as the last step of IvecTagCurrentSupportCode, without the
        /// printer_setup/sub_status path before it.
        /// </summary>
        public const string IvecTagCurrentSupportCode_Print = "ivec:current_support_code";
        /// <summary>
        /// Holds the same text as IvecTagParamAutoPrinterRomUpdate; they are separate constants, so
        /// changing one leaves the other as is.
        /// </summary>
        public const string IvecTagAutoPrinterRomUpdate = "vcn:auto_printer_rom_update";
        public const string IvecTagParamAutoPrinterRomUpdate = "vcn:auto_printer_rom_update";
        public const string IvecTagSubscriptionState = "vcn:subscription_state";
        #endregion

        #region IVEC タグの値
        /// <summary>
        /// Lowercase values for the auto ROM update tag; notset is a third state besides on and
        /// off.
        /// </summary>
        public const string IvecTagParam_AutoRomUpdate_NotSet = "notset";
        public const string IvecTagParam_AutoRomUpdate_ON = "on";
        public const string IvecTagParam_AutoRomUpdate_OFF = "off";
        /// <summary>
        /// Values for the subscription_state tag, lowercase like the ROM update values.
        /// </summary>
        public const string IvecTagParam_SubScription_Active = "active";
        public const string IvecTagParam_SubScription_Inactive = "inactive";
        #endregion

        #region IVEC 通信設定
        /// <summary>IVEC通信の試行回数</summary>
        public const int IvecTryCount = 3;

        /// <summary>IVEC通信のリトライ待ち時間(ms)</summary>
        public const int IvecRetryWaitTime = 4000;

        /// <summary>SmartGS中のIVEC通信のリトライ待ち時間(ms)</summary>
        public const int IvecRetryWaitTimeForSGS = 100;

        /// <summary>SmartGS中のPU2(ネットワーク)試行回数</summary>
        public const int IvecTryCountForPU2SGS = 20;

        /// <summary>SmartGS中のPU3(USB)試行回数</summary>
        public const int IvecTryCountForPU3SGS = 20;

        /// <summary>デバイスエラー通知確認の試行回数</summary>
        public const int IvecNotifyErrorTryCount = 3;

        /// <summary>PU2 読み込みで内容が空の場合に読み直す時間(ms)</summary>
        public const int PU2READ_NOCONTENT_RETRY_TIMEOUT = 5000;

        /// <summary>PU3 読み込みで内容が空の場合に読み直す時間(ms)</summary>
        public const int PU3READ_NOCONTENT_RETRY_TIMEOUT = 5000;

        /// <summary>SmartGS中のPU2 読み込みで内容が空の場合に読み直す時間(ms)</summary>
        public const int PU2READ_NOCONTENT_RETRY_TIMEOUT_SGS = 2000;

        /// <summary>SmartGS中のPU3 読み込みで内容が空の場合に読み直す時間(ms)</summary>
        public const int PU3READ_NOCONTENT_RETRY_TIMEOUT_SGS = 2000;

        /// <summary>初期設定モードの初期値</summary>
        public static readonly string InitSetupModeInit = string.Empty;

        /// <summary>サポートコードの初期値</summary>
        public static readonly string CurrentSupportCodeInit = string.Empty;

        /// <summary>PDRの初期値</summary>
        public static readonly string PdrInit = string.Empty;
        #endregion

        #region SNMP
        /// <summary>
        /// SNMP encodes the message version field as 0 for SNMPv1 and 3 for SNMPv3, so these are
        /// wire values, not version numbers.
        /// </summary>
        public const int SnmpVersionV1 = 0;
        public const int SnmpVersionV3 = 3;
        /// <summary>
        /// public is the widely used default SNMP community string.
        /// </summary>
        public const string DefaultCommunityName = "public";
        /// <summary>
        /// All three OIDs lie under 1.3.6.1.4.1, the private enterprises arc, and differ only in
        /// the step before the final .1: 20, 21 and 22.
        /// </summary>
        public const string OID_canNetAdptInitialSetupState = "1.3.6.1.4.1.99999.2.4.1.1.1.20.1";
        public const string OID_canDot11SupportInfoValidOctet = "1.3.6.1.4.1.99999.2.4.1.1.1.21.1";
        public const string OID_canDot11SupportInfoData = "1.3.6.1.4.1.99999.2.4.1.1.1.22.1";

        /// <summary>有効オクテット中の初期設定認証対応ビットの位置</summary>
        public const int OID_Octet3 = 3;

        /// <summary>対応情報中のSHA2対応ビットの位置</summary>
        public const int OID_Octet25 = 25;

        /// <summary>
        /// As a mask, 0x01 keeps the lowest bit: an octet of 0x03 gives 0x03 &amp; 0x01 = 0x01,
        /// while 0x02 gives 0.
        /// </summary>
        public const byte OID_InitsetupAuthSupport = 0x01;
        /// <summary>
        /// 0x02 keeps the second bit: 0x03 &amp; 0x02 = 0x02 and 0x01 &amp; 0x02 = 0, so it is
        /// independent of the 0x01 flag.
        /// </summary>
        public const byte OID_InitsetupAuthSupportFlags_SHA2 = 0x02;
        #endregion

        #region プロセス間通信
        /// <summary>
        /// 65536 bytes, that is 64 KiB, for the pipe buffer.
        /// </summary>
        public const int PipeMaxBufferSize = 65536;

        /// <summary>パイプ接続待ち時間(ms)</summary>
        public const int TimeoutForPipeConnection = 5000;

        /// <summary>通信終了要求のキー</summary>
        public const string ProcessCommEnd = "ProcessCommEnd";
        #endregion

        #region その他
        /// <summary>USBデバイス一覧取得時の製造元</summary>
        public const string ManufactureStr = "Selnevel";

        /// <summary>プリンターとスキャナーの設定画面</summary>
        public const string PrintersScannersScheme = "ms-settings:printers";

        /// <summary>位置情報の設定画面</summary>
        public const string LocationSettingsScheme = "ms-settings:privacy-location";

        /// <summary>位置情報の利用許可を保持するサブキー (HKEY_CURRENT_USER 以下、値 "Value" が "Deny" なら禁止)</summary>
        public const string LocationConsentStoreSubKey = @"Software\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\location";

        /// <summary>インストールしたEIRの実行ファイルのパスを保持するレジストリ値 (READREG_EIR)</summary>
        public const string EIRExePathEntry = "EXEPATH";

        /// <summary>SmartGSコンテンツ内の言語別文字列XMLの相対パス({0}:言語ID)</summary>
        public const string StringXMLRelativePathBase = "{0}/Contents.xml";

        /// <summary>SmartGSで時刻を自動送信するときの書式</summary>
        public const string SmartGSTimeSettingFormatStr = "yyyyMMddHHmmss";
        #endregion
    }
}
