/*
 * Wraps a native analytics library behind internal methods, and each method picks the 64-bit or
 * 32-bit native entry point from Environment.Is64BitProcess, so one assembly works under either
 * bitness. Native objects travel as IntPtr handles. GetInstanceServiceManager yields the service
 * manager handle that many methods take first, and GetInstanceTracker and CreateParameterBuilder
 * yield further handles. SendTracker takes a tracker handle and a table handle. The class keeps no
 * state of its own, so callers hold every handle. Guarded methods do nothing and return false or
 * IntPtr.Zero when given a zero handle, without calling native code.
 */
using EvleBex.WPF.CrossModel.AppAnalyze.Properties;
using System;
using System.Runtime.Remoting.Contexts;
using System.Text;

namespace EvleBex.WPF.CrossModel.AppAnalyze
{
    internal class AppAnalyzeWrapper : ContextBoundObject
    {
        //初始化得到Service Manager的handle
        internal IntPtr GetInstanceServiceManager()
        {
            // Is64BitProcess reflects the running process, not the operating system, so a 32-bit
            // process on 64-bit Windows takes the else branch and the 32-bit entry point.
            if (Environment.Is64BitProcess == true)
            {
                //获取service manager 的实例
                IntPtr servicemanager = NativeMethods.GAAPI_GetIServiceManager64();

                // The handle is returned unchecked; if it is IntPtr.Zero, every guarded method
                // given it returns early instead of reaching native code.
                return servicemanager;
            }
            else
            {
                IntPtr servicemanager = NativeMethods.GAAPI_GetIServiceManager();
                return servicemanager;
            }
        }

        //Service Manager单例初始化
        internal void Initialize(IntPtr serviceManagerHandle, string temppath, string name, string id, string version, string installer)
        {
            // A zero handle makes this a silent no-op with nothing returned to say initialization
            // was skipped; IsActive can be queried afterwards.
            if (serviceManagerHandle == IntPtr.Zero)
            {
                return;
            }

            // None of the string arguments is checked here, so null or empty names and ids reach
            // the native call as given.
            if (Environment.Is64BitProcess == true)
            {
                //Service manager Singleton Initialize， the parameters productname and productID can not empty
                NativeMethods.GAAPI_IsvmInitialize64(serviceManagerHandle, temppath, name, id, version, installer);
            }
            else
            {
                NativeMethods.GAAPI_IsvmInitialize(serviceManagerHandle, temppath, name, id, version, installer);
            }
        }

        // 创建Tracker对象，并得到Tracker对象的handle
        internal IntPtr GetInstanceTracker(IntPtr serviceManagerHandle, string apisecret, string measurementid, string userid, bool bDebugMode)
        {
            // Only apisecret and measurementid are required, and userid may be null or empty and
            // is passed through. For example, measurementid "" returns IntPtr.Zero and creates no
            // tracker.
            if (serviceManagerHandle == IntPtr.Zero || string.IsNullOrEmpty(apisecret) || string.IsNullOrEmpty(measurementid))
            {
                return IntPtr.Zero;
            }

            if (Environment.Is64BitProcess == true)
            {
                //得到注册在service manager上tracker object的handle
                IntPtr tracker = NativeMethods.GAAPI_IsvmNewTracker64(serviceManagerHandle, apisecret, measurementid, userid, bDebugMode);
                return tracker;
            }
            else
            {
                //得到注册在service manager上tracker object的handle
                IntPtr tracker = NativeMethods.GAAPI_IsvmNewTracker(serviceManagerHandle, apisecret, measurementid, userid, bDebugMode);
                return tracker;
            }
        }

