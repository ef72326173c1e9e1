/*
 * Remoting proxy that forwards every call made through it to the wrapped instance. It raises
 * BeforeExecute with the call message before the call, AfterExecute with the return message after
 * it, and ErrorExecuting with the return message holding the exception when the call throws; the
 * exception then reaches the caller unchanged. Only interfaces and MarshalByRefObject types can be
 * proxied: for any other type the constructor throws ArgumentException.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Selnevel.IJ.Common.App.AutoLog {
    internal class DynamicProxy : RealProxy {
        private readonly object decorated;

        public DynamicProxy(object decorated, Type type) : base(type) {
            this.decorated = decorated ?? throw new ArgumentNullException(nameof(decorated));
        }

        public event EventHandler<IMethodCallMessage> BeforeExecute;

        public event EventHandler<IMethodReturnMessage> AfterExecute;

        public event EventHandler<IMethodReturnMessage> ErrorExecuting;

        public override IMessage Invoke(IMessage msg) {
            var methodCall = (IMethodCallMessage)msg;
            BeforeExecute?.Invoke(this, methodCall);

            // The argument array is passed as it is, so out and ref values written by the call are
            // handed back to the caller through the return message.
            var args = methodCall.Args;
            IMethodReturnMessage methodReturn;
            try {
                var result = ImplementationOf(methodCall.MethodBase).Invoke(decorated, args);
                methodReturn = new ReturnMessage(result, args, args.Length, methodCall.LogicalCallContext, methodCall);
            } catch (TargetInvocationException e) {
                methodReturn = new ReturnMessage(e.InnerException, methodCall);
                ErrorExecuting?.Invoke(this, methodReturn);
                return methodReturn;
            }

            AfterExecute?.Invoke(this, methodReturn);
            return methodReturn;
        }

        /// <summary>
        /// The wrapped class's own method for an interface method, so the call does not go through
        /// the interface by reflection (which Mono refuses on a ContextBoundObject).
        /// </summary>
        private MethodBase ImplementationOf(MethodBase method) {
            var interfaceType = method.DeclaringType;
            if (!interfaceType.IsInterface) {
                return method;
            }
            var generic = method.IsGenericMethod ? ((MethodInfo)method).GetGenericMethodDefinition() : method;
            var map = decorated.GetType().GetInterfaceMap(interfaceType);
            var target = map.TargetMethods[Array.IndexOf(map.InterfaceMethods, generic)];
            return method.IsGenericMethod ? target.MakeGenericMethod(method.GetGenericArguments()) : target;
        }
    }
}
