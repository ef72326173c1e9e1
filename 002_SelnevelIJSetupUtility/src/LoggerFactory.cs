/*
 * Holds one process-wide logger and proxy factory, set by Initialize; each call replaces the
 * previous pair, and before the first call GetLogger returns null.
 */
using Selnevel.IJ.Setup.Utility.ICrossModel;

namespace Selnevel.IJ.Setup.Utility
{
    public class LoggerFactory
    {
        private static LoggerFactory loggerFactory;
        private readonly ILogHandler logger;
        private readonly IAutoLogProxyFactory autoLogProxyFactory;

        private LoggerFactory(ILogHandler logger, IAutoLogProxyFactory autoLogProxyFactory)
        {
            this.logger = logger;
            this.autoLogProxyFactory = autoLogProxyFactory;
        }

        /// <summary>
        /// ログ出力機能の初期化
        /// </summary>
        public static void Initialize(ILogHandler logger, IAutoLogProxyFactory autoLogProxyFactory)
        {
            loggerFactory = new LoggerFactory(logger, autoLogProxyFactory);
        }

        /// <summary>
        /// Falls back to the unwrapped instance when Initialize has not run, when the proxy factory
        /// is null, or when it returns null.
        /// </summary>
        public static T CreateAutoLogger<T>(T originalInstance) where T : class => loggerFactory?.CreateAutoLogProxy(originalInstance) ?? originalInstance;

        public static ILogHandler GetLogger() => loggerFactory?.logger;

        private T CreateAutoLogProxy<T>(T originalInstance) where T : class => autoLogProxyFactory?.CreateAutoLogProxy(originalInstance, logger);
    }
}