        /// <summary>
        /// 用于移除具体的tracker
        /// 当service manager对象中的tracker发送失败或者不想发送时，移除对应的tracker
        /// </summary>
        /// <param name="serviceManagerHandle">ServiceManager实例句柄</param>
        /// <param name="measurementid">当前产品ID,measurementid=G-XXXXXXXXXX</param>
        internal void RemoveTracker(IntPtr serviceManagerHandle, string measurementid)
        {
            // Guards measurementid the same way GetInstanceTracker does, so a null or empty id
            // removes nothing.
            if (serviceManagerHandle == IntPtr.Zero || string.IsNullOrEmpty(measurementid))
            {
                return;
            }

            if (Environment.Is64BitProcess == true)
            {
                NativeMethods.GAAPI_IsvmRemoveTracker64(serviceManagerHandle, measurementid);
            }
            else
            {
                NativeMethods.GAAPI_IsvmRemoveTracker(serviceManagerHandle, measurementid);
            }
        }

        // 发送Tracker
        internal bool SendTracker(IntPtr trackerHandle, IntPtr table)
        {
            // Delegates with IntPtr.Zero for the user properties, which the full overload accepts
            // because it checks only the tracker and table handles.
            return SendTracker(trackerHandle, table, IntPtr.Zero);
        }

        // 发送Tracker
        internal bool SendTracker(IntPtr trackerHandle, IntPtr table, IntPtr adduserproperites)
        {
            // Returns false instead of throwing when either handle is zero; adduserproperites is
            // not validated and may be zero.
            if (trackerHandle == IntPtr.Zero || table == IntPtr.Zero)
            {
                return false;
            }

            if (Environment.Is64BitProcess == true)
            {
                // The native result is returned as is, so the bool reports the library's own send
                // outcome.
                return NativeMethods.GAAPI_TrackerSend64(trackerHandle, table, adduserproperites);
            }
            else
            {
                return NativeMethods.GAAPI_TrackerSend(trackerHandle, table, adduserproperites);
            }
        }

        // 发送数据
        internal void Dispatch(IntPtr serviceManagerHandle)
        {
            // With a zero handle nothing is dispatched, and the caller is not told because the
            // method returns void.
            if (serviceManagerHandle == IntPtr.Zero)
            {
                return;
            }

            if (Environment.Is64BitProcess == true)
            {
                NativeMethods.GAAPI_IsvmDispatch64(serviceManagerHandle, 0);
            }
            else
            {
                NativeMethods.GAAPI_IsvmDispatch(serviceManagerHandle, 0);
            }
        }

        // 设置间隔多久时间发送一次数据
        internal void SetDispatchInterval(IntPtr serviceManagerHandle, int interval)
        {
            // interval is forwarded unchanged, with no range check here, so zero or negative
            // values reach the native side.
            if (serviceManagerHandle == IntPtr.Zero)
            {
                return;
            }

            if (Environment.Is64BitProcess == true)
            {
                NativeMethods.GAAPI_IsvmSetDispatchInterval64(serviceManagerHandle, interval);
            }
            else
            {
                NativeMethods.GAAPI_IsvmSetDispatchInterval(serviceManagerHandle, interval);
            }
        }

        // 获取是否不允许数据发送到服务器
        // false: 可以发送;  true: 不允许发送
        internal bool GetOptOut(IntPtr serviceManagerHandle)
        {
            // A zero handle yields false, which the comment above defines as sending allowed, so a
            // missing manager reads as not opted out.
            if (serviceManagerHandle == IntPtr.Zero)
            {
                return false;
            }

            if (Environment.Is64BitProcess == true)
            {
                return NativeMethods.GAAPI_IsvmGetOptOut64(serviceManagerHandle);
            }
            else
            {
                return NativeMethods.GAAPI_IsvmGetOptOut(serviceManagerHandle);
            }
        }

        // 设置为true时则不发送数据到Google Analytics服务器
        internal void SetOptOutSpecifyTracker(IntPtr serviceManagerHandle, bool optoutFlag, string measurementid)
        {
            // Unlike RemoveTracker, this method does not check measurementid, so a null or empty
            // id is forwarded to the native call together with optoutFlag.
            if (serviceManagerHandle == IntPtr.Zero)
            {
                return;
            }

            if (Environment.Is64BitProcess == true)
            {
                NativeMethods.GAAPI_IsvmSetOptOutSpecifyTracker64(serviceManagerHandle, optoutFlag, measurementid);
            }
            else
            {
                NativeMethods.GAAPI_IsvmSetOptOutSpecifyTracker(serviceManagerHandle, optoutFlag, measurementid);
            }
        }

