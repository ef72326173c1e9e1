/*
 * Declares the P/Invoke entry points of a native analytics library in two parallel sets: one bound
 * to the 32-bit DLL and one bound to the 64-bit DLL. The 64-bit set carries a "64" suffix and uses
 * EntryPoint to reach the same unsuffixed exports, so both sets share one signature per export.
 * The service manager handle returned by GAAPI_GetIServiceManager is the first argument of every
 * Isvm function. A parameter builder handle comes from GAAPI_CreateParameterBuilder, is filled
 * through the Pb setters, and is released by GAAPI_DeleteParameterBuilder. Strings cross as
 * null-terminated UTF-16 (LPWStr), and bools cross as single bytes (U1).
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace EvleBex.WPF.CrossModel.AppAnalyze.Properties
{
    /// <summary>
    /// AppAnalyze4e.dll のラップクラス
    /// </summary>
    /// <remarks>
    /// P/Invokeの宣言には規約がある。
    /// 公開されている署名を変更する必要はない。
    /// ネイティブDLL内のエントリ ポイント（LoadLibrary のエクスポートされたシンボル）を指定するには、
    /// EntryPoint の名前付きフィールドを使用します（必要な場合）。
    /// 名前付きフィールド EntryPoint は、C# メソッド名を表すために name を使用しないときに必要になる場合があります。
    /// </remarks>
    static class NativeMethods
    {
        /// <summary>
        /// Path of the 32-bit library. The runtime loads a DllImport library only on the first call
        /// of a function bound to it, so a process that calls only the other set never loads this
        /// file.
        /// </summary>
        private const string APPANALYZEDLL = @"x86\AppAnalyze4e.dll";
        /// <summary>
        /// Path of the 64-bit library, kept in its own folder. A 64-bit process cannot load a
        /// 32-bit DLL (BadImageFormatException), so each process must call only the set that
        /// matches its bitness.
        /// </summary>
        private const string APPANALYZEDLL64 = @"x64\AppAnalyze4e_x64.dll";
        #region AppAnalyze API - Code
        /// <summary>
        /// Returns the native service manager handle. Handles from this 32-bit set belong to this
        /// DLL's state and must not be passed to the 64-bit functions, or the other way round.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static IntPtr GAAPI_GetIServiceManager();

        /// <summary>
        /// Creates a tracker from three strings and a debug flag and returns its handle as IntPtr.
        /// That handle is the first argument of GAAPI_TrackerSend.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static IntPtr GAAPI_IsvmNewTracker(IntPtr serviceManagerHandle, [MarshalAs(UnmanagedType.LPWStr)] string apisecret, [MarshalAs(UnmanagedType.LPWStr)] string measurementid, [MarshalAs(UnmanagedType.LPWStr)] string userid, [MarshalAs(UnmanagedType.U1)] bool bDebugMode);

        /// <summary>
        /// Takes the tracker's string identifier, not the IntPtr returned by GAAPI_IsvmNewTracker.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_IsvmRemoveTracker(IntPtr serviceManagerHandle, [MarshalAs(UnmanagedType.LPWStr)] string trackingID);

        /// <summary>
        /// dispatchTimeout is passed as a 32-bit signed int. The declaration fixes no unit.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_IsvmDispatch(IntPtr serviceManagerHandle,int dispatchTimeout);

        /// <summary>
        /// U1 on the return makes the marshaler read one byte. Without it, bool would be marshaled
        /// as a 4-byte Win32 BOOL, and any bits in the upper three bytes would be read as true.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)][return: MarshalAs(UnmanagedType.U1)]
        internal extern static bool GAAPI_IsvmGetOptOut(IntPtr serviceManagerHandle);

        /// <summary>
        /// Sets the opt-out flag for the tracker whose measurement id is given. The getter above
        /// takes no id.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_IsvmSetOptOutSpecifyTracker(IntPtr serviceManagerHandle, [MarshalAs(UnmanagedType.U1)] bool optOut, [MarshalAs(UnmanagedType.LPWStr)] string measurementid);

        /// <summary>
        /// Read side of the license agreement flag. It shares the one-byte bool rule with the
        /// setter below.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)][return: MarshalAs(UnmanagedType.U1)]
        internal extern static bool GAAPI_IsvmGetLicenseAgreement(IntPtr serviceManagerHandle);

        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_IsvmSetLicenseAgreement(IntPtr serviceManagerHandle, [MarshalAs(UnmanagedType.U1)] bool agreement);

        /// <summary>
        /// Allocates a native parameter builder. Its memory is not owned by the garbage collector,
        /// so each handle returned here must be freed with GAAPI_DeleteParameterBuilder.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static IntPtr GAAPI_CreateParameterBuilder();

        /// <summary>
        /// Frees a builder created by GAAPI_CreateParameterBuilder. The handle must not be used
        /// after this call.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_DeleteParameterBuilder(IntPtr parameterBuilder);

        /// <summary>
        /// Sends through a tracker handle with two IntPtr tables. All three arguments are raw
        /// native pointers, and the marshaler does not check them.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)][return:MarshalAs(UnmanagedType.U1)]
        internal extern static bool GAAPI_TrackerSend(IntPtr trackerHandle, IntPtr table, IntPtr adduserproperites);

        /// <summary>
        /// Takes and returns raw IntPtr values. The marshaler neither copies nor frees the memory
        /// they point to.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static IntPtr GAAPI_DbBuild(IntPtr db);

        /// <summary>
        /// Both key and value are marshaled as temporary UTF-16 copies that live only for the call.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static IntPtr GAAPI_PbSetParamString(IntPtr parameterBuilder,  [MarshalAs(UnmanagedType.LPWStr)] string key, [MarshalAs(UnmanagedType.LPWStr)] string value);

        /// <summary>
        /// ref ulong passes a pointer to a 64-bit unsigned value, not the value itself. Passing a
        /// long by reinterpretation would change how values above 9223372036854775807 are read.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static IntPtr GAAPI_PbSetParamNumber(IntPtr parameterBuilder, [MarshalAs(UnmanagedType.LPWStr)] string key, ref ulong value);

        /// <summary>
        /// With ref, U1 makes the native side receive a pointer to a single byte holding 0 or 1,
        /// not a pointer to a 4-byte BOOL.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static IntPtr GAAPI_PbSetParamBoolean(IntPtr parameterBuilder, [MarshalAs(UnmanagedType.LPWStr)] string key, [MarshalAs(UnmanagedType.U1)] ref bool value);

        /// <summary>
        /// Takes five strings after the handle, all passed as LPWStr in the order shown. Swapping
        /// two of them compiles without error but sends wrong values.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_IsvmInitialize(IntPtr serviceManagerHandle, [MarshalAs(UnmanagedType.LPWStr)] string temppath,[MarshalAs(UnmanagedType.LPWStr)] string name, [MarshalAs(UnmanagedType.LPWStr)] string id, [MarshalAs(UnmanagedType.LPWStr)] string version ,[MarshalAs(UnmanagedType.LPWStr)] string installer);

        /// <summary>
        /// The native side writes into the StringBuilder's buffer. The marshaler allocates Capacity
        /// plus one characters, so the caller must set a large enough Capacity before the call.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)][return: MarshalAs(UnmanagedType.U1)]
        internal extern static bool GAAPI_IsvmGetRegion(IntPtr serviceManagerHandle,[MarshalAs(UnmanagedType.LPWStr)] StringBuilder region);

        /// <summary>
        /// Passes user properties as a raw pointer, which matches the IntPtr returned by
        /// GAAPI_DbBuild.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_IsvmSetUserproperties(IntPtr serviceManagerHandle,IntPtr param);

        /// <summary>
        /// Returns a native pointer whose release is not declared here.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static IntPtr GAAPI_IsvmGetUserproperties(IntPtr serviceManagerHandle);

        /// <summary>
        /// dispatchInterval is a 32-bit signed int, like the dispatch timeout.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_IsvmSetDispatchInterval(IntPtr serviceManagerHandle, int dispatchInterval);

        /// <summary>
        /// LogLevel is marshaled as its underlying integer type, so the enum values must match the
        /// native constants.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_setLogLevel(LogLevel logLevel);

        /// <summary>
        /// These log settings take no service manager handle.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_setLogSize(uint size);

        /// <summary>
        /// The log file path is marshaled as a UTF-16 string.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_setLogFile([MarshalAs(UnmanagedType.LPWStr)] string logFile);

        /// <summary>
        /// One-byte bool return, as for the other getters.
        /// </summary>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)][return: MarshalAs(UnmanagedType.U1)]
        internal extern static bool GAAPI_IsvmIsActive(IntPtr serviceManagerHandle);

        #endregion

        #region AppAnalyze API - Code(x64)
        /// <summary>
        /// EntryPoint is needed here because the C# name carries a 64 suffix that the export lacks.
        /// On x64 the CallingConvention value is ignored, since that platform has a single calling
        /// convention.
        /// </summary>
        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_GetIServiceManager", CallingConvention = CallingConvention.StdCall)]
        internal extern static IntPtr GAAPI_GetIServiceManager64();

        /// <summary>
        /// Same parameter layout and one-byte debug flag as the 32-bit tracker constructor.
        /// </summary>
        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_IsvmNewTracker", CallingConvention = CallingConvention.StdCall)]
        internal extern static IntPtr GAAPI_IsvmNewTracker64(IntPtr serviceManagerHandle, [MarshalAs(UnmanagedType.LPWStr)] string apisecret, [MarshalAs(UnmanagedType.LPWStr)] string measurementid, [MarshalAs(UnmanagedType.LPWStr)] string userid, [MarshalAs(UnmanagedType.U1)] bool bDebugMode);

        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_IsvmRemoveTracker", CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_IsvmRemoveTracker64(IntPtr serviceManagerHandle, [MarshalAs(UnmanagedType.LPWStr)] string trackingID);

        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_IsvmDispatch", CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_IsvmDispatch64(IntPtr serviceManagerHandle, int dispatchTimeout);

        /// <summary>
        /// Keeps the U1 return marshaling, for the same reason as the 32-bit getter.
        /// </summary>
        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_IsvmGetOptOut", CallingConvention = CallingConvention.StdCall)][return: MarshalAs(UnmanagedType.U1)]
        internal extern static bool GAAPI_IsvmGetOptOut64(IntPtr serviceManagerHandle);

        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_IsvmSetOptOutSpecifyTracker", CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_IsvmSetOptOutSpecifyTracker64(IntPtr serviceManagerHandle, [MarshalAs(UnmanagedType.U1)] bool optOut, [MarshalAs(UnmanagedType.LPWStr)] string measurementid);

        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_IsvmGetLicenseAgreement", CallingConvention = CallingConvention.StdCall)][return: MarshalAs(UnmanagedType.U1)]
        internal extern static bool GAAPI_IsvmGetLicenseAgreement64(IntPtr serviceManagerHandle);

        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_IsvmSetLicenseAgreement", CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_IsvmSetLicenseAgreement64(IntPtr serviceManagerHandle, [MarshalAs(UnmanagedType.U1)] bool agreement);

        /// <summary>
        /// Builders created here must be freed by GAAPI_DeleteParameterBuilder64, not by the 32-bit
        /// delete.
        /// </summary>
        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_CreateParameterBuilder", CallingConvention = CallingConvention.StdCall)]
        internal extern static IntPtr GAAPI_CreateParameterBuilder64();

        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_DeleteParameterBuilder", CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_DeleteParameterBuilder64(IntPtr parameterBuilder);

        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_TrackerSend", CallingConvention = CallingConvention.StdCall)][return: MarshalAs(UnmanagedType.U1)]
        internal extern static bool GAAPI_TrackerSend64(IntPtr trackerHandle, IntPtr table, IntPtr adduserproperites);

        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_DbBuild", CallingConvention = CallingConvention.StdCall)]
        internal extern static IntPtr GAAPI_DbBuild64(IntPtr db);

        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_PbSetParamString", CallingConvention = CallingConvention.StdCall)]
        internal extern static IntPtr GAAPI_PbSetParamString64(IntPtr parameterBuilder, [MarshalAs(UnmanagedType.LPWStr)] string key, [MarshalAs(UnmanagedType.LPWStr)] string value);

        /// <summary>
        /// Same by-pointer 64-bit unsigned argument as the 32-bit setter.
        /// </summary>
        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_PbSetParamNumber", CallingConvention = CallingConvention.StdCall)]
        internal extern static IntPtr GAAPI_PbSetParamNumber64(IntPtr parameterBuilder, [MarshalAs(UnmanagedType.LPWStr)] string key, ref ulong value);

        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_PbSetParamBoolean", CallingConvention = CallingConvention.StdCall)]
        internal extern static IntPtr GAAPI_PbSetParamBoolean64(IntPtr parameterBuilder, [MarshalAs(UnmanagedType.LPWStr)] string key, [MarshalAs(UnmanagedType.U1)] ref bool value);

        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_IsvmInitialize", CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_IsvmInitialize64(IntPtr serviceManagerHandle, [MarshalAs(UnmanagedType.LPWStr)] string temppath, [MarshalAs(UnmanagedType.LPWStr)] string name, [MarshalAs(UnmanagedType.LPWStr)] string id, [MarshalAs(UnmanagedType.LPWStr)] string version, [MarshalAs(UnmanagedType.LPWStr)] string installer);

        /// <summary>
        /// Same StringBuilder capacity rule as the 32-bit region getter.
        /// </summary>
        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_IsvmGetRegion", CallingConvention = CallingConvention.StdCall)][return: MarshalAs(UnmanagedType.U1)]
        internal extern static bool GAAPI_IsvmGetRegion64(IntPtr serviceManagerHandle, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder region);

        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_IsvmSetUserproperties", CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_IsvmSetUserproperties64(IntPtr serviceManagerHandle, IntPtr param);

        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_IsvmGetUserproperties", CallingConvention = CallingConvention.StdCall)]
        internal extern static IntPtr GAAPI_IsvmGetUserproperties64(IntPtr serviceManagerHandle);

        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_IsvmSetDispatchInterval", CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_IsvmSetDispatchInterval64(IntPtr serviceManagerHandle, int dispatchInterval);

        /// <summary>
        /// Uses the same LogLevel enum, so one set of enum values serves both libraries.
        /// </summary>
        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_setLogLevel", CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_setLogLevel64(LogLevel logLevel);

        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_setLogSize", CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_setLogSize64(uint size);

        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_setLogFile", CallingConvention = CallingConvention.StdCall)]
        internal extern static void GAAPI_setLogFile64([MarshalAs(UnmanagedType.LPWStr)] string logFile);

        /// <summary>
        /// Final 64-bit export, matching GAAPI_IsvmIsActive one for one.
        /// </summary>
        [DllImport(APPANALYZEDLL64, EntryPoint = "GAAPI_IsvmIsActive", CallingConvention = CallingConvention.StdCall)][return: MarshalAs(UnmanagedType.U1)]
        internal extern static bool GAAPI_IsvmIsActive64(IntPtr serviceManagerHandle);
        #endregion
    }
}
