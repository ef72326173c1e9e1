/*
 * Dispatches API calls, named by type and method, to an ApiHandler built from the same wrapper
 * list. It returns the call's result together with its parameters as a read-only dictionary made
 * by ApiHandler.CreateResultDictionary. Requests arrive either as three strings or as a request
 * dictionary, and both paths reduce to a type name, an API name and an object array of parameters.
 * When a generic type is named, the matching private ExecuteAPI<T> overload is found by reflection
 * and invoked for that type, because T is known only at run time. Otherwise the non-generic
 * private overloads are called directly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// This class has a facility of providing the external communication.
    /// </summary>
    public class ExecuteApiService : ServiceBase, IServices.IExecuteApiService
    {
        /// <summary>
        /// Api handler instance.
        /// </summary>
        private readonly Core.ICoreHandlers.IApiHandler apiHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecuteApiService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">
        /// DLL wrapper list.
        /// </param>
        public ExecuteApiService(IEnumerable<object> dllWrapperList) : base(dllWrapperList) => apiHandler = LoggerFactory.CreateAutoLogger(new ApiHandler(dllWrapperList));

        #region IExecuteApiService members

        /// <summary>
        /// Analyze request string and send to respective method.
        /// </summary>
        /// <param name="typeName">
        /// this is className.
        /// </param>
        /// <param name="apiName">
        /// this is method name.In the case of method overload, distinguish by adding numbers to the end of method name.
        /// </param>
        /// <param name="paramStr">
        /// Parameter string.
        /// </param>
        /// <param name="genericTypeStr">
        /// Generic type string.
        /// </param>
        /// <returns>Instance - and its used method instance return</returns>
        public IReadOnlyDictionary<string, object> ExecuteAPI(string typeName, string apiName, string paramStr, string genericTypeStr)
        {
            // Null here means no type argument, which selects the non-generic path.
            Type genericType = null;

            if (!string.IsNullOrEmpty(genericTypeStr)) {
                // String, UInt32 and Int64 are matched by their short CLR names; any other text
                // goes to Type.GetType, which returns null for a name it cannot resolve. Example:
                // "Int32" is not namespace-qualified, so it resolves to null and runs the
                // non-generic path.
                if (genericTypeStr == typeof(string).Name) {
                    genericType = typeof(string);
                }
                else if (genericTypeStr == typeof(uint).Name) {
                    genericType = typeof(uint);
                }
                else if (genericTypeStr == typeof(long).Name) {
                    genericType = typeof(long);
                }
                else {
                    genericType = Type.GetType(genericTypeStr);
                }
            }

            // An empty or unresolvable type name lands here and runs without a type argument.
            if (genericType == null) {
                return this.ExecuteAPI(typeName, apiName, paramStr);
            }

            // These argument types select the overload that takes the parameters as one string.
            var argType = new Type[] { typeof(string), typeof(string), typeof(string) };
            var methodInfo = this.GetGenericApiMethodInfo(argType, genericType);
            // If no matching method is found, null is returned. Invoke runs the private method on
            // this instance, and any exception it throws arrives wrapped in a
            // TargetInvocationException.
            return methodInfo?.Invoke(this, new object[] { typeName, apiName, paramStr }) as IReadOnlyDictionary<string, object>;
        }

        /// <summary>
        /// Analyze request string and send to respective method.
        /// </summary>
        /// <param name="request">Request string to be analyzed.</param>
        /// <returns>Instance - and its used method instance return</returns>
        public IReadOnlyDictionary<string, object> ExecuteAPI(IReadOnlyDictionary<string, object> request)
        {
            // AnalyzeRequest splits the dictionary into type name, API name, parameter array and
            // generic type; an invalid request is logged and yields null, not an exception.
            if (!ApiHandler.AnalyzeRequest(request, out var typeName, out var apiName, out var parameterArray, out var genericType)) {
                CrossModelHandler.TraceLog("Request is Invalid");
                return null;
            }

            if (genericType == null) {
                return this.ExecuteAPI(typeName, apiName, parameterArray);
            }

            // The parameters are already an object array here, so the object[] overload is
            // selected.
            var argType = new Type[] { typeof(string), typeof(string), typeof(object[]) };
            var methodInfo = this.GetGenericApiMethodInfo(argType, genericType);
            return methodInfo?.Invoke(this, new object[] { typeName, apiName, parameterArray }) as IReadOnlyDictionary<string, object>;
        }

        /// <summary>
        /// Find Api Method with generic type.
        /// </summary>
        /// <param name="argTypes">Arguments type</param>
        /// <param name="genericType">Generic type</param>
        /// <returns>Found Method Info. If not found, return null.</returns>
        private MethodInfo GetGenericApiMethodInfo(Type[] argTypes, Type genericType)
        {
            if (genericType == null) {
                throw new ArgumentNullException(nameof(genericType));
            }

            // nameof yields only the string ExecuteAPI, so the search runs over this service's own
            // ExecuteAPI methods on its runtime type; GetApiMethodInfo matches the argument types
            // and applies genericType.
            return ApiHandler.GetApiMethodInfo(this.GetType(), nameof(this.ExecuteAPI), argTypes, genericType);
        }
        #endregion

        #region Execute methods
        /// <summary>
        /// Execute API.
        /// </summary>
        /// <param name="typeName">
        /// Type name
        /// </param>
        /// <param name="apiName">
        /// this is methodName
        /// </param>
        /// <param name="paramStr">
        /// Parameter string.
        /// </param>
        /// <returns>
        /// Instance - And its used method instance return.
        /// If InstanceName didn't receive as XML, only return will be set to return as the key "return".
        /// </returns>
        private IReadOnlyDictionary<string, object> ExecuteAPI(string typeName, string apiName, string paramStr)
        {
            // The string is parsed into an object array with no generic type given, and then
            // handled as an array request.
            var paramArray = ApiHandler.ConvertParamStrToObject(apiName, paramStr, null);
            return this.ExecuteAPI(typeName, apiName, paramArray);
        }

        /// <summary>
        /// Execute API.
        /// </summary>
        /// <typeparam name="T">Generic Type</typeparam>
        /// <param name="typeName">
        /// Type name
        /// </param>
        /// <param name="apiName">
        /// this is methodName
        /// </param>
        /// <param name="paramStr">
        /// Parameter string.
        /// </param>
        /// <returns>
        /// Instance - And its used method instance return.
        /// If InstanceName didn't receive as XML, only return will be set to return as the key "return".
        /// </returns>
        private IReadOnlyDictionary<string, object> ExecuteAPI<T>(string typeName, string apiName, string paramStr)
        {
            // Same as the non-generic form, except that typeof(T) is given to the parser.
            var paramArray = ApiHandler.ConvertParamStrToObject(apiName, paramStr, typeof(T));
            return this.ExecuteAPI<T>(typeName, apiName, paramArray);
        }

        /// <summary>
        /// Execute API.
        /// </summary>
        /// <param name="typeName">
        /// Type name
        /// </param>
        /// <param name="apiName">
        /// this is methodName
        /// </param>
        /// <param name="paramArray">
        /// Parameter array.
        /// </param>
        /// <returns>
        /// Instance - And its used method instance return.
        /// If InstanceName didn't receive as XML, only return will be set to return as the key "return".
        /// </returns>
        private IReadOnlyDictionary<string, object> ExecuteAPI(string typeName, string apiName, object[] paramArray)
        {
            // The array goes by ref, so any values the handler writes back into it, or a
            // replacement array, reach the result dictionary built on the next line.
            var returnValue = this.apiHandler.ExecuteAPI<object>(typeName, apiName, ref paramArray);
            return ApiHandler.CreateResultDictionary(returnValue, paramArray);
        }

        /// <summary>
        /// Execute API.
        /// </summary>
        /// <typeparam name="T">Generic Type</typeparam>
        /// <param name="typeName">
        /// Type name
        /// </param>
        /// <param name="apiName">
        /// this is methodName
        /// </param>
        /// <param name="paramArray">
        /// Parameter array.
        /// </param>
        /// <returns>
        /// Instance - And its used method instance return.
        /// If InstanceName didn't receive as XML, only return will be set to return as the key "return".
        /// </returns>
        private IReadOnlyDictionary<string, object> ExecuteAPI<T>(string typeName, string apiName, object[] paramArray)
        {
            // Differs from the non-generic form only in passing T to the handler as its second
            // type argument.
            var returnValue = this.apiHandler.ExecuteAPI<object, T>(typeName, apiName, ref paramArray);
            return ApiHandler.CreateResultDictionary(returnValue, paramArray);
        }
        #endregion
    }
}
