namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    using System;

    /// <summary>
    /// Defines the event and screen identifiers sent for analytics tracking of the user's steps.
    /// </summary>
    public static class ViewModelAppAnalyzeConstants
    {
        /// <summary>
        /// Gets the Analytics Event SUB Active.
        /// </summary>
        public static string Event_SUBStatusActive => "Active";

        /// <summary>
        /// Gets the Analytics Event SUB Inactive.
        /// </summary>
        public static string Event_SUBStatusInactive => "Inactive";

        /// <summary>
        /// Gets the Analytics Event SUB status unknown.
        /// </summary>
        public static string Event_SUBStatusUnknown => "UnknownActivation";

        /// <summary>
        /// Gets the Analytics Event SUB status not supported.
        /// </summary>
        public static string Event_SUBStatusNotSupport => "NonSubscriptionModel";

        /// <summary>
        /// Gets the Analytics Event SUB unknown.
        /// </summary>
        public static string Event_SUBUnknown => "UnknownSubscription";

        /// <summary>
        /// Gets the Analytics Event SGS ReachedStateSGSTargetConfirmation
        /// </summary>
        public static string Event_SGSCheckTarget => "CheckSGSTarget";

        /// <summary>
        /// Gets the Analytics Event SGS ExecuteSGS
        /// </summary>
        public static string Event_ExecuteSGS => "ExecuteSGS";

        /// <summary>
        /// Gets the Analytics Event SGS SGSContentsDownloadFailed
        /// </summary>
        public static string Event_SGSContentsDownloadFailed => "SGSContentsDownloadFailed";

        /// <summary>
        /// Gets the Analytics Event SGS StartSGSGuide
        /// </summary>
        public static string Event_StartSGSGuide => "StartSGSGuide";

        /// <summary>
        /// Gets the Analytics Event SGS CompleteSGS (without download content)
        /// </summary>
        public static string Event_CompleteSGS => "CompleteSGS";

        /// <summary>
        /// Gets the Analytics Event SGS error with contents
        /// </summary>
        public static string Event_SGSErrorWithContents => "{0}";

        /// <summary>
        /// Gets the Analytics Event SGS error without contents
        /// </summary>
        public static string Event_SGSErrorWithoutContents => "{0}";

        /// <summary>
        /// Gets the SGSShowWebManual Event Name String
        /// </summary>
        public static string Event_SGSShowWebManual => "ShowWebManual";

        /// <summary>
        /// Gets the Event_ShowSGSConnectionError Event Name String
        /// </summary>
        public static string Event_ShowSGSConnectionError => "ShowSGSConnectionError";

        /// <summary>
        /// Gets the Event_SGSShowWebGS Event Name String
        /// </summary>
        public static string Event_SGSShowWebGS => "ShowWebGS";

        /// <summary>
        /// Gets the Event_SGSCompleteAppClose Event Name String
        /// </summary>
        public static string Event_SGSCompleteAppClose => "CompleteAppClose";

        /// <summary>
        /// Gets the Event id value for the select interface event
        /// </summary>
        public static string Event_SelectIF => "SelectIF_{0}";

        /// <summary>
        /// Gets the Event id value for the complete setup event
        /// </summary>
        public static string Event_SetupComplete => "SetupComplete_{0}";

        /// <summary>
        /// Gets the Event id value for printer search time out event
        /// </summary>
        public static string Event_PrinterSearchTimeout => "{0}";

        /// <summary>
        /// Gets SGS status request ID.
        /// </summary>
        public static string Screen_SGSStatus => "{0}";

        /// <summary>
        /// Gets the screen id to send on communication issue Screen
        /// </summary>
        public static string Screen_SGSCommunicationError => "Screen_SGSCommunicationError";

        /// <summary>
        /// Gets the screen id to send when the EISR install is skipped
        /// </summary>
        public static string Screen_SkipEISRInstall => "Screen_SkipEISRInstall";
    }
}
