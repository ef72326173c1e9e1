/*
 * Runs a method of one of the DLL wrappers by name, for requests that arrive from another process.
 * The wrapper is found by its class or interface name (short or full), the method by name and
 * parameter count, and string arguments are converted to the parameter types (enums by name,
 * numbers and booleans in the invariant culture, IntPtr as a number). Out and ref values come back
 * in the argument array. A request dictionary carries "Type", "API", "Param" (arguments separated
 * by '|') and optionally "GenericType"; a result dictionary carries "Return" and "Param0".."ParamN".
 */
namespace Selnevel.IJ.Setup.Core.CoreHandlers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.ICoreHandlers;

    /// <summary>
    /// API実行ハンドラ
    /// </summary>
    public class ApiHandler : IApiHandler
    {
        public const string RequestTypeKey = "Type";
        public const string RequestApiKey = "API";
        public const string RequestParamKey = "Param";
        public const string RequestGenericTypeKey = "GenericType";
        public const string ResultReturnKey = "Return";
        public const string ResultParamKeyPrefix = "Param";
        private const char ParamSeparator = '|';

        private readonly IEnumerable<object> dllWrapperList;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiHandler"/> class.
        /// </summary>
        public ApiHandler(IEnumerable<object> dllWrapperList)
        {
            this.dllWrapperList = dllWrapperList ?? Enumerable.Empty<object>();
        }

        /// <inheritdoc/>
        public object ExecuteAPI<TRet>(string typeName, string apiName, ref object[] args)
        {
            return this.Execute(typeName, apiName, ref args, null);
        }

        /// <inheritdoc/>
        public object ExecuteAPI<TRet, T>(string typeName, string apiName, ref object[] args)
        {
            return this.Execute(typeName, apiName, ref args, typeof(T));
        }

        /// <summary>
        /// 要求を型名・API名・引数・ジェネリック型に分解する
        /// </summary>
        public static bool AnalyzeRequest(IReadOnlyDictionary<string, object> request, out string typeName, out string apiName, out object[] args, out Type genericType)
        {
            typeName = null;
            apiName = null;
            args = null;
            genericType = null;
            if (request == null
                || !request.TryGetValue(RequestTypeKey, out var typeValue)
                || !request.TryGetValue(RequestApiKey, out var apiValue))
            {
                return false;
            }

            typeName = typeValue as string;
            apiName = apiValue as string;
            if (string.IsNullOrEmpty(typeName) || string.IsNullOrEmpty(apiName))
            {
                return false;
            }

            if (request.TryGetValue(RequestGenericTypeKey, out var genericValue) && genericValue is string genericTypeName && genericTypeName.Length > 0)
            {
                genericType = Type.GetType(genericTypeName);
                if (genericType == null)
                {
                    return false;
                }
            }

            request.TryGetValue(RequestParamKey, out var paramValue);
            args = paramValue as object[] ?? ConvertParamStrToObject(apiName, paramValue as string, genericType);
            return true;
        }

        /// <summary>
        /// 引数文字列を引数配列にする (変換は実行時にパラメータの型に合わせて行う)
        /// </summary>
        public static object[] ConvertParamStrToObject(string apiName, string paramStr, Type genericType)
        {
            if (string.IsNullOrEmpty(paramStr))
            {
                return new object[0];
            }

            return paramStr.Split(ParamSeparator).Cast<object>().ToArray();
        }

        /// <summary>
        /// 戻り値と引数(out/ref の結果を含む)を結果の辞書にする
        /// </summary>
        public static IReadOnlyDictionary<string, object> CreateResultDictionary(object returnValue, object[] args)
        {
            var result = new Dictionary<string, object> { { ResultReturnKey, returnValue } };
            for (var i = 0; i < (args?.Length ?? 0); i++)
            {
                result.Add(ResultParamKeyPrefix + i.ToString(CultureInfo.InvariantCulture), args[i]);
            }

            return result;
        }

        /// <summary>
        /// 指定の引数型を持つジェネリックメソッドを、型引数を与えて取得する
        /// </summary>
        public static MethodInfo GetApiMethodInfo(Type type, string methodName, Type[] argTypes, Type genericType)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName
                    && m.IsGenericMethodDefinition
                    && m.GetGenericArguments().Length == 1
                    && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(argTypes));
            return method?.MakeGenericMethod(genericType);
        }

        private object Execute(string typeName, string apiName, ref object[] args, Type genericType)
        {
            args = args ?? new object[0];
            var wrapper = this.dllWrapperList.FirstOrDefault(w => w != null && IsNamed(w.GetType(), typeName));
            if (wrapper == null)
            {
                CrossModelHandler.TraceLog("ExecuteAPI: no wrapper " + typeName);
                return null;
            }

            var argCount = args.Length;
            var method = wrapper.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == apiName
                    && m.GetParameters().Length == argCount
                    && m.IsGenericMethodDefinition == (genericType != null));
            if (method == null)
            {
                CrossModelHandler.TraceLog("ExecuteAPI: no method " + typeName + "." + apiName);
                return null;
            }

            if (genericType != null)
            {
                method = method.MakeGenericMethod(genericType);
            }

            var parameters = method.GetParameters();
            for (var i = 0; i < argCount; i++)
            {
                args[i] = ConvertArgument(args[i], parameters[i].ParameterType);
            }

            return method.Invoke(wrapper, args);
        }

        private static bool IsNamed(Type type, string typeName)
        {
            return type.Name == typeName || type.FullName == typeName
                || type.GetInterfaces().Any(i => i.Name == typeName || i.FullName == typeName);
        }

        private static object ConvertArgument(object arg, Type parameterType)
        {
            var type = parameterType.IsByRef ? parameterType.GetElementType() : parameterType;
            if (!(arg is string text) || type == typeof(string) || type == typeof(object))
            {
                return arg;
            }

            // An out argument has no value to send, so an empty one is passed as null.
            if (parameterType.IsByRef && text.Length == 0)
            {
                return null;
            }

            var underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                if (text.Length == 0)
                {
                    return null;
                }

                type = underlying;
            }

            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }

            if (type == typeof(IntPtr))
            {
                return new IntPtr(long.Parse(text, CultureInfo.InvariantCulture));
            }

            if (typeof(IConvertible).IsAssignableFrom(type))
            {
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }

            return arg;
        }
    }
}
