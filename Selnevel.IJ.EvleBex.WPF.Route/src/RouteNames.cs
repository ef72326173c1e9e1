/*
 * Screen, command and process names the route navigators compare with the history and return.
 * Each value is the nameof name the screens register: view model class names, and command
 * names ending in "Command" (CommandNames leaves that suffix off its member names).
 */
namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// Screen names that a navigator returns from GetNextViewModelName or compares with the
    /// history. These are const strings, so C# copies each value into every calling assembly at
    /// build time, and changing one needs a rebuild of all assemblies that use it. Being const,
    /// they can also serve as case labels in a switch on a name.
    /// </summary>
    public static class ViewModelNameTypes
    {
        /// <summary>
        /// Navigators compare names with ==, which on strings is ordinal and case-sensitive, so a
        /// value must equal the registered class name character for character. A value that drifts
        /// from its member name still compiles but never matches.
        /// </summary>
        public const string ArrivalErrorNotifyFirstViewModel = "ArrivalErrorNotifyFirstViewModel";
        public const string ArrivalErrorNotifySecondViewModel = "ArrivalErrorNotifySecondViewModel";
        public const string AutoRomUpdateNotSetViewModel = "AutoRomUpdateNotSetViewModel";
        public const string AutoRomUpdateSetDisableViewModel = "AutoRomUpdateSetDisableViewModel";
        public const string AutoRomUpdateSetEnableViewModel = "AutoRomUpdateSetEnableViewModel";
        public const string CLSConnectionViewModel = "CLSConnectionViewModel";
        public const string ConnectionCheckForNWPrinterViewModel = "ConnectionCheckForNWPrinterViewModel";
        public const string ConnectionCheckForUSBPrinterViewModel = "ConnectionCheckForUSBPrinterViewModel";
        public const string DetectUSBDeviceViewModel = "DetectUSBDeviceViewModel";
        public const string GetDeviceStatusAfterSecondCheckOffViewModel = "GetDeviceStatusAfterSecondCheckOffViewModel";
        public const string GetDeviceStatusAfterSecondCheckOnViewModel = "GetDeviceStatusAfterSecondCheckOnViewModel";
        /// <summary>
        /// The same text is also defined as Constants.ViewModelName.GetDeviceStatusFirstViewModel,
        /// so the two must be changed together; otherwise code using one constant stops matching
        /// code using the other.
        /// </summary>
        public const string GetDeviceStatusFirstViewModel = "GetDeviceStatusFirstViewModel";
        public const string GetDeviceStatusForAutoRomUpdateViewModel = "GetDeviceStatusForAutoRomUpdateViewModel";
        /// <summary>
        /// Also repeated in Constants.ViewModelName with identical text, as are
        /// InstallEISRDecisionViewModel, QueueCreatingViewModel and WelcomeViewModel below.
        /// </summary>
        public const string GetDeviceStatusForSubScriptionViewModel = "GetDeviceStatusForSubScriptionViewModel";
        public const string HeadAlignmentGuideViewModel = "HeadAlignmentGuideViewModel";
        public const string InductionLocationServiceViewModel = "InductionLocationServiceViewModel";
        public const string InputIPAddressViewModel = "InputIPAddressViewModel";
        public const string InstallEISRDecisionViewModel = "InstallEISRDecisionViewModel";
        public const string QueueCreatingViewModel = "QueueCreatingViewModel";
        public const string SearchFullPrinterViewModel = "SearchFullPrinterViewModel";
        public const string SearchPrinterAfterDriverInstallViewModel = "SearchPrinterAfterDriverInstallViewModel";
        public const string SearchTargetWiredPrinterViewModel = "SearchTargetWiredPrinterViewModel";
        public const string SearchTargetWirelessPrinterViewModel = "SearchTargetWirelessPrinterViewModel";
        public const string SearchWiredPrinterViewModel = "SearchWiredPrinterViewModel";
        public const string SearchWirelessPrinterFailViewModel = "SearchWirelessPrinterFailViewModel";
        public const string SearchWirelessPrinterSuccessViewModel = "SearchWirelessPrinterSuccessViewModel";
        public const string SearchWirelessPrinterViewModel = "SearchWirelessPrinterViewModel";
        public const string SelectIFForCommonProductsViewModel = "SelectIFForCommonProductsViewModel";
        public const string SelectIFForUniqueProductsViewModel = "SelectIFForUniqueProductsViewModel";
        public const string SelectIFForWirelessDirectViewModel = "SelectIFForWirelessDirectViewModel";
        public const string SelectIFForWirelessViewModel = "SelectIFForWirelessViewModel";
        public const string SmartGSDownloadViewModel = "SmartGSDownloadViewModel";
        public const string SmartGSViaUsbCompleteViewModel = "SmartGSViaUsbCompleteViewModel";
        public const string SmartGSViaUsbStarterViewModel = "SmartGSViaUsbStarterViewModel";
        public const string SmartGSViaUsbViewModel = "SmartGSViaUsbViewModel";
        public const string WCKeyCheckViewModel = "WCKeyCheckViewModel";
        public const string WCKeyPushInstructionViewModel = "WCKeyPushInstructionViewModel";
        public const string WebTRLCLSViewModel = "WebTRLCLSViewModel";
        public const string WebTRLManualWithBackButtonViewModel = "WebTRLManualWithBackButtonViewModel";
        public const string WebTRLManualWithSelectIFViewModel = "WebTRLManualWithSelectIFViewModel";
        public const string WebTRLWiredViewModel = "WebTRLWiredViewModel";
        /// <summary>
        /// Constants.ViewModelName.WelcomeViewModel holds the same text, so code using either
        /// constant gets the same name.
        /// </summary>
        public const string WelcomeViewModel = "WelcomeViewModel";
        public const string WirelessRouterCheckViewModel = "WirelessRouterCheckViewModel";
    }

    /// <summary>
    /// Command names as the history records them, compared with
    /// ActivityHistory.LastCommandAsClone.CommandName. CommonProductsDLRouteNavigator resolves
    /// CommandNames to this class, because a type in its own namespace wins over one brought in by
    /// a using directive.
    /// </summary>
    public static class CommandNames
    {
        /// <summary>
        /// Member names leave off the Command suffix and the values add it, so
        /// CommandNames.AgreeEULA is the text AgreeEULACommand.
        /// </summary>
        public const string AgreeEULA = "AgreeEULACommand";
        public const string AlternativeMethod = "AlternativeMethodCommand";
        /// <summary>
        /// Holds the same text as ViewModelCommandNameTypes.AutoNavigateCommand, so either constant
        /// matches the same recorded command. The same pairing holds for Connect, ConnectByUSB,
        /// Continue, InnerGotoNext, NextButton, OtherConnectIF, OtherConnectIFInPopup,
        /// OtherPrinter, UsbSetup and WifiInfraSetup.
        /// </summary>
        public const string AutoNavigate = "AutoNavigateCommand";
        public const string Connect = "ConnectCommand";
        public const string ConnectByUSB = "ConnectByUSBCommand";
        public const string ConnectByWired = "ConnectByWiredCommand";
        public const string ConnectByWireless = "ConnectByWirelessCommand";
        public const string ConnectOtherPrinter = "ConnectOtherPrinterCommand";
        public const string Continue = "ContinueCommand";
        /// <summary>
        /// Unlike its neighbours, the value equals the member name with no Command suffix added, so
        /// it matches only a command recorded under exactly that text.
        /// </summary>
        public const string InnerCommandForSelectCancel = "InnerCommandForSelectCancel";
        public const string InnerGotoClsFail = "InnerGotoClsFailCommand";
        public const string InnerGotoNext = "InnerGotoNextCommand";
        /// <summary>
        /// CommonProductsDLRouteNavigator uses InnerMessageBoxNo and InnerMessageBoxYes to tell the
        /// two answers of its inner message box apart. Swapping the two texts would swap the
        /// screens they lead to.
        /// </summary>
        public const string InnerMessageBoxNo = "InnerMessageBoxNoCommand";
        public const string InnerMessageBoxYes = "InnerMessageBoxYesCommand";
        public const string InnerNextLocationServiceOff = "InnerNextLocationServiceOffCommand";
        public const string InnerNextLocationServiceOn = "InnerNextLocationServiceOnCommand";
        public const string NextButton = "NextButtonCommand";
        public const string OtherConnectIF = "OtherConnectIFCommand";
        public const string OtherConnectIFInPopup = "OtherConnectIFInPopupCommand";
        public const string OtherPrinter = "OtherPrinterCommand";
        public const string OtherSelectionButton = "OtherSelectionButtonCommand";
        public const string ReturnToOriginalSsid = "ReturnToOriginalSsidCommand";
        public const string SearchAgain = "SearchAgainCommand";
        public const string SetTargetAndConnect = "SetTargetAndConnectCommand";
        /// <summary>
        /// CommonProductsDLRouteNavigator tests ShowSendingInfoDetails and
        /// ShowSendingInfoDetailsForChina with equality, not a prefix match, so the shorter name
        /// never catches the longer one.
        /// </summary>
        public const string ShowSendingInfoDetails = "ShowSendingInfoDetailsCommand";
        public const string ShowSendingInfoDetailsForChina = "ShowSendingInfoDetailsForChinaCommand";
        public const string UsbSetup = "UsbSetupCommand";
        public const string WifiInfraSetup = "WifiInfraSetupCommand";
    }

    /// <summary>
    /// Here the member names carry the full Command suffix, so each value equals its member name
    /// exactly.
    /// </summary>
    public static class ViewModelCommandNameTypes
    {
        /// <summary>
        /// Same text as CommandNames.AutoNavigate. That entry lists the other values the two
        /// classes share.
        /// </summary>
        public const string AutoNavigateCommand = "AutoNavigateCommand";
        public const string BackToTopCommand = "BackToTopCommand";
        public const string ConnectByUSBCommand = "ConnectByUSBCommand";
        public const string ConnectCommand = "ConnectCommand";
        public const string ContinueCommand = "ContinueCommand";
        public const string DefaultNextButtonCommand = "DefaultNextButtonCommand";
        public const string IPSearchButtonCommand = "IPSearchButtonCommand";
        public const string InnerErrorSkipGotoNextCommand = "InnerErrorSkipGotoNextCommand";
        public const string InnerGotoCheckRouterCommand = "InnerGotoCheckRouterCommand";
        public const string InnerGotoNextCommand = "InnerGotoNextCommand";
        public const string InnerGotoWCNoCommand = "InnerGotoWCNoCommand";
        public const string InnerGotoWCYesCommand = "InnerGotoWCYesCommand";
        public const string InnerMessageBoxOkCommand = "InnerMessageBoxOkCommand";
        public const string InnerSelectIFForCommonProductsCommand = "InnerSelectIFForCommonProductsCommand";
        public const string InnerSelectIFForUniqueProductsCommand = "InnerSelectIFForUniqueProductsCommand";
        /// <summary>
        /// Differs from DefaultNextButtonCommand above only by its prefix, so under == comparison
        /// the two are separate commands.
        /// </summary>
        public const string NextButtonCommand = "NextButtonCommand";
        public const string OtherConnectIFCommand = "OtherConnectIFCommand";
        public const string OtherConnectIFInPopupCommand = "OtherConnectIFInPopupCommand";
        public const string OtherPrinterCommand = "OtherPrinterCommand";
        public const string SelectInfraInnerCommand = "SelectInfraInnerCommand";
        public const string SelectWifiIfInnerCommand = "SelectWifiIfInnerCommand";
        public const string SelectWiredIfInnerCommand = "SelectWiredIfInnerCommand";
        public const string SetDisableCommand = "SetDisableCommand";
        public const string SetEnableCommand = "SetEnableCommand";
        public const string UsbSetupCommand = "UsbSetupCommand";
        public const string WifiInfraSetupCommand = "WifiInfraSetupCommand";
    }

    /// <summary>
    /// Names of view-model processes, kept apart from the command names. The values again equal the
    /// member names.
    /// </summary>
    public static class ViewModelProcessNameTypes
    {
        public const string PreAutoNavigateProcess = "PreAutoNavigateProcess";
        public const string PreNextProcess = "PreNextProcess";
        public const string StartupProcess = "StartupProcess";
    }

    /// <summary>
    /// Callers reach these names through the nested class, as
    /// Constants.ViewModelName.FinishViewModel.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// A second set of screen names. Five of them repeat ViewModelNameTypes entries with
        /// identical text, and the rest appear only here.
        /// </summary>
        public static class ViewModelName
        {
            public const string DriverInstallViewModel = "DriverInstallViewModel";
            public const string ExecuteEISRViewModel = "ExecuteEISRViewModel";
            public const string FinishLFPViewModel = "FinishLFPViewModel";
            public const string FinishRebootPCViewModel = "FinishRebootPCViewModel";
            public const string FinishSubscriptionViewModel = "FinishSubscriptionViewModel";
            public const string FinishViewModel = "FinishViewModel";
            public const string GetDeviceCapabilityViewModel = "GetDeviceCapabilityViewModel";
            public const string GetDeviceStatusFirstViewModel = "GetDeviceStatusFirstViewModel";
            public const string GetDeviceStatusForSubScriptionViewModel = "GetDeviceStatusForSubScriptionViewModel";
            public const string InstallEISRDecisionViewModel = "InstallEISRDecisionViewModel";
            public const string InstallEISRViewModel = "InstallEISRViewModel";
            public const string QueueCreatingViewModel = "QueueCreatingViewModel";
            public const string SetupCompleteViewModel = "SetupCompleteViewModel";
            public const string SmartGSStarterViewModel = "SmartGSStarterViewModel";
            public const string SmartGSViewModel = "SmartGSViewModel";
            public const string UniqueProductsDLCancelingViewModel = "UniqueProductsDLCancelingViewModel";
            public const string UniqueProductsDLViewModel = "UniqueProductsDLViewModel";
            /// <summary>
            /// Navigators such as CommonProductsDLRouteNavigator return screen names as string
            /// literals rather than these constants, so renaming a screen means searching for the
            /// literal text as well.
            /// </summary>
            public const string WelcomeViewModel = "WelcomeViewModel";
        }
    }
}
