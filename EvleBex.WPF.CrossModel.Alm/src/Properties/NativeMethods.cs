using System;
using System.Runtime.InteropServices;

namespace EvleBex.WPF.CrossModel.Alm.Properties
{
    /// <summary>
    /// WIN32 feature API methods.
    /// </summary>
    internal class NativeMethods
    {
        /// <summary>
        /// Core system provider interface file name
        /// </summary>
        private const string Kernel32Dll = @"kernel32.dll";

        /// <summary>
        /// The application-defined function IjplmLibMethod to obtain the reference Function.
        /// </summary>
        /// <param name="filePath">Library file name (DLL).</param>
        /// <returns>Handler.</returns>
        [DllImport(Kernel32Dll, EntryPoint = "LoadLibrary", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr LoadLibrary(string filePath);

        /// <summary>
        /// The app card method to obtain the entry point of the function.
        /// </summary>
        /// <param name="hModule">Handler.</param>
        /// <param name="lpProcName">Function name.</param>
        /// <returns>Function address. It is NULL if you can not get it If you can not get it.</returns>
        [DllImport(Kernel32Dll, EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

        /// <summary>
        /// The app card method to unload the Dll library.
        /// </summary>
        /// <param name="hLibModule">Handler.</param>
        /// <returns>succeeded false: If it fails.</returns>
        [DllImport(Kernel32Dll, EntryPoint = "FreeLibrary", CallingConvention = CallingConvention.StdCall)]
        internal static extern int FreeLibrary(IntPtr hLibModule);

        #region Declarative WIN32 feature API function prototype

        /// <summary>
        /// Applies the information WriteAppInfoW.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <param name="appName">Application name.</param>
        /// <param name="src">Application information character string.</param>
        /// <returns>True: Always returns True</returns>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal delegate bool WriteAppInfoApi(string fileName, string appName, string src);

        #endregion Declarative WIN32 feature API function prototype
    }
}
