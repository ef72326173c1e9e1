/*
 * Wraps an object in a proxy whose method calls report their start, end and errors to the given
 * log handler.
 */
using System;
using System.Runtime.Remoting.Messaging;
using Selnevel.IJ.Common.Utility.ICrossModel;

namespace Selnevel.IJ.Common.App.AutoLog {
    internal class AutoLogProxyFactory : IAutoLogProxyFactory {
        public T CreateAutoLogProxy<T>(T originalInstance, ILogHandler logger) where T : class {
            // A null instance yields null rather than a proxy.
            if (originalInstance == null) {
                return default(T);
            }
            T proxy;
            try {
                var dynamicProxy = new DynamicProxy(originalInstance, typeof(T));
                // A null logger still produces a proxy; the null-conditional calls simply skip
                // logging.
                dynamicProxy.BeforeExecute += (s, e) => {
                    logger?.TraceMethodStartLog(e);
                };
                dynamicProxy.AfterExecute += (s, e) => {
                    logger?.TraceMethodEndLog(e);
                };
                dynamicProxy.ErrorExecuting += (s, e) => {
                    logger?.TraceErrorLog(e);
                };
                // The as cast yields null if the proxy is not a T.
                proxy = dynamicProxy.GetTransparentProxy() as T;
            } catch (ArgumentNullException) {
                // ArgumentNullException derives from ArgumentException, so it must be caught
                // first; a null-argument failure returns null, and any other argument failure
                // returns the unwrapped instance, which still works without logging.
                proxy = default(T);
            } catch (ArgumentException) {
                proxy = originalInstance;
            }
            return proxy;
        }
    }
}