        // 获取的Service Manager的许可
        internal bool GetLicenseAgreement(IntPtr serviceManagerHandle)
        {
            // A zero handle reads as false, the same value as not agreed.
            if (serviceManagerHandle == IntPtr.Zero)
            {
                return false;
            }

            if (Environment.Is64BitProcess == true)
            {
                return NativeMethods.GAAPI_IsvmGetLicenseAgreement64(serviceManagerHandle);
            }
            else
            {
                return NativeMethods.GAAPI_IsvmGetLicenseAgreement(serviceManagerHandle);
            }
        }

        // 为Service Manager设置许可
        // false: not agree;  true: agree
        internal void SetLicenseAgreement(IntPtr serviceManagerHandle, bool licenseAgreementFlag)
        {
            // When the handle is zero the flag is discarded, because this class stores nothing and
            // makes no native call.
            if (serviceManagerHandle == IntPtr.Zero)
            {
                return;
            }

            if (Environment.Is64BitProcess == true)
            {
                NativeMethods.GAAPI_IsvmSetLicenseAgreement64(serviceManagerHandle, licenseAgreementFlag);
            }
            else
            {
                NativeMethods.GAAPI_IsvmSetLicenseAgreement(serviceManagerHandle, licenseAgreementFlag);
            }
        }

        // 创建数据表
        internal IntPtr CreateParameterBuilder()
        {
            // Needs no service manager handle. The returned handle is unchecked, and
            // DeleteParameterBuilder is the matching release call in this class.
            if (Environment.Is64BitProcess == true)
            {
                IntPtr  hparameter = NativeMethods.GAAPI_CreateParameterBuilder64();
                return hparameter;
            }
            else
            {
                IntPtr  hparameter = NativeMethods.GAAPI_CreateParameterBuilder();
                return hparameter;
            }
        }

        // 删除数据表
        internal void DeleteParameterBuilder(IntPtr parameterBuilder)
        {
            // Passing a zero handle does nothing, so the unchecked result of
            // CreateParameterBuilder can be handed here directly.
            if (parameterBuilder == IntPtr.Zero)
            {
                return;
            }

            if (Environment.Is64BitProcess == true)
            {
                NativeMethods.GAAPI_DeleteParameterBuilder64(parameterBuilder);
            }
            else
            {
                NativeMethods.GAAPI_DeleteParameterBuilder(parameterBuilder);
            }
        }

        // 生成发送数据参数
        internal IntPtr DatabaseBuild(IntPtr db)
        {
            // Maps a zero input straight to IntPtr.Zero; otherwise it returns whatever handle the
            // native build produces, unchecked.
            if (db == IntPtr.Zero)
            {
                return IntPtr.Zero;
            }

            if (Environment.Is64BitProcess == true)
            {
                return NativeMethods.GAAPI_DbBuild64(db);
            }
            else
            {
                return NativeMethods.GAAPI_DbBuild(db);
            }
        }

        // 填写数据表
        internal void SetParameterBuilderString(IntPtr parameterBuilder, string key, string value)
        {
            // Only the builder handle is checked, so null or empty keys and values are forwarded
            // as given.
            if (parameterBuilder == IntPtr.Zero)
            {
                return;
            }

            if (Environment.Is64BitProcess == true)
            {
                NativeMethods.GAAPI_PbSetParamString64(parameterBuilder, key, value);
            }
            else
            {
                NativeMethods.GAAPI_PbSetParamString(parameterBuilder, key, value);
            }
        }

        // 填写数据表
        internal void SetParameterBuilderNumber(IntPtr parameterBuilder, string key, ulong value)
        {
            // value is a by-value parameter, so passing it by ref to native code can change only
            // this local copy. For example, a caller passing 42 still holds 42 afterwards.
            if (parameterBuilder == IntPtr.Zero)
            {
                return;
            }

            if (Environment.Is64BitProcess == true)
            {
                NativeMethods.GAAPI_PbSetParamNumber64(parameterBuilder, key, ref value);
            }
            else
            {
                NativeMethods.GAAPI_PbSetParamNumber(parameterBuilder, key, ref value);
            }
        }

