/*
 * Log verbosity levels from None to Verbose, passed to SetSDKLogLevel.
 */
namespace EvleBex.WPF.CrossModel.AppAnalyze.Properties
{
    public enum LogLevel
    {
        None = 0,
        Error,
        Warn,
        Info,
        Verbose
    };
}
