/*
 * Exposes the host-set app-model settings (IAppModelSettings, set by the application at start).
 */
using System;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.Properties
{
    public static class AppModelSettings
    {
        public static IAppModelSettings Settings { get; set; }

        /// <summary>
        /// WindowHandle of the main window (IntPtr.Zero until the window sets it)
        /// </summary>
        public static IntPtr ApplicationWindowHandle => Settings?.ApplicationWindowHandle ?? IntPtr.Zero;

        public static uint EIRExecuteTimeout => Settings?.EIRExecuteTimeout ?? 0;

        public static uint AppAnalyzeSendTimeout => Settings?.AppAnalyzeSendTimeout ?? 0;

        public static AccountType LoginUserAccount => Settings?.LoginUserAccount ?? AccountType.Empty;

        public static string DotNetVersion => Settings?.DotNetVersion;

        public static string SelectedLangId => Settings?.SelectedLangId;
    }
}
