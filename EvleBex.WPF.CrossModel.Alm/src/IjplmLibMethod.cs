/*
 * Wraps the native library in static helpers. LoadIjplmLib calls LoadLibrary on the given path,
 * then resolves the "WriteAppInfoW" export into a delegate stored in the static WriteAppInfo
 * property. FreeIjplmLib releases a handle obtained that way. The property is shared by all
 * callers, and each successful load replaces it.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Selnevel.IJ.Common.Utility;

namespace EvleBex.WPF.CrossModel.Alm
{
    /// <summary>
    /// IjpLm.dll の Dll 関数群。
    /// </summary>
    internal class IjplmLibMethod
    {
        #region Of WinApi

        /// <summary> アプリケーション情報 </summary>
        public static Properties.NativeMethods.WriteAppInfoApi WriteAppInfo
        {
            get;
            private set;
        }

        #endregion Of WinApi

        #region Method

        #region 親で管理するMethod

        /// <summary>
        /// IJPLMStandAlone.dllのFunction取得
        /// </summary>
        /// <param name="dllPath">IJPLMStandAloneのPATH</param>
        /// <param name="hLib">FreeIJPLMLibを行うまでの固有ハンドル</param>
        /// <returns>true:初期化成功時 /false:初期化失敗時</returns>
        public static bool LoadIjplmLib(string dllPath, out IntPtr hLib)
        {
            // An empty string is rejected with ArgumentNullException, not ArgumentException.
            if (string.IsNullOrEmpty(dllPath))
            {
                throw new ArgumentNullException(nameof(dllPath));
            }

            hLib = Properties.NativeMethods.LoadLibrary(dllPath);
            // A zero handle means LoadLibrary failed; false is returned and no delegate is
            // resolved.
            if (hLib == IntPtr.Zero)
            {
                return false;
            }

            // A missing export gives a zero address from GetProcAddress, and turning a zero
            // address into a delegate throws. That exception is traced and rethrown rather than
            // turned into false.
            WriteAppInfo = (Properties.NativeMethods.WriteAppInfoApi)GetDelegateFromCnwiimmLib(hLib, WriteAppInfoMethod, typeof(Properties.NativeMethods.WriteAppInfoApi));

            return WriteAppInfo != null;
        }

        /// <summary>
        /// IJPLMStandAloneのHandler解放処理
        /// </summary>
        /// <param name="hLib">FreeIJPLMLibを解放したいハンドル</param>
        public static void FreeIjplmLib(IntPtr hLib)
        {
            // Skipping a zero handle means the wrapper, which resets its handle to zero after
            // freeing, cannot free the same handle twice.
            if (hLib != IntPtr.Zero)
            {
                Properties.NativeMethods.FreeLibrary(hLib);
            }
        }

        /// <summary>
        /// IjpLm.dllのFunction情報取得
        /// </summary>
        /// <param name="hLib">IjpLmのハンドル</param>
        /// <param name="method">設定する関数名</param>
        /// <param name="type">変換した型</param>
        /// <returns>Dll 関数情報</returns>
        private static Delegate GetDelegateFromCnwiimmLib(IntPtr hLib, string method, Type type)
        {
            try
            {
                return Marshal.GetDelegateForFunctionPointer(Properties.NativeMethods.GetProcAddress(hLib, method), type);
            }
            catch (Exception e)
            {
                CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "Exception:{0}", e), nameof(GetDelegateFromCnwiimmLib));
                // A bare throw rethrows with the original stack trace after the trace entry is
                // written.
                throw;
            }
        }

        #endregion 親で管理するMethod

        #endregion Method

        #region Field

        /// <summary> アプリケーション情報 </summary>
        private const string WriteAppInfoMethod = "WriteAppInfoW";

        #endregion Field
    }
}
