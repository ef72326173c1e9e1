/*
 * Holds two read-only lookup tables, filled once by the static constructor, that turn a screen key
 * into the screen id reported to usage analytics. Page view models are keyed by their simple class
 * name through nameof. Popups and message boxes are keyed through DlgKeyName, which prefixes the
 * dialog kind so a dialog value cannot share a key with a view model of the same name. Any caller
 * looking up a dialog must build its key with DlgKeyName as well, or the lookup misses.
 * ScreenOptDictionary is a separate, smaller table, and one of its ids carries a {0} placeholder.
 */
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels;
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.AppAnalyze
{
    /// <summary>
    /// The dictionaries of screen-id to use in the AppAnalyze.
    /// </summary>
    public static class ScreenDictionaries
    {
        /// <summary>Gets the screen dictionary.</summary>
        public static IReadOnlyDictionary<string, string> ScreenDictionary { get; }

        /// <summary>Gets the screen option-items dictionary.</summary>
        public static IReadOnlyDictionary<string, string> ScreenOptDictionary { get; }

        /// <summary>Converts the screen dictionary's key name to the one used for the dialog screen.</summary>
        /// <param name="key">The key of the dictionary.</param>
        /// <returns>Returns the screen dictionary's key name.</returns>
        public static string DlgKeyName(object key)
        {
            // Rejects null up front with an ArgumentNullException; otherwise the final branch
            // would call ToString on null and fail with a NullReferenceException instead.
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            // Exactly one of the three branches below sets this, so it is always assigned before
            // the return.
            string rvKeyName;

            // A type test on the boxed value: a PopupType gets the literal prefix "PopupType.", so
            // PopupType.DLError gives "PopupType.DLError" when its ToString returns the member
            // name. The prefix is a fixed string, so renaming the type does not change keys
            // already produced.
            if (key is PopupType)
            {
                rvKeyName = "PopupType." + key.ToString();
            }
            else if (key is MessageBoxType)
            {
                // Message box values get their own prefix, so a MessageBoxType and a PopupType
                // with the same ToString text still produce two distinct keys, for example
                // "MessageBoxType.WebGuide".
                rvKeyName = "MessageBoxType." + key.ToString();
            }
            else
            {
                // Any other object, such as a plain string, passes through as its ToString text.
                // So DlgKeyName("CloseApp") returns "CloseApp" and matches the unprefixed keys in
                // ScreenDictionary.
                rvKeyName = key.ToString();
            }

            // The result is only a key and is not checked against either dictionary, so an unknown
            // value still returns a name that simply finds no entry.
            return rvKeyName;
        }

        /// <summary>
        /// Runs once, before the first access to either property; both properties are get-only and
        /// are assigned only here. It calls DlgKeyName, which reads no static state, so that call
        /// works during type initialization. If an exception escapes from here, the runtime wraps
        /// it in a TypeInitializationException, and every later use of the class fails the same
        /// way.
        /// </summary>
        static ScreenDictionaries()
        {
            // Index initializers assign through the indexer, so a key written twice keeps the last
            // value instead of throwing. Keys must therefore stay unique by hand, while values may
            // repeat: the three SelectCLSsSsid popups all map to "2-7-2_CLSSelectSSID". Keys use
            // the default ordinal, case-sensitive string comparison. Keys written with nameof
            // follow a class rename at compile time. The literal keys such as "WelcomeViewModel"
            // and "CLSFailViewModel" do not, so renaming those classes breaks the match without
            // any error.
            ScreenDictionary = new Dictionary<string, string>()
            {
                ["WelcomeViewModel"] = string.Empty,

                [nameof(CommonProductsDLViewModel)] = string.Empty,
                [nameof(CommonProductsDLCancelingViewModel)] = string.Empty,

                [nameof(EulaViewModel)] = string.Empty,
                ["EspViewModel"] = string.Empty,
                ["EspGAViewModel"] = string.Empty,
                ["EspInstallGaViewModel"] = string.Empty,
                [nameof(EspInstallViewModel)] = string.Empty,
                ["EspInstallDisagreeViewModel"] = string.Empty,

                [nameof(CheckPowerSupplyViewModel)] = "2-1-1_CheckPower",

                [nameof(SearchFullPrinterViewModel)] = "2-2-1_SearchingAll",
                [nameof(SearchFullPrinterSuccessViewModel)] = "2-3-1_SearchingAllSuccess",

                [nameof(SearchWirelessPrinterViewModel)] = "2-2-2_SearchingWireless",
                [nameof(SearchTargetWirelessPrinterViewModel)] = "2-2-4_SearchingWireless_Callback",

                [nameof(SearchWirelessPrinterSuccessViewModel)] = "2-3-2_SearchingWirelessSuccess",

                [nameof(SearchWiredPrinterViewModel)] = "2-2-3_SearchingWired",
                [nameof(SearchTargetWiredPrinterViewModel)] = "2-2-5_SearchingWired_Callback",
                [nameof(SearchWiredPrinterSuccessViewModel)] = "2-3-3_SearchingWiredSuccess",

                [nameof(InductionToTRLViewModel)] = "2-3-5_TutoGuide",

                [nameof(SearchTargetWirelessPrinterSuccessViewModel)] = "2-3-11_SearchingTargetWirelessSuccess",
                [nameof(SearchTargetWiredPrinterSuccessViewModel)] = "2-3-12_SearchingTargetWiredSuccess",

                [nameof(SearchWirelessPrinterFailViewModel)] = "2-4-1_SearchingWirelessFail",
                [nameof(SearchWiredPrinterFailViewModel)] = "2-4-2_SearchingWiredFail",

                [nameof(SelectIFForUniqueProductsViewModel)] = "2-5-1_SelectIFModel",
                [nameof(SelectIFForCommonProductsViewModel)] = "2-5-2_SelectIF",
                [nameof(SelectIFForWirelessViewModel)] = "2-5-3_SelectIFWireless",
                [nameof(WaitConnectUSBViewModel)] = "2-6-1_USBConnect",
                [nameof(DetectUSBDeviceViewModel)] = "2-6-2_USBDetect",

                [nameof(CLSConnectionViewModel)] = "2-7-1_CLSStart",
                [nameof(CLSSendSettingsViewModel)] = string.Empty,
                [nameof(SearchPrinterAfterCLSViewModel)] = string.Empty,
                [nameof(CLSDisconnectViewModel)] = string.Empty,

                [nameof(CLSConnectionSuccessViewModel)] = "2-7-8_CLSSuccess",
                ["CLSFailViewModel"] = "2-7-9_CLSFail",

                [nameof(WCKeyCheckViewModel)] = "2-8-1_WCKey",
                [nameof(WCKeyPushInstructionViewModel)] = "2-8-2_WCKeyPush",

                [nameof(WebTRLCLSViewModel)] = "2-8-3_TutoCLS",
                [nameof(WebTRLManualViewModel)] = "2-8-4_TutoManualAfterCLS",
                [nameof(WebTRLManualWithBackButtonViewModel)] = "2-8-5_TutoManual",
                [nameof(WebTRLWiredViewModel)] = "2-8-6_TutoWired",

                [nameof(InputIPAddressViewModel)] = "2-9-1_InputIP",
                [nameof(SearchPrinterWithIPAddressViewModel)] = "2-9-2_SearchingIP",
                [nameof(SearchPrinterWithIPAddressSuccessViewModel)] = "2-9-5_SearchingIPSuccess",

                [nameof(ConnectionCheckForNWPrinterViewModel)] = "2-10-1_CheckingConnectNW",
                [nameof(ConnectionCheckForUSBPrinterViewModel)] = "2-10-2_CheckingConnectUSB",
                [nameof(ConnectionCheckForNWPrinterSuccessViewModel)] = "2-10-3_ConnectSuccess",

                [nameof(UniqueProductsDLViewModel)] = "3-1-1_DLModel",
                [nameof(UniqueProductsDLCancelingViewModel)] = string.Empty,

                [nameof(DriverInstallViewModel)] = "3-2-1_InstallDrv",

                [nameof(SearchPrinterAfterDriverInstallViewModel)] = "3-3-1_SearchingNW",
                [nameof(QueueCreatingViewModel)] = "3-3-2_CreatingQueue",

                [nameof(SmartGSDownloadViewModel)] = "3-4-1_GettingStatusDL",

                [nameof(SmartGSStarterViewModel)] = "3-4-5_SGSStart",
                [nameof(SmartGSViewModel)] = string.Empty,

                [nameof(GetDeviceStatusFirstViewModel)] = "3-5-1_GettingStatus",
                [nameof(GetDeviceStatusAfterSecondCheckOffViewModel)] = string.Empty,
                [nameof(GetDeviceStatusAfterSecondCheckOnViewModel)] = string.Empty,

                [nameof(ArrivalErrorNotifyFirstViewModel)] = "3-5-2_DetectError1",
                [nameof(ArrivalErrorNotifySecondViewModel)] = "3-5-4_DetectError2",
                [nameof(GetDeviceStatusForAutoRomUpdateViewModel)] = "3-5-6_GettingStatus",

                [nameof(AutoRomUpdateNotSetViewModel)] = "3-5-7_AutoROMUpdateCheck",
                [nameof(AutoRomUpdateSetEnableViewModel)] = "3-5-8_AutoROMUpdateAgree",
                [nameof(AutoRomUpdateSetDisableViewModel)] = "3-5-9_AutoROMUpdateDisagree",

                [nameof(HeadAlignmentGuideViewModel)] = "3-5-10_PrintHeadAlignmentRecommended",

                [nameof(GetDeviceStatusForSubScriptionViewModel)] = "3-6-3_GetSubActivationStatus",
                [nameof(InstallEISRViewModel)] = "3-6-1_InstallEIR",
                [nameof(ExecuteEISRViewModel)] = "3-6-2_ExecuteEIR",

                [nameof(FinishViewModel)] = "3-8-1_GoToWeb",
                [nameof(FinishRebootPCViewModel)] = "3-8-2_Finish",
                [nameof(PrinterInfoDLViewModel)] = "2-5-5_DLModelInfo",
                [nameof(PrinterInfoDLAfterCLSInductionViewModel)] = "2-5-6_DLModelInfo_AfterCLS",
                [nameof(PrinterInfoDLAfterCLSInductionNoContinueViewModel)] = "2-5-6_DLModelInfo_AfterCLS",

                [nameof(InstallEISRDecisionViewModel)] = "3-6-4_CheckEIR",

                [nameof(GetDeviceCapabilityViewModel)] = "3-10-1_GetPrinterCapability",

                //// Screen on Popup
                [ScreenDictionaries.DlgKeyName(PopupType.DetectCLS)] = "2-3-4_DetectCLS",
                [ScreenDictionaries.DlgKeyName(PopupType.DetectCLSPrinter)] = "2-3-7_DetectCLSPrinter",
                [ScreenDictionaries.DlgKeyName(PopupType.MoveToWredSearchPrinterDialog)] = "2-3-13_ContinueCLS",
                [ScreenDictionaries.DlgKeyName(PopupType.InvalidNicEnvironment)] = "2-5-4_NICInvalidError",
                [ScreenDictionaries.DlgKeyName(PopupType.ConnectCheckReattemptSupport)] = "2-10-4_ConnectFail",
                ["PopupType.SearchPrinterAfterDriverInstallFailDialog"] = "3-3-3_SearchingError",
                ["PopupType.SelectCLSsSsidErrOnInitialize"] = "2-7-2_CLSSelectSSID",
                ["PopupType.SelectCLSsSsidErrAtWriteWifiSettingsFileIO"] = "2-7-2_CLSSelectSSID",
                ["PopupType.SelectCLSsSsidErrAtSendSetting"] = "2-7-2_CLSSelectSSID",
                [ScreenDictionaries.DlgKeyName(PopupType.SearchingWithIPAddressNetworkAccessError)] = "2-9-3_SearchingIPFail1",
                [ScreenDictionaries.DlgKeyName(PopupType.SearchingWithIPAddressMultiDetectionError)] = "2-9-4_SearchingIPFail2",
                [ScreenDictionaries.DlgKeyName(PopupType.DLError)] = "3-1-4_DLError",
                [ScreenDictionaries.DlgKeyName(PopupType.CommonDLStopConfirm)] = "3-1-3_DLCancel",
                [ScreenDictionaries.DlgKeyName(PopupType.InstallDrvFail)] = "3-2-2_InstallDrvFail",
                [ScreenDictionaries.DlgKeyName(PopupType.SmartGSDLError)] = "3-4-3_GettingStatusDLError",
                [ScreenDictionaries.DlgKeyName(PopupType.CautionDialog)] = "SGSCautionDialog",
                [ScreenDictionaries.DlgKeyName(PopupType.PrinterInfoDLError)] = "2-5-7_DLModelInfo_Error",
                [ScreenDictionaries.DlgKeyName(PopupType.DetectWiFiPrinter)] = "2-3-8_DetectWiFiPrinter",
                [ScreenDictionaries.DlgKeyName(PopupType.DetectUSBPrinter)] = "2-3-9_DetectUSBPrinter",
                [ScreenDictionaries.DlgKeyName(PopupType.DetectWiredLanPrinter)] = "2-3-10_DetectWiredLanPrinter",

                //// Screen on MessageBox
                [ScreenDictionaries.DlgKeyName(MessageBoxType.DetectUnsupportModelCLS)] = "2-11-1_DetectUnsupportModelCLS",
                [ScreenDictionaries.DlgKeyName(MessageBoxType.DetectUnsupportModelUSB)] = "2-11-2_DetectUnsupportModelUSB",
                [ScreenDictionaries.DlgKeyName(MessageBoxType.NWTroubleshootGuide)] = "2-3-6_NWTroubleshootGuide",
                [ScreenDictionaries.DlgKeyName(MessageBoxType.WebGuide)] = "2-6-3_WebGuide",

                ["OpenWeb_UF"] = "OpenWeb_UF",
                ["OpenWeb_SubScription"] = "OpenWeb_SubScription",
                ["CloseApp"] = "CloseApp",
                ["PushButton_BackTop"] = "PushButton_BackTop",
                [ViewModelAppAnalyzeConstants.Screen_SGSCommunicationError] = "3-4-4_SGSCommunicationError",
                [ViewModelAppAnalyzeConstants.Screen_SkipEISRInstall] = "SkipInstallEIR"
            };

            // Looked up separately from ScreenDictionary. The SetupCompleteViewModel id ends in a
            // {0} composite-format placeholder, so it is not a complete id on its own. The second
            // key comes from nameof, so it is the identifier text "Screen_SGSStatus" and not the
            // constant's value, while the value is the constant itself. A lookup keyed by the
            // constant's value matches only if the two strings coincide.
            ScreenOptDictionary = new Dictionary<string, string>
            {
                [nameof(SetupCompleteViewModel)] = "3-7-1_SetupComplete{0}",
                [nameof(ViewModelAppAnalyzeConstants.Screen_SGSStatus)] = ViewModelAppAnalyzeConstants.Screen_SGSStatus,
            };
        }
    }
}
