/*
 * Holds one process-wide logger and proxy factory, set by Initialize; each call replaces the
 * previous pair, and before the first call GetLogger returns null.
 */
using Selnevel.IJ.Common.Utility.ICrossModel;

namespace Selnevel.IJ.Common.Utility
{
    public static class LoggerFactory
    {
        private static ILogHandler logger;
        private static IAutoLogProxyFactory autoLogProxyFactory;

        /// <summary>
        /// ログ出力機能の初期化
        /// </summary>
        public static void Initialize(ILogHandler logger, IAutoLogProxyFactory autoLogProxyFactory)
        {
            LoggerFactory.logger = logger;
            LoggerFactory.autoLogProxyFactory = autoLogProxyFactory;
        }

        /// <summary>
        /// Falls back to the unwrapped instance when Initialize has not run, when the proxy factory
        /// is null, or when it returns null.
        /// </summary>
        public static T CreateAutoLogger<T>(this T originalInstance) where T : class => CreateAutoLogProxy(originalInstance) ?? originalInstance;

        public static ILogHandler GetLogger() => logger;

        private static T CreateAutoLogProxy<T>(T originalInstance) where T : class => autoLogProxyFactory?.CreateAutoLogProxy(originalInstance, logger);
    }
}
