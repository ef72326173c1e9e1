/*
 * Installs a printer driver and creates its port through cnwiimm.dll, which is loaded at run time
 * from a path under the installer's ExePath that matches the process bitness. The first install
 * call creates one native instance handle, and later calls on the same object reuse it, so
 * InstallDriver and AfterInstallDriver work on the same instance. TerminateInstallDriver must be
 * called at the end to destroy that instance and unload the library. Each install step builds a
 * fresh installer-info record with the outcome and the reboot flag, and it replaces any record in
 * the shared IDrvInstaller storage, so that storage holds only the latest result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Driver installation service class.
    /// </summary>
    public class DriverSetupService : ServiceBase, IServices.IDriverSetupService
    {
        /// <summary>
        /// cnwiimm.dll relative path for x86.
        /// </summary>
        private const string LibPath_x86 = @"LIB\cnwiimm.dll";

        /// <summary>
        /// cnwiimm.dll relative path for x64.
        /// </summary>
        private const string LibPath_x64 = @"LIB64\cnwiimm6.dll";

        /// <summary>
        /// cnwiimm.dll wrapper instance.
        /// </summary>
        private readonly ICnwiimmWrapper cnwiimmWrapper;

        /// <summary>
        /// The value whether successful load cnwiimm.dll.
        /// </summary>
        private bool isSuccessLoadLibrary;

        /// <summary>
        /// Driver Instance that is used by cnwiimm.dll.
        /// </summary>
        private IntPtr instance = IntPtr.Zero;

        /// <summary>
        /// Gets the Printer FriendlyName.
        /// </summary>
        /// <value>
        /// The name of the printer.
        /// </value>
        public string PrinterFriendlyName { get; internal set; } = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="DriverSetupService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">
        /// DLL wrapper list.
        /// </param>
        public DriverSetupService(IEnumerable<object> dllWrapperList) : base(dllWrapperList) => cnwiimmWrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwiimmWrapper) as ICnwiimmWrapper);

        #region IDriverSetupService members

        /// <summary>
        /// Execute driver installation.
        /// </summary>
        /// <param name="drvInstaller">Driver installer object.</param>
        /// <param name="targetPrinter">Installation Target Printer.</param>
        /// <returns>
        /// <c>true</c> if success; otherwise, <c>false</c>.
        /// </returns>
        public bool InstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter)
        {
            // Arguments are checked before any native work, so bad input never loads the library.
            if (drvInstaller == null) {
                throw new ArgumentNullException(nameof(drvInstaller));
            }

            if (targetPrinter == null) {
                throw new ArgumentNullException(nameof(targetPrinter));
            }

            // Create a driver instance that is used by cnwiimm.dll.
            if (!this.CreateDrvInstance(drvInstaller, targetPrinter.DeviceID)) {
                // If the library cannot be loaded or the instance cannot be created, false is
                // returned without touching the shared storage, so the record from any earlier
                // step stays in place.
                return false;
            }

            // A new record is built instead of writing into the caller's object; only the settings
            // copied below carry over.
            var drvInstallerInfo = this.CreateDrvInstallerInfo();
            if (drvInstallerInfo == null) {
                return false;
            }

            drvInstallerInfo.AppID = drvInstaller.AppID;
            drvInstallerInfo.ExePath = drvInstaller.ExePath;
            drvInstallerInfo.LangID = drvInstaller.LangID;
            drvInstallerInfo.IsGASendAgree = drvInstaller.IsGASendAgree;
            // The reboot flag is read from the same instance after the install attempt, even when
            // that attempt failed; it is false whenever the reboot query itself fails.
            drvInstallerInfo.IsSuccess = this.IsSuccessInstallDriver(targetPrinter);
            drvInstallerInfo.IsNeedReboot = this.IsNeedReboot();
            // No printer queue is known after the driver install alone, so the name stays empty
            // here; AfterInstallDriver fills it in.
            drvInstallerInfo.PrinterName = string.Empty;

            // Clearing before adding keeps exactly one record in the shared storage: the one for
            // the most recent step.
            StorageFactory.GetSharedInstance<IDrvInstaller>().RemoveAll();
            StorageFactory.GetSharedInstance<IDrvInstaller>().Add(drvInstallerInfo);

            return drvInstallerInfo.IsSuccess;
        }

        /// <summary>
        /// Execute After Driver installation.
        /// </summary>
        /// <param name="drvInstaller">Driver installer object.</param>
        /// <param name="targetPrinter">Installation Target Printer.</param>
        /// <returns>
        /// <c>true</c> if success; otherwise, <c>false</c>.
        /// </returns>
        public bool AfterInstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter)
        {
            if (drvInstaller == null) {
                throw new ArgumentNullException(nameof(drvInstaller));
            }

            if (targetPrinter == null) {
                throw new ArgumentNullException(nameof(targetPrinter));
            }

            // Create a driver instance that is used by cnwiimm.dll.
            if (!this.CreateDrvInstance(drvInstaller, targetPrinter.DeviceID)) {
                // When InstallDriver already ran on this object, its instance is reused and the
                // library is not loaded again; otherwise a new instance is created here from this
                // installer's settings.
                return false;
            }

            var drvInstallerInfo = this.CreateDrvInstallerInfo();
            if (drvInstallerInfo == null) {
                return false;
            }

            drvInstallerInfo.AppID = drvInstaller.AppID;
            drvInstallerInfo.ExePath = drvInstaller.ExePath;
            drvInstallerInfo.LangID = drvInstaller.LangID;
            drvInstallerInfo.IsGASendAgree = drvInstaller.IsGASendAgree;
            // Success means port creation, when it applies, and the after-install step both
            // returned OK; this call also sets PrinterFriendlyName, so it must run before that
            // property is copied two lines below.
            drvInstallerInfo.IsSuccess = this.IsSuccessCreatePort(targetPrinter);
            drvInstallerInfo.IsNeedReboot = this.IsNeedReboot();
            drvInstallerInfo.PrinterName = this.PrinterFriendlyName;

            StorageFactory.GetSharedInstance<IDrvInstaller>().RemoveAll();
            StorageFactory.GetSharedInstance<IDrvInstaller>().Add(drvInstallerInfo);

            return drvInstallerInfo.IsSuccess;
        }

        /// <summary>
        /// Terminate Driver installation.
        /// </summary>
        public void TerminateInstallDriver()
        {
            // The instance is destroyed while the library is still loaded, and only then is the
            // library freed; each field is reset so that a second call does nothing and a later
            // install loads the library again.
            if (this.instance != IntPtr.Zero) {
                this.cnwiimmWrapper.DestroyInstance(this.instance);
                this.instance = IntPtr.Zero;
            }

            if (this.isSuccessLoadLibrary) {
                this.cnwiimmWrapper.FreeLibraryCnwiimm();
                this.isSuccessLoadLibrary = false;
            }
        }

        /// <summary>
        /// Create DrvInstaller to configure system requirement.
        /// </summary>
        /// <returns>
        /// DrvInstaller object
        /// </returns>
        public IDrvInstaller CreateDrvInstallerInfo()
        {
            // Each call returns a separate DrvInstaller, so the records for successive steps never
            // share an object.
            var drvInstaller = new Core.CoreObjects.Installers.DrvInstaller();
            if (drvInstaller == null) {
                return null;
            }

            return drvInstaller;
        }

        /// <summary>
        /// Open Add Printers And Scanners.
        /// </summary>
        public void OpenAddPrintersAndScanners()
        {
            // Hands CoreConstants.PrintersScannersScheme to Process.Start, which opens it through
            // the shell; any exception from the launch reaches the caller.
            Process.Start(CoreConstants.PrintersScannersScheme);
        }
        #endregion

        /// <summary>
        /// Check installation Result and log.
        /// </summary>
        /// <param name="targetPrinter">Installation Target Printer.</param>
        /// <returns>
        ///   <c>true</c> if success; otherwise, <c>false</c>.
        /// </returns>
        private bool IsSuccessInstallDriver(IPrinter targetPrinter)
        {
            if (targetPrinter == null) {
                throw new ArgumentNullException(nameof(targetPrinter));
            }

            // Without a created instance there is nothing to install into, so this is a failure
            // rather than an exception.
            if (this.instance == IntPtr.Zero) {
                return false;
            }
            CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "DriverSetupService InstallDriver :{0}", this.instance));
            // A USB printer needs only the driver; any other target is cast to IInfraPrinter, and
            // its IP and MAC addresses go to a single call that installs the driver with the port
            // type left to CNWIIMM_PORT_TYPE_AUTO.
            if (targetPrinter is IUsbPrinter) {
                var retInstallDriver = this.cnwiimmWrapper.InstallDriver(this.instance);
                if (retInstallDriver != CnwiimmReturn.CNWIIMM_OK) {
                    return false;
                }
            }
            else {
                var infraPrinter = targetPrinter as IInfraPrinter;
                var portType = CnwiimmPortType.CNWIIMM_PORT_TYPE_AUTO;
                var retInstallDriver = this.cnwiimmWrapper.InstallDriverAndCheckPortType(this.instance, infraPrinter.IPAddressStr, string.Empty, infraPrinter.MacAddress, portType, true);
                if (retInstallDriver != CnwiimmReturn.CNWIIMM_OK) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Check installation Result and log.
        /// </summary>
        /// <param name="targetPrinter">Installation Target Printer.</param>
        /// <returns>
        ///   <c>true</c> if success; otherwise, <c>false</c>.
        /// </returns>
        private bool IsSuccessCreatePort(IPrinter targetPrinter)
        {
            // The name is cleared first, so a failure or an early return never leaves behind a
            // name from an earlier call.
            this.PrinterFriendlyName = string.Empty;
            if (this.instance == IntPtr.Zero || targetPrinter == null) {
                return false;
            }

            // Only IInfraPrinter targets get a network port created here; for USB targets this
            // step is skipped and only the after-install call below runs.
            var infraPrinter = targetPrinter as IInfraPrinter;
            if (infraPrinter != null) {
                var portType = CnwiimmPortType.CNWIIMM_PORT_TYPE_AUTO;
                var retCreatePort = this.cnwiimmWrapper.CreateNetworkPort(this.instance, infraPrinter.IPAddressStr, string.Empty, infraPrinter.MacAddress, portType, true);
                if (retCreatePort != CnwiimmReturn.CNWIIMM_OK) {
                    return false;
                }
            }

            List<ICnwiimmPrinterQueueInfo> printerQueueInfoList;
            // The library reports the resulting printer queues; a non-OK result fails the step
            // even if the port was created.
            var retAfterInstall = this.cnwiimmWrapper.ExecuteAfterInstallAndCreatePort(this.instance, true, out printerQueueInfoList);
            if (retAfterInstall != CnwiimmReturn.CNWIIMM_OK) {
                return false;
            }

            // The first queue's name is the default. For a USB printer it is replaced by the first
            // queue that has a non-empty name and a PortName equal to the printer's. Example:
            // queues A on USB001 and B on USB002, with the printer on USB002, give B; with no
            // match the name stays A.
            if (printerQueueInfoList?.Count > 0) {
                this.PrinterFriendlyName = printerQueueInfoList[0]?.PrinterFriendlyName;
                if (targetPrinter is IUsbPrinter usbPrinter) {
                    foreach (var printerQueueInfo in printerQueueInfoList) {
                        // Nameless entries are skipped so that a matching port cannot set an empty
                        // name.
                        if (string.IsNullOrEmpty(printerQueueInfo?.PrinterFriendlyName)) {
                            continue;
                        }

                        if (usbPrinter.PortName == printerQueueInfo?.PortName) {
                            this.PrinterFriendlyName = printerQueueInfo.PrinterFriendlyName;
                            break;
                        }
                    }
                }
            }

            // An empty or missing queue list still counts as success and leaves
            // PrinterFriendlyName empty.
            return true;
        }

        /// <summary>
        /// Create a driver instance that is used by cnwiimm.dll.
        /// </summary>
        /// <param name="drvInstaller">Driver installer object.</param>
        /// <param name="deviceID">The device ID.</param>
        /// <returns>
        ///   <c>true</c> if success; otherwise, <c>false</c>.
        /// </returns>
        private bool CreateDrvInstance(IDrvInstaller drvInstaller, string deviceID)
        {
            // An existing instance is reused as it is, so a later call with a different installer
            // or device ID has no effect until TerminateInstallDriver resets the instance.
            if (this.instance != IntPtr.Zero) {
                return true;
            }

            var libPath = string.Empty;
            // The library variant follows the bitness of the running process, not of the OS: a
            // 32-bit process on 64-bit Windows loads LIB\cnwiimm.dll.
            if (Environment.Is64BitProcess) {
                libPath = System.IO.Path.Combine(drvInstaller.ExePath, LibPath_x64);
            }
            else {
                libPath = System.IO.Path.Combine(drvInstaller.ExePath, LibPath_x86);
            }

            // The load result is kept so that TerminateInstallDriver frees the library only when
            // it was actually loaded.
            this.isSuccessLoadLibrary = this.cnwiimmWrapper.LoadLibraryCnwiimm(libPath);
            if (!this.isSuccessLoadLibrary) {
                return false;
            }

            this.instance = this.cnwiimmWrapper.CreateInstance(drvInstaller.ExePath, deviceID, true, drvInstaller.IsGASendAgree, drvInstaller.LangID);
            // If instance creation fails, the library is unloaded at once, returning the object to
            // its unloaded state so that the next call can retry from scratch.
            if (this.instance == IntPtr.Zero) {
                this.cnwiimmWrapper.FreeLibraryCnwiimm();
                this.isSuccessLoadLibrary = false;
                return false;
            }

            // The installer's mode type is applied once, at creation; a reused instance keeps the
            // mode it was created with.
            this.cnwiimmWrapper.SetModeType(this.instance, drvInstaller.ModeType);
            return true;
        }

        /// <summary>
        /// Check whether OS will be Rebooted.
        /// </summary>
        /// <returns>
        /// true reboot : false not reboot
        /// </returns>
        private bool IsNeedReboot()
        {
            bool isNeedReboot;
            // The out value is used only when the query returns OK; any other result counts as no
            // reboot needed.
            var ret = this.cnwiimmWrapper.GetRebootInfo(this.instance, out isNeedReboot);
            if (ret != CnwiimmReturn.CNWIIMM_OK) {
                return false;
            }

            return isNeedReboot;
        }
    }
}