        // 对tracker设置用户的属性信息
        internal void SetUserProperties(IntPtr serviceManagerHandle, IntPtr param)
        {
            // param is forwarded without a zero check, so IntPtr.Zero reaches the native setter.
            if (serviceManagerHandle == IntPtr.Zero)
            {
                return;
            }

            if (Environment.Is64BitProcess == true)
            {
                NativeMethods.GAAPI_IsvmSetUserproperties64(serviceManagerHandle, param);

            }
            else
            {
                NativeMethods.GAAPI_IsvmSetUserproperties(serviceManagerHandle, param);
            }
        }

        //获取指定tracker设置的用户的属性信息
        internal IntPtr GetUserProperties(IntPtr serviceManagerHandle)
        {
            // Returns IntPtr.Zero for a zero handle, the same value the shorter SendTracker
            // overload passes to mean no user properties.
            if (serviceManagerHandle == IntPtr.Zero)
            {
                return IntPtr.Zero;
            }

            if (Environment.Is64BitProcess == true)
            {
                return NativeMethods.GAAPI_IsvmGetUserproperties64(serviceManagerHandle);
            }
            else
            {
                return NativeMethods.GAAPI_IsvmGetUserproperties(serviceManagerHandle);
            }
        }

        //获取本机器区域
        // region: 根据IP返回的缩写国家名称，定位
        internal bool GetRegion(IntPtr serviceManagerHandle, StringBuilder region)
        {
            // region is a caller-owned buffer handed to the native call. With a zero handle it is
            // left untouched and false is returned.
            if (serviceManagerHandle == IntPtr.Zero)
            {
                return false;
            }

            if (Environment.Is64BitProcess == true)
            {
                return NativeMethods.GAAPI_IsvmGetRegion64(serviceManagerHandle, region);
            }
            else
            {
                return NativeMethods.GAAPI_IsvmGetRegion(serviceManagerHandle, region);
            }
        }        
       
        //设置日志输出等级
        internal void SetSDKLogLevel(LogLevel logLevel)
        {
            // Takes no handle, so the log level can be set before GetInstanceServiceManager is
            // called.
            if (Environment.Is64BitProcess == true)
            {
                NativeMethods.GAAPI_setLogLevel64(logLevel);
            }
            else
            {
                NativeMethods.GAAPI_setLogLevel(logLevel);
            }
        }

        //设置日志文件大小
        internal void SetSDKLogSize(uint logSize)
        {
            // No range check is made, so zero is forwarded as is.
            if (Environment.Is64BitProcess == true)
            {
                NativeMethods.GAAPI_setLogSize64(logSize);
            }
            else
            {
                NativeMethods.GAAPI_setLogSize(logSize);
            }
        }

        //设置日志文件名
        internal void SetSDKLogFile(string logFile)
        {
            // Unlike level and size, a null or empty file name is ignored, so the native log file
            // setting stays as it was.
            if (string.IsNullOrEmpty(logFile))
            {
                return;
            }

            if (Environment.Is64BitProcess == true)
            {
                NativeMethods.GAAPI_setLogFile64(logFile);
            }
            else
            {
                NativeMethods.GAAPI_setLogFile(logFile);
            }
        }

        //返回Service Manager是否已初始化
        internal bool IsActive(IntPtr serviceManagerHandle)
        {
            // A zero handle reports false without a native call; otherwise the answer comes from
            // the native library.
            if (serviceManagerHandle == IntPtr.Zero)
            {
                return false;
            }

            if (Environment.Is64BitProcess == true)
            {
                return NativeMethods.GAAPI_IsvmIsActive64(serviceManagerHandle);
            }
            else
            {
                return NativeMethods.GAAPI_IsvmIsActive(serviceManagerHandle);
            }
        }
    }
}
