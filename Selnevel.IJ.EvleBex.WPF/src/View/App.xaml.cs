/*
 * Runs the whole program lifetime from one static entry point. It shows a splash screen, removes
 * stale download files and starts the WPF application with a Startup handler. That handler turns
 * the command line into a start mode and parameters and hands them to the chosen runner. Any
 * exception that escapes the application run is traced along with its chain of inner exceptions.
 * Close processing and use-case cleanup always run afterwards, and only then is the PC restarted,
 * if something set the static reboot flag.
 */
namespace Selnevel.IJ.EvleBex.WPF.View
{
    using System;
    using System.Security;
    using System.Windows;
    using Selnevel.IJ.EvleBex.WPF.AppModel;
    using Selnevel.IJ.EvleBex.WPF.AppModel.CoreHandlers;
    using Selnevel.IJ.EvleBex.WPF.AppModel.Factories;
    using Selnevel.IJ.EvleBex.WPF.View.Properties;
    using Selnevel.IJ.Setup.Utility;

    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// PC再起動フラグ
        /// </summary>
        internal static bool IsNeedReboot { get; set; }

        /// <summary>
        /// エントリポイント
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var splash =
            new SplashScreen("Resources\\SplashScreen.png");
            // Passing true lets WPF close the splash screen by itself once the application has
            // loaded, so nothing else has to close it.
            splash.Show(true);

            try
            {
                EvleBexDLSrcDstMakeHandler.DeleteDLFile();
                var app = new App();
                // The handler must be attached before Run, because Run is what raises Startup.
                app.Startup += App_Startup;
                app.InitializeComponent();
                app.Run();
            }
            catch (Exception e)
            {
                LoggerFactory.GetLogger()?.TraceLog("Error Close / Exception : " + e.Message + " / source : " + e.Source + " / stackTrace : " + e.StackTrace);
                // Walks the inner exceptions from outermost to innermost so each wrapped cause
                // gets its own log line; the null-conditional calls tolerate a missing logger.
                for (Exception ex = e.InnerException; ex != null; ex = ex.InnerException)
                {
                    LoggerFactory.GetLogger()?.TraceLog("Error Close / InnerException : " + ex.Message + " / source : " + ex.Source + " / stackTrace : " + ex.StackTrace);
                }
            }
            finally
            {
                AppCloseProcessor.Execute();
                EvleBexUseCaseFactory.Cleanup();

                // The reboot comes last so that cleanup has finished before Windows is asked to
                // restart.
                if (IsNeedReboot)
                {
                    RebootPC();
                }
            }
        }

        /// <summary>
        /// Appのスタート時のイベントハンドラ
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">スタート時に引数が存在しない場合null、存在する場合引数が存在する。</param>
        private static void App_Startup(object sender, StartupEventArgs e)
        {
            if (e?.Args == null)
            {
                Current.Shutdown();
            }

            string exeModeStr;
            string[] argsAfterSecondArg;
            ArgsHandler.SeparateArgs(e.Args, out exeModeStr, out argsAfterSecondArg);

            ExeMode exeMode = ArgsHandler.GetExeMode(exeModeStr);
            var exeParams = ArgsHandler.GetParams(argsAfterSecondArg);

            var modeRunner = new ExeModeRunner(exeMode);
            modeRunner.Run?.Invoke(exeParams);
        }

        private static void RebootPC()
        {
            IntPtr hToken;
            // The shutdown privilege is enabled on this process's own token before the reboot is
            // requested, and the token handle is closed at the end.
            NativeMethods.OpenProcessToken(NativeMethods.GetCurrentProcess(), 0x28, out hToken);

            NativeMethods.TOKEN_PRIVILEGES tokenPrivileges = default(NativeMethods.TOKEN_PRIVILEGES);
            tokenPrivileges.Attributes = 2;
            tokenPrivileges.PrivilegeCount = 1;
            NativeMethods.LookupPrivilegeValue(null, "SeShutdownPrivilege", out tokenPrivileges.Luid);

            NativeMethods.AdjustTokenPrivileges(hToken, false, ref tokenPrivileges, 0, IntPtr.Zero, IntPtr.Zero);
            NativeMethods.ExitWindowsEx(NativeMethods.ExitWindows.EWX_REBOOT, 0);

            NativeMethods.CloseHandle(hToken);
        }
    }
}
