/*
 * Contract of the cnwiimm driver installer library, which is loaded at run time from the driver
 * package.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    using System;
    using System.Collections.Generic;

    /// <summary>cnwiimm の戻り値</summary>
    public enum CnwiimmReturn
    {
        CNWIIMM_OK = 0,
        CNWIIMM_ERROR = 1,
    }

    /// <summary>インストールモード</summary>
    public enum CnwiimmModeType
    {
        /// <summary>ドライバーのインストール</summary>
        InstDm,
    }

    /// <summary>ポート種別</summary>
    public enum CnwiimmPortType
    {
        CNWIIMM_PORT_TYPE_AUTO,
    }

    /// <summary>作成されたプリンタキュー</summary>
    public interface ICnwiimmPrinterQueueInfo
    {
        string PrinterFriendlyName { get; }

        string PortName { get; }
    }

    /// <summary>
    /// cnwiimm ラッパー
    /// </summary>
    public interface ICnwiimmWrapper
    {
        /// <summary>
        /// The library is loaded at run time, so this must return true before CreateInstance or any
        /// call that takes an instance. Call FreeLibraryCnwiimm only after DestroyInstance has been
        /// called on each instance created from it.
        /// </summary>
        bool LoadLibraryCnwiimm(string libraryPath);

        void FreeLibraryCnwiimm();

        IntPtr CreateInstance(string exePath, string deviceID, bool isSilent, bool isGASendAgree, uint langID);

        void DestroyInstance(IntPtr instance);

        CnwiimmReturn SetModeType(IntPtr instance, CnwiimmModeType modeType);

        CnwiimmReturn InstallDriver(IntPtr instance);

        CnwiimmReturn InstallDriverAndCheckPortType(IntPtr instance, string ipAddress, string hostName, string macAddress, CnwiimmPortType portType, bool isCheckPort);

        CnwiimmReturn CreateNetworkPort(IntPtr instance, string ipAddress, string hostName, string macAddress, CnwiimmPortType portType, bool isCheckPort);

        /// <summary>
        /// isCreatePort chooses whether a port is created in this step. The queues that result come
        /// back in printerQueueInfoList, each with its friendly name and port name.
        /// </summary>
        CnwiimmReturn ExecuteAfterInstallAndCreatePort(IntPtr instance, bool isCreatePort, out List<ICnwiimmPrinterQueueInfo> printerQueueInfoList);

        /// <summary>
        /// Read isNeedReboot only when CNWIIMM_OK is returned.
        /// </summary>
        CnwiimmReturn GetRebootInfo(IntPtr instance, out bool isNeedReboot);
    }
}
