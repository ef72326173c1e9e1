/*
 * Holds two read-only lookup tables, filled once by the static constructor, that turn a screen key
 * into the screen id reported to usage analytics. Page view models are keyed by their simple class
 * name through nameof. Popups and message boxes are keyed through DlgKeyName, which prefixes the
 * dialog kind so a dialog value cannot share a key with a view model of the same name. Any caller
 * looking up a dialog must build its key with DlgKeyName as well, or the lookup misses.
 * ScreenOptDictionary is a separate, smaller table, and one of its ids carries a {0} placeholder.
 */
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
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

                [nameof(ViewModel.CommonProductsDL.CommonProductsDLViewModel)] = string.Empty,
                [nameof(ViewModel.CommonProductsDL.CommonProductsDLCancelingViewModel)] = string.Empty,

                [nameof(ViewModel.Eula.EulaViewModel)] = string.Empty,
                [nameof(ViewModel.Esp.EspViewModel)] = string.Empty,
                [nameof(ViewModel.Esp.EspGAViewModel)] = string.Empty,
                [nameof(ViewModel.Esp.EspInstallGaViewModel)] = string.Empty,
                [nameof(ViewModel.Esp.EspInstallViewModel)] = string.Empty,
                [nameof(ViewModel.Esp.EspInstallDisagreeViewModel)] = string.Empty,

                [nameof(ViewModel.CheckPowerSupply.CheckPowerSupplyViewModel)] = "2-1-1_CheckPower",

                [nameof(ViewModel.SearchFullPrinter.SearchFullPrinterViewModel)] = "2-2-1_SearchingAll",
                [nameof(ViewModel.SearchFullPrinter.SearchFullPrinterSuccessViewModel)] = "2-3-1_SearchingAllSuccess",

                [nameof(ViewModel.SearchWirelessPrinter.SearchWirelessPrinterViewModel)] = "2-2-2_SearchingWireless",
                [nameof(ViewModel.SearchWirelessPrinter.SearchTargetWirelessPrinterViewModel)] = "2-2-4_SearchingWireless_Callback",

                [nameof(ViewModel.SearchWirelessPrinter.SearchWirelessPrinterSuccessViewModel)] = "2-3-2_SearchingWirelessSuccess",

                [nameof(ViewModel.SearchWiredPrinter.SearchWiredPrinterViewModel)] = "2-2-3_SearchingWired",
                [nameof(ViewModel.SearchWiredPrinter.SearchTargetWiredPrinterViewModel)] = "2-2-5_SearchingWired_Callback",
                [nameof(ViewModel.SearchWiredPrinter.SearchWiredPrinterSuccessViewModel)] = "2-3-3_SearchingWiredSuccess",

                [nameof(ViewModel.WirelessTroubleshootFlow.InductionToTRLViewModel)] = "2-3-5_TutoGuide",

                [nameof(ViewModel.WirelessTroubleshootFlow.SearchTargetWirelessPrinterSuccessViewModel)] = "2-3-11_SearchingTargetWirelessSuccess",
                [nameof(ViewModel.WirelessTroubleshootFlow.SearchTargetWiredPrinterSuccessViewModel)] = "2-3-12_SearchingTargetWiredSuccess",

                [nameof(ViewModel.SearchWirelessPrinter.SearchWirelessPrinterFailViewModel)] = "2-4-1_SearchingWirelessFail",
                [nameof(ViewModel.SearchWiredPrinter.SearchWiredPrinterFailViewModel)] = "2-4-2_SearchingWiredFail",

                [nameof(ViewModel.SelectIFForUniqueProducts.SelectIFForUniqueProductsViewModel)] = "2-5-1_SelectIFModel",
                [nameof(ViewModel.SelectIFForCommonProducts.SelectIFForCommonProductsViewModel)] = "2-5-2_SelectIF",
                [nameof(ViewModel.SelectIFForWireless.SelectIFForWirelessViewModel)] = "2-5-3_SelectIFWireless",
                [nameof(ViewModel.WaitConnectUSB.WaitConnectUSBViewModel)] = "2-6-1_USBConnect",
                [nameof(ViewModel.DetectUSBDevice.DetectUSBDeviceViewModel)] = "2-6-2_USBDetect",

                [nameof(ViewModel.CLS.CLSConnectionViewModel)] = "2-7-1_CLSStart",
                [nameof(ViewModel.CLS.CLSSendSettingsViewModel)] = string.Empty,
                [nameof(ViewModel.CLS.SearchPrinterAfterCLSViewModel)] = string.Empty,
                [nameof(ViewModel.CLS.CLSDisconnectViewModel)] = string.Empty,

                [nameof(ViewModel.CLSConnectionSuccess.CLSConnectionSuccessViewModel)] = "2-7-8_CLSSuccess",
                ["CLSFailViewModel"] = "2-7-9_CLSFail",

                [nameof(ViewModel.WCKeyCheck.WCKeyCheckViewModel)] = "2-8-1_WCKey",
                [nameof(ViewModel.WCKeyPushInstruction.WCKeyPushInstructionViewModel)] = "2-8-2_WCKeyPush",

                [nameof(ViewModel.WebTRLCLS.WebTRLCLSViewModel)] = "2-8-3_TutoCLS",
                [nameof(ViewModel.WebTRLManual.WebTRLManualViewModel)] = "2-8-4_TutoManualAfterCLS",
                [nameof(ViewModel.WebTRLManual.WebTRLManualWithBackButtonViewModel)] = "2-8-5_TutoManual",
                [nameof(ViewModel.WebTRLWired.WebTRLWiredViewModel)] = "2-8-6_TutoWired",

                [nameof(ViewModel.InputIPAddress.InputIPAddressViewModel)] = "2-9-1_InputIP",
                [nameof(ViewModel.SearchPrinterWithIPAddress.SearchPrinterWithIPAddressViewModel)] = "2-9-2_SearchingIP",
                [nameof(ViewModel.SearchPrinterWithIPAddressSuccess.SearchPrinterWithIPAddressSuccessViewModel)] = "2-9-5_SearchingIPSuccess",

                [nameof(ViewModel.ConnectionCheckForNWPrinter.ConnectionCheckForNWPrinterViewModel)] = "2-10-1_CheckingConnectNW",
                [nameof(ViewModel.ConnectionCheckForUSBPrinter.ConnectionCheckForUSBPrinterViewModel)] = "2-10-2_CheckingConnectUSB",
                [nameof(ViewModel.ConnectionCheckForNWPrinterSuccess.ConnectionCheckForNWPrinterSuccessViewModel)] = "2-10-3_ConnectSuccess",

                [nameof(ViewModel.UniqueProductsDL.UniqueProductsDLViewModel)] = "3-1-1_DLModel",
                [nameof(ViewModel.UniqueProductsDLCanceling.UniqueProductsDLCancelingViewModel)] = string.Empty,

                [nameof(ViewModel.DriverInstall.DriverInstallViewModel)] = "3-2-1_InstallDrv",

                [nameof(ViewModel.SearchPrinterAfterDriverInstall.SearchPrinterAfterDriverInstallViewModel)] = "3-3-1_SearchingNW",
                [nameof(ViewModel.QueueCreating.QueueCreatingViewModel)] = "3-3-2_CreatingQueue",

                [nameof(ViewModel.SmartGSDownload.SmartGSDownloadViewModel)] = "3-4-1_GettingStatusDL",

                [nameof(ViewModel.SmartGSStarter.SmartGSStarterViewModel)] = "3-4-5_SGSStart",
                [nameof(ViewModel.SmartGSStarter.SmartGSViewModel)] = string.Empty,

                [nameof(ViewModel.GetDeviceStatusFirst.GetDeviceStatusFirstViewModel)] = "3-5-1_GettingStatus",
                [nameof(ViewModel.GetDeviceStatusAfterSecondCheckOff.GetDeviceStatusAfterSecondCheckOffViewModel)] = string.Empty,
                [nameof(ViewModel.GetDeviceStatusAfterSecondCheckOn.GetDeviceStatusAfterSecondCheckOnViewModel)] = string.Empty,

                [nameof(ViewModel.ArrivalErrorNotifyFirst.ArrivalErrorNotifyFirstViewModel)] = "3-5-2_DetectError1",
                [nameof(ViewModel.ArrivalErrorNotifySecond.ArrivalErrorNotifySecondViewModel)] = "3-5-4_DetectError2",
                [nameof(ViewModel.GetDeviceStatusForAutoRomUpdate.GetDeviceStatusForAutoRomUpdateViewModel)] = "3-5-6_GettingStatus",

                [nameof(ViewModel.AutoRomUpdateNotSet.AutoRomUpdateNotSetViewModel)] = "3-5-7_AutoROMUpdateCheck",
                [nameof(ViewModel.AutoRomUpdateSetEnable.AutoRomUpdateSetEnableViewModel)] = "3-5-8_AutoROMUpdateAgree",
                [nameof(ViewModel.AutoRomUpdateSetDisable.AutoRomUpdateSetDisableViewModel)] = "3-5-9_AutoROMUpdateDisagree",

                [nameof(ViewModel.HeadAlignmentGuide.HeadAlignmentGuideViewModel)] = "3-5-10_PrintHeadAlignmentRecommended",

                [nameof(ViewModel.GetDeviceStatusForSubScription.GetDeviceStatusForSubScriptionViewModel)] = "3-6-3_GetSubActivationStatus",
                [nameof(ViewModel.InstallEISR.InstallEISRViewModel)] = "3-6-1_InstallEIR",
                [nameof(ViewModel.ExecuteEISR.ExecuteEISRViewModel)] = "3-6-2_ExecuteEIR",

                [nameof(ViewModel.Finish.FinishViewModel)] = "3-8-1_GoToWeb",
                [nameof(ViewModel.Finish.FinishRebootPCViewModel)] = "3-8-2_Finish",
                [nameof(ViewModel.PrinterInfoDL.PrinterInfoDLViewModel)] = "2-5-5_DLModelInfo",
                [nameof(ViewModel.PrinterInfoDLAfterCLSInduction.PrinterInfoDLAfterCLSInductionViewModel)] = "2-5-6_DLModelInfo_AfterCLS",
                [nameof(ViewModel.PrinterInfoDLAfterCLSInduction.PrinterInfoDLAfterCLSInductionNoContinueViewModel)] = "2-5-6_DLModelInfo_AfterCLS",

                [nameof(ViewModel.InstallEISRDecision.InstallEISRDecisionViewModel)] = "3-6-4_CheckEIR",

                [nameof(ViewModel.GetDeviceCapability.GetDeviceCapabilityViewModel)] = "3-10-1_GetPrinterCapability",

                //// Screen on Popup
                [ScreenDictionaries.DlgKeyName(PopupType.DetectCLS)] = "2-3-4_DetectCLS",
                [ScreenDictionaries.DlgKeyName(PopupType.DetectCLSPrinter)] = "2-3-7_DetectCLSPrinter",
                [ScreenDictionaries.DlgKeyName(PopupType.MoveToWredSearchPrinterDialog)] = "2-3-13_ContinueCLS",
                [ScreenDictionaries.DlgKeyName(PopupType.InvalidNicEnvironment)] = "2-5-4_NICInvalidError",
                [ScreenDictionaries.DlgKeyName(PopupType.ConnectCheckReattemptSupport)] = "2-10-4_ConnectFail",
                [ScreenDictionaries.DlgKeyName(PopupType.SearchPrinterAfterDriverInstallFailDialog)] = "3-3-3_SearchingError",
                [ScreenDictionaries.DlgKeyName(PopupType.SelectCLSsSsidErrOnInitialize)] = "2-7-2_CLSSelectSSID",
                [ScreenDictionaries.DlgKeyName(PopupType.SelectCLSsSsidErrAtWriteWifiSettingsFileIO)] = "2-7-2_CLSSelectSSID",
                [ScreenDictionaries.DlgKeyName(PopupType.SelectCLSsSsidErrAtSendSetting)] = "2-7-2_CLSSelectSSID",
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
                [nameof(ViewModel.Main.SetupCompleteViewModel)] = "3-7-1_SetupComplete{0}",
                [nameof(ViewModelAppAnalyzeConstants.Screen_SGSStatus)] = ViewModelAppAnalyzeConstants.Screen_SGSStatus,
            };
        }
    }
}
