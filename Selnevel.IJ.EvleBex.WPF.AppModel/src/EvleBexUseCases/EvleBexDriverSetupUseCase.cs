/*
 * Drives a printer driver installation through a wrapped driver setup use case and records its
 * outcome in usage counters and analytics events. The flow is install, then an optional network
 * reachability check for infrastructure printers, then post-install registration, then installer
 * termination. ContinuousDriverInstall runs the steps in that order, and a host can also call each
 * step on its own. Install, post-install and termination each run their work only once per
 * instance, guarded by their own lock and completion flag, and later calls return the cached
 * result. State is read from shared storage: the printer list, download path info, installer info,
 * the latest XML step list and send-data consent.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexUseCases
{
    #region Class

    /// <summary>
    /// <para>Title: EvleBexDriverSetupUseCase (EvleBex.WPF.AppModel.EvleBexUseCases)</para>
    /// <para>Description: Driver setup usecase class.</para>
    /// </summary>
    public sealed class EvleBexDriverSetupUseCase : AppUseCaseBase, IMSetupDriverSetupUseCase
    {
        #region Usecase

        /// <summary>
        /// DriverSetupUseCase
        /// </summary>
        private readonly IDriverSetupUseCase driverSetupUseCase;

        #endregion
        #region ViewProcessResult

        /// <summary>
        /// installDriverResult
        /// </summary>
        private ViewProcessResult installDriverResult;

        /// <summary>
        /// checkPrinterConnectionResult
        /// </summary>
        private ViewProcessResult checkPrinterConnectionResult;

        /// <summary>
        /// afterInstallDriverResult
        /// </summary>
        private ViewProcessResult afterInstallDriverResult;

        #endregion
        #region Flags

        /// <summary>
        /// isInstallDriverComplete
        /// </summary>
        private bool isInstallDriverComplete;

        /// <summary>
        /// isAfterInstallDriverComplete
        /// </summary>
        private bool isAfterInstallDriverComplete;

        /// <summary>
        /// isTerminateInstallerComplete
        /// </summary>
        private bool isTerminateInstallerComplete;

        /// <summary>
        /// Cache for the PrinterCategory getter, which looks the category up again whenever this
        /// still equals Unknown.
        /// </summary>
        private PrinterCategory printerCategory;

        #endregion
        #region Path

        /// <summary>
        /// driverExePath
        /// </summary>
        private string driverExePath = string.Empty;

        #endregion
        #region AppID

        /// <summary>
        /// AppID
        /// </summary>
        private string appID = string.Empty;

        #endregion
        #region UsageInfos

        /// <summary>
        /// InstallDriverResultNW count
        /// </summary>
        public IUsageInfo InstallDriverResultNW { get; } = new UsageInfo("InstallDriverResultNW");

        /// <summary>
        /// InstallDriverResultUSB count
        /// </summary>
        public IUsageInfo InstallDriverResultUSB { get; } = new UsageInfo("InstallDriverResultUSB");

        /// <summary>
        /// IsDetectForDriverInstall count
        /// </summary>
        public IUsageInfo IsDetectForDriverInstall { get; } = new UsageInfo("IsDetectForDriverInstall");

        /// <summary>
        /// CheckPrinterCount count
        /// </summary>
        public IUsageInfo CheckPrinterCount { get; } = new UsageInfo("CheckPrinterCount");

        #endregion
        #region LateInit Properties

        /// <summary>
        /// Gets or sets the InstallModeType.
        /// </summary>
        public CnwiimmModeType InstallModeType { get; set; } = CnwiimmModeType.InstDm;

        /// <summary>
        /// Gets or sets the BeforeDefPrinterIcon.
        /// </summary>
        private string BeforeDefPrinterIcon { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the InstalledPrinterDrvName.
        /// </summary>
        private string InstalledPrinterDrvName { get; set; } = string.Empty;

        #endregion
        #region Fields

        /// <summary>
        /// syncInstallDriver
        /// </summary>
        private readonly object syncInstallDriver = new object();

        /// <summary>
        /// syncPrinterSearch
        /// </summary>
        private readonly object syncPrinterSearch = new object();

        /// <summary>
        /// syncQueueCreate
        /// </summary>
        private readonly object syncQueueCreate = new object();

        /// <summary>
        /// syncInstallComplete
        /// </summary>
        private readonly object syncInstallComplete = new object();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EvleBexDriverSetupUseCase"/> class.
        /// </summary>
        /// <param name="useCase">The use case.</param>
        public EvleBexDriverSetupUseCase(object useCase)
            : base(useCase)
        {
            // When the base-held use case is not an IDriverSetupUseCase, driverSetupUseCase stays
            // null; every later call through it depends on this cast succeeding.
            var cast = this.UseCase as IDriverSetupUseCase;
            if (cast != null)
            {
                // The rest of the class uses this factory-wrapped object, not the raw cast.
                this.driverSetupUseCase =
                    LoggerFactory.CreateAutoLogger<IDriverSetupUseCase>(cast);
            }

            // Default post-registration hook that writes the per-serial consent and date entries;
            // it is public and settable, so a host can replace it or clear it to null, which
            // AfterInstallDriver then skips.
            this.CreateRegistryAfterInstallDriver = () =>
            {
                this.CreateInstalledDeviceSerialInfo();
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the printerCategory of the printer
        /// </summary>
        /// <value>
        /// The printerCategory.
        /// </value>
        public PrinterCategory PrinterCategory
        {
            // Returns Unknown while no AppID can be resolved, and the result is not cached in that
            // case.
            get
            {
                if (string.IsNullOrEmpty(this.AppID))
                {
                    return PrinterCategory.Unknown;
                }

                // Only a known category is cached, so an AppID whose dictionary value is neither
                // "MFP" nor "SFP" repeats the dictionary scan on every read.
                if (this.printerCategory != PrinterCategory.Unknown)
                {
                    return this.printerCategory;
                }

                // Finds the dictionary entry whose key equals the resolved AppID and maps its text
                // value to the enum.
                foreach (var drvAppID in AppModelDictionaries.DriverAppDictionary)
                {
                    if (this.AppID == drvAppID.Key)
                    {
                        if (drvAppID.Value == "MFP")
                        {
                            this.printerCategory = PrinterCategory.MFP;
                        }
                        else if (drvAppID.Value == "SFP")
                        {
                            this.printerCategory = PrinterCategory.SFP;
                        }

                        break;
                    }
                }

                return this.printerCategory;
            }
        }

        /// <summary>
        /// Gets the printer interface.
        /// </summary>
        /// <value>
        /// The printer interface.
        /// </value>
        public string PrinterInterface
        {
            // Classifies only the first stored printer by runtime type; the order of the checks
            // matters if a printer implements more than one interface.
            get
            {
                // No stored printer gives an empty string, and so does a type outside the four
                // checked here.
                var p = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault();
                if (p == null)
                {
                    return string.Empty;
                }

                if (p is IUsbPrinter)
                {
                    return "USB";
                }

                if (p is IWifiInfraPrinter)
                {
                    return "Wireless";
                }

                if (p is IDirectPrinter)
                {
                    return "Direct";
                }

                if (p is IWiredInfraPrinter)
                {
                    return "Wired";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The current stage: InstallingDriver, LookingForPrinter, CheckingPrinterRegistration or
        /// CopyCompleteDriverInstall, set as each step begins or, for termination, after it
        /// finishes; it has a public setter and stays unchanged when a step is skipped.
        /// </summary>
        public DriverInstallProcessStep DriverInstallProcessStep { get; set; }

        /// <summary>
        /// Gets the driverExePath.
        /// </summary>
        /// <value>
        /// The driverExePath.
        /// </value>
        private string DriverExePath
        {
            // Built lazily and cached; an empty AppID or a missing path entry returns empty
            // without caching, so a later read retries.
            get
            {
                if (string.IsNullOrEmpty(this.AppID))
                {
                    return string.Empty;
                }

                if (string.IsNullOrEmpty(this.driverExePath))
                {
                    var driverAppDLFilePathInfo = StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().
                        ListAllAsReadOnly().Where(x => x.AppID == this.AppID).FirstOrDefault();
                    if (driverAppDLFilePathInfo == null)
                    {
                        return string.Empty;
                    }

                    // Appends the subfolder to the stored app folder, so an AppFileFullPath of
                    // "Pkg" gives "Pkg\DrvSetup".
                    this.driverExePath = driverAppDLFilePathInfo.AppFileFullPath + "\\DrvSetup";
                }

                return this.driverExePath;
            }
        }

        /// <summary>
        /// Gets the AppID.
        /// </summary>
        /// <value>
        /// The AppID.
        /// </value>
        private string AppID
        {
            // Resolves lazily and caches the first non-empty hit; while nothing matches it stays
            // empty and the scan is repeated on each read.
            get
            {
                if (string.IsNullOrEmpty(this.appID))
                {
                    // Walks the driver dictionary in its enumeration order and takes the first key
                    // that has a stored download path entry, so with several downloaded drivers
                    // the earliest key in the dictionary wins.
                    foreach (var drvAppID in AppModelDictionaries.DriverAppDictionary)
                    {
                        var driverAppDLFilePathInfo = StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().
                            ListAllAsReadOnly().Where(x => x.AppID == drvAppID.Key).FirstOrDefault();
                        if (driverAppDLFilePathInfo != null)
                        {
                            this.appID = driverAppDLFilePathInfo.AppID;
                            break;
                        }
                    }
                }

                return this.appID;
            }
        }

        #endregion

        #region PublicMethods

        /// <summary>
        /// Terminates this instance.
        /// </summary>
        public override void Terminate()
        {
            // Terminates the installer before base cleanup; the completion flag makes this a no-op
            // if ContinuousDriverInstall or a host already terminated it.
            this.TerminateInstaller();

            base.Terminate();
        }

        /// <summary>
        /// Continuous driverInstall.
        /// </summary>
        public void ContinuousDriverInstall()
        {
            // Each step must succeed before the next runs; on any failure the method returns
            // without terminating the installer, which is left to Terminate or an explicit
            // TerminateInstaller call.
            if (this.InstallDriver() != ViewProcessResult.Success)
            {
                return;
            }

            // The connection check runs only when the last stored printer is an infrastructure
            // printer; otherwise, for example with a USB printer, flow goes straight to
            // post-install.
            if (this.IsNeedSearchForExistenceCheck())
            {
                if (this.CheckPrinterConnection() != ViewProcessResult.Success)
                {
                    return;
                }
            }

            if (this.AfterInstallDriver() != ViewProcessResult.Success)
            {
                return;
            }

            this.TerminateInstaller();
        }
        #region InstallDriver
        /// <summary>
        /// InstallDriver.
        /// </summary>
        /// <returns>ProcessResult</returns>
        public ViewProcessResult InstallDriver()
        {
            // The lock and flag make the work run once per instance: a second caller waits, then
            // gets the cached result.
            lock (this.syncInstallDriver)
            {
                // Execute once
                if (!this.isInstallDriverComplete)
                {
                    // Registry device entries are written before the install itself, so they exist
                    // even if the install then fails.
                    this.DriverInstallProcessStep = DriverInstallProcessStep.InstallingDriver;

                    this.CreateInstalledDeviceInfo();
                    if (this.InstallDriverProcess())
                    {
                        this.installDriverResult = ViewProcessResult.Success;
                    }
                    else
                    {
                        // A failure is cached too, since the flag below is set either way, so the
                        // install is not retried on this instance.
                        this.installDriverResult = ViewProcessResult.Failure;
                        this.SetResultDriverInstall(DriverInstallResult.FailDriverInstall);
                        // Failure also updates the NW or USB result counter and sends an error
                        // event in addition to the counter's own event.
                        CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_driver_install_error);
                    }

                    this.isInstallDriverComplete = true;
                }

                return this.installDriverResult;
            }
        }

        #endregion
        #region Search PrinterCondition
        /// <summary>
        /// Determines whether it needs search printer.
        /// </summary>
        /// <returns>True if need search.</returns>
        public bool IsNeedSearchForExistenceCheck()
        {
            // Looks at the last stored printer, the same one CheckPrinterConnectionProcess probes
            // and SetResultDriverInstall classifies.
            if (StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault() is IInfraPrinter)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// CheckPrinterConnection.
        /// </summary>
        /// <returns>ProcessResult</returns>
        public ViewProcessResult CheckPrinterConnection()
        {
            // Unlike install and post-install there is no completion flag, so every call resets
            // the result and detection flag and runs a fresh round of attempts.
            lock (this.syncPrinterSearch)
            {
                this.DriverInstallProcessStep = DriverInstallProcessStep.LookingForPrinter;
                this.checkPrinterConnectionResult = ViewProcessResult.Failure;
                this.IsDetectForDriverInstall.UpdateByValue(false);
                // Up to three attempts back to back, with no wait between them in this method.
                // Example: a miss then a hit leaves CheckPrinterCount at 2,
                // IsDetectForDriverInstall true and the result Success; three misses leave 3,
                // false and Failure.
                for (int count = 0; count < 3; count++)
                {
                    this.CheckPrinterCount.UpdateByValue(count + 1);

                    if (this.CheckPrinterConnectionProcess())
                    {
                        this.checkPrinterConnectionResult = ViewProcessResult.Success;
                        this.IsDetectForDriverInstall.UpdateByValue(true);

                        break;
                    }

                    CrossModelHandler.TraceLog("TargetPrinter not detected", MethodBase.GetCurrentMethod().Name, "C:\\Subversion\\WpfMSU\\MasterSetup\\branches\\V104.10.1\\Main\\EvleBex.WPF\\EvleBex.WPF.AppModel\\EvleBexUseCases\\EvleBexDriverSetupUseCase.cs");
                }
            }

            return this.checkPrinterConnectionResult;
        }
        #endregion
        #region Create After install driver
        /// <summary>
        /// AfterInstallDriver
        /// </summary>
        /// <returns>ProcessResult</returns>
        public ViewProcessResult AfterInstallDriver()
        {
            // Guarded once-only like InstallDriver, using its own lock so it does not block on an
            // install in progress.
            lock (this.syncQueueCreate)
            {
                if (!this.isAfterInstallDriverComplete)
                {
                    this.DriverInstallProcessStep = DriverInstallProcessStep.CheckingPrinterRegistration;
                    if (this.AfterInstallDriverProcess())
                    {
                        // Connection info is created before the registry hook runs, and both run
                        // only on success.
                        this.CreateConnectInfo();

                        this.CreateRegistryAfterInstallDriver?.Invoke();

                        this.afterInstallDriverResult = ViewProcessResult.Success;
                        // Success is recorded here rather than in InstallDriver, so the Success
                        // result counter is set only once registration has also succeeded.
                        this.SetResultDriverInstall(DriverInstallResult.Success);
                    }
                    else
                    {
                        this.afterInstallDriverResult = ViewProcessResult.Failure;
                        // Recorded as a queue-creation failure, which is distinct from
                        // FailDriverInstall set by InstallDriver.
                        this.SetResultDriverInstall(DriverInstallResult.FailQueueCreate);
                        CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_driver_install_error);
                    }

                    this.isAfterInstallDriverComplete = true;
                }

                return this.afterInstallDriverResult;
            }
        }

        #endregion
        #region Others

        /// <summary>
        /// Terminates the installer.
        /// </summary>
        public void TerminateInstaller()
        {
            // Termination runs at most once, and only after it returns is the step marked
            // CopyCompleteDriverInstall.
            lock (this.syncInstallComplete)
            {
                if (!this.isTerminateInstallerComplete)
                {
                    this.driverSetupUseCase.TerminateInstaller();

                    this.DriverInstallProcessStep = DriverInstallProcessStep.CopyCompleteDriverInstall;

                    this.isTerminateInstallerComplete = true;
                }
            }
        }

        /// <summary>
        /// Determines whether [is need reboot].
        /// </summary>
        /// <returns> reboot or not </returns>
        public bool IsNeedReboot()
        {
            // No resolvable AppID, or no stored installer entry for it, means no reboot.
            if (string.IsNullOrEmpty(this.AppID))
            {
                return false;
            }

            bool isNeedReboot = false;
            IDrvInstaller driverInfo = StorageFactory.GetSharedInstanceAsReadOnly<IDrvInstaller>()
                .ListAllAsReadOnly().Where(x => x.AppID == this.AppID).FirstOrDefault();

            if (driverInfo != null)
            {
                isNeedReboot = driverInfo.IsNeedReboot;
            }

            return isNeedReboot;
        }

        /// <summary>
        /// Sets the printer icon as default.
        /// </summary>
        /// <param name="isSetInstalledIconAsDefault">if set to <c>true</c> [is set installed icon as default].</param>
        public void SetPrinterIconAsDefault(bool isSetInstalledIconAsDefault)
        {
            // True restores the icon name captured after registration, false restores the one
            // captured before install; if the relevant name is still empty nothing is changed.
            if (isSetInstalledIconAsDefault
                && !string.IsNullOrEmpty(this.InstalledPrinterDrvName))
            {
                this.driverSetupUseCase.SetPrinterIconAsDefault(this.InstalledPrinterDrvName);
            }
            else
            {
                // Asking for the installed icon before AfterInstallDriver has run also falls
                // through here and does nothing, because the installed name is still empty.
                if (!isSetInstalledIconAsDefault
                    && !string.IsNullOrEmpty(this.BeforeDefPrinterIcon))
                {
                    this.driverSetupUseCase.SetPrinterIconAsDefault(this.BeforeDefPrinterIcon);
                }
            }
        }

        /// <summary>
        /// Sends the test print.
        /// </summary>
        public void SendTestPrint()
        {
            // Uses the last stored installer entry without filtering by AppID; with none stored
            // the call is skipped.
            IDrvInstaller driverInfo = StorageFactory.GetSharedInstanceAsReadOnly<IDrvInstaller>().ListAllAsReadOnly().LastOrDefault();
            if (driverInfo == null)
            {
                return;
            }

            this.driverSetupUseCase.SendTestPrint(driverInfo.PrinterName);
        }

        #endregion
        #region CreateRegistryAfterInstallDriver
        /// <summary>
        /// Gets or sets the CreateRegistryAfterInstallDriver.
        /// </summary>
        public Action CreateRegistryAfterInstallDriver { get; set; }
        #endregion
        #region Default printer setting
        /// <summary>
        /// Determines whether [is available default printer setting].
        /// </summary>
        /// <returns>True if available.</returns>
        public bool IsAvailableDefaultPrinterSetting()
        {
            // Both the save preconditions and a DEFAULT_ON or DEFAULT_OFF step parameter are
            // required for the option to be offered.
            if (!this.CanSaveDefaultPrinterSetting())
            {
                return false;
            }

            return this.IsSupportDefaultPrinterSetting();
        }

        /// <summary>
        /// Determines whether [is checked default printer setting].
        /// </summary>
        /// <returns>True if checked.</returns>
        public bool IsCheckedDefaultPrinterSetting()
        {
            // Checked only when saving is possible and the parameter is exactly DEFAULT_ON;
            // DEFAULT_OFF yields false here but true in IsAvailableDefaultPrinterSetting.
            if (!this.CanSaveDefaultPrinterSetting())
            {
                return false;
            }

            return this.IsCheckedOnDefaultPrinterSetting();
        }
        #endregion
        #region Testprint
        /// <summary>
        /// Determines whether [is available test print].
        /// </summary>
        /// <returns>True if available.</returns>
        public bool IsAvailableTestPrint()
        {
            // A pending reboot hides the test print even when the step list supports it.
            if (string.IsNullOrEmpty(this.AppID))
            {
                return false;
            }

            if (this.IsNeedReboot())
            {
                return false;
            }

            return this.IsSupportTestPrint();
        }
        #endregion

        #endregion
        #region PrivateMethods

        #region InstallDriverProcess
        /// <summary>
        /// InstallDriverProcess.
        /// </summary>
        /// <returns>
        /// True if the installation process is successfully executed.
        /// </returns>
        private bool InstallDriverProcess()
        {
            // Fails early without touching the installer when no AppID resolves or it has no
            // stored path, so InstallDriver caches Failure.
            if (string.IsNullOrEmpty(this.AppID)
                || string.IsNullOrEmpty(this.DriverExePath))
            {
                return false;
            }

            // save BeforeDefPrinterIcon from the PrintDevice list as default before install driver.
            if (string.IsNullOrEmpty(this.BeforeDefPrinterIcon))
            {
                // Captured only while empty, so the first pre-install value survives repeated
                // calls and can later be restored by SetPrinterIconAsDefault(false).
                this.BeforeDefPrinterIcon = this.driverSetupUseCase.GetPrinterIconAsDefault();
            }

            // Install driver.
            IPrinter targetPrinter = StorageFactory.GetSharedInstance<IPrinter>().ListAllAsReadOnly().LastOrDefault();

            // The target printer may be null if storage is empty; it is passed on as is.
            if (!this.CreateInstallInfo(out IDrvInstaller installer))
            {
                return false;
            }

            // The wrapped use case's boolean is the whole outcome of the install step.
            if (!this.driverSetupUseCase.InstallDriver(installer, targetPrinter))
            {
                return false;
            }

            return true;
        }
        #endregion
        #region CheckPrinterConnectionProcess
        /// <summary>
        /// CheckPrinterConnectionProcess.
        /// </summary>
        /// <returns>ProcessResult</returns>
        private bool CheckPrinterConnectionProcess()
        {
            // A last printer that is not infrastructure, or no printer at all, counts as not
            // detected without calling the use case.
            IInfraPrinter targetPrinter =
                StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault() as IInfraPrinter;

            if (targetPrinter != null && this.driverSetupUseCase.CheckInfraPrinterConnection(targetPrinter))
            {
                return true;
            }

            return false;
        }
        #endregion
        #region AfterInstallDriverProcess

        /// <summary>
        /// AfterInstallDriverProcess.
        /// </summary>
        /// <returns>
        /// True if the AfterInstallDriverProcess is successfully executed.
        /// </returns>
        private bool AfterInstallDriverProcess()
        {
            if (string.IsNullOrEmpty(this.AppID))
            {
                return false;
            }

            // The installer info is rebuilt with the same AppID, path, language, mode and consent
            // as at install time.
            IPrinter targetPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
            if (!this.CreateInstallInfo(out IDrvInstaller installer))
            {
                return false;
            }

            bool isSuccess = this.driverSetupUseCase.AfterInstallDriver(installer, targetPrinter);

            // The installed icon name is read before the success check, so it is stored even when
            // registration failed.
            this.InstalledPrinterDrvName = this.driverSetupUseCase.GetInstalledPrinterIcon();

            if (!isSuccess)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// CreateInstalledDeviceInfo
        /// </summary>
        private void CreateInstalledDeviceInfo()
        {
            // Uses the first stored printer; with none, or no known category, no registry entry is
            // written at all.
            IPrinter device = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault();
            if (device == null || this.PrinterCategory == PrinterCategory.Unknown)
            {
                return;
            }

            var strPrinterCategory = string.Empty;
            if (this.PrinterCategory == PrinterCategory.MFP)
            {
                strPrinterCategory = "MFP";
            }
            else if (this.PrinterCategory == PrinterCategory.SFP)
            {
                strPrinterCategory = "SFP";
            }

            // Each value goes under the category and device ID keys; the device ID is written both
            // as the key and as the DEVICENAME value.
            this.driverSetupUseCase.SetRegistryInstalledDevice(
                strPrinterCategory,
                device.DeviceID,
                "DEVICENAME",
                RegistryEntryType.TypeSZ,
                device.DeviceID);

            // Only USB and Wi-Fi infrastructure types get a label; any other printer type writes
            // MS_INTERFACE as an empty string.
            var strInterface = string.Empty;
            if (device is IUsbPrinter)
            {
                strInterface = "USB";
            }
            else if (device is IWifiInfraPrinter)
            {
                strInterface = "WIRELESS";
            }

            this.driverSetupUseCase.SetRegistryInstalledDevice(
                strPrinterCategory,
                device.DeviceID,
                "MS_INTERFACE",
                RegistryEntryType.TypeSZ,
                strInterface);

            var evleBexInfo = (StorageFactory.GetSharedInstanceAsReadOnly<ILatestXMLInfo>().ListAllAsReadOnly().FirstOrDefault())?.EvleBexInfo;
            if (!(evleBexInfo is null))
            {
                foreach (var stepInfo in evleBexInfo.StepList)
                {
                    // Only the first entry with this step number is considered; a missing or empty
                    // parameter skips ENQTYPE while the other values are still written.
                    if (stepInfo.StepNumber == "1007")
                    {
                        if (!string.IsNullOrEmpty(stepInfo.Parameter))
                        {
                            this.driverSetupUseCase.SetRegistryInstalledDevice(
                                strPrinterCategory,
                                device.DeviceID,
                                "ENQTYPE",
                                RegistryEntryType.TypeSZ,
                                stepInfo.Parameter);
                        }

                        break;
                    }
                }
            }

            this.driverSetupUseCase.SetRegistryInstalledDevice(
                strPrinterCategory,
                device.DeviceID,
                "DISP_WARNING",
                RegistryEntryType.TypeSZ,
                "1");

            // Records this device as the latest one in a separate location from the per-category
            // device entries.
            this.driverSetupUseCase.SetRegistryLatestDevice(
                "DEVICEID",
                RegistryEntryType.TypeSZ,
                device.DeviceID);

            // The start time is written in both places only when the use case reports that it has
            // one; otherwise MS_INSTDATE is omitted.
            if (this.driverSetupUseCase.GetSetupStartTimeForApps(out string setUpStartTime))
            {
                this.driverSetupUseCase.SetRegistryInstalledDevice(
                    strPrinterCategory,
                    device.DeviceID,
                    "MS_INSTDATE",
                    RegistryEntryType.TypeQWORD,
                    setUpStartTime);

                this.driverSetupUseCase.SetRegistryLatestDevice(
                    "MS_INSTDATE",
                    RegistryEntryType.TypeQWORD,
                    setUpStartTime);
            }
        }

        /// <summary>
        /// CreateInstalledDeviceSerialInfo
        /// </summary>
        private void CreateInstalledDeviceSerialInfo()
        {
            // Same guard and category mapping as CreateInstalledDeviceInfo, but these entries go
            // one level deeper, under a serial-number key.
            IPrinter device = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault();
            if (device == null || this.PrinterCategory == PrinterCategory.Unknown)
            {
                return;
            }

            var strPrinterCategory = string.Empty;
            if (this.PrinterCategory == PrinterCategory.MFP)
            {
                strPrinterCategory = "MFP";
            }
            else if (this.PrinterCategory == PrinterCategory.SFP)
            {
                strPrinterCategory = "SFP";
            }

            // Missing consent info writes "0" for SEND_INFO_AGREE and skips the version group.
            var sendDataInfo =
                StorageFactory.GetSharedInstanceAsReadOnly<ISendDataInfo>().ListAllAsReadOnly().FirstOrDefault();

            // Printers without a serial number all share the default key, so a later such install
            // overwrites the earlier values.
            var snKeyName = SetSerialnumberToRegkey(device.SerialNumber);
            this.driverSetupUseCase.SetRegistryInstalledSerealDevice(
                strPrinterCategory,
                device.DeviceID,
                snKeyName,
                "SEND_INFO_AGREE",
                RegistryEntryType.TypeDWORD,
                sendDataInfo?.IsAgreeServiceAndAnalysis == true ?
                "1" : "0");

            // The version and the separate service and analysis flags are written only when a
            // consent version is present.
            if (!string.IsNullOrEmpty(sendDataInfo?.Version))
            {
                this.driverSetupUseCase.SetRegistryInstalledSerealDevice(
                    strPrinterCategory,
                    device.DeviceID,
                    snKeyName,
                    "SEND_INFO_AGREE_VERSION",
                    RegistryEntryType.TypeDWORD,
                    sendDataInfo?.Version);

                this.driverSetupUseCase.SetRegistryInstalledSerealDevice(
                    strPrinterCategory,
                    device.DeviceID,
                    snKeyName,
                    "SEND_INFO_AGREE_SERVICE",
                    RegistryEntryType.TypeDWORD,
                    sendDataInfo?.IsAgreeService == true ?
                    "1" : "0");

                this.driverSetupUseCase.SetRegistryInstalledSerealDevice(
                    strPrinterCategory,
                    device.DeviceID,
                    snKeyName,
                    "SEND_INFO_AGREE_ANALYSIS",
                    RegistryEntryType.TypeDWORD,
                    sendDataInfo?.IsAgreeAnalysis == true ?
                    "1" : "0");
            }

            // Local time, formatted with the invariant culture so the text pattern does not depend
            // on the user's regional settings.
            var date = DateTime.Now.ToString("yyyy-MM-dd_HH:mm:ss", CultureInfo.InvariantCulture);
            this.driverSetupUseCase.SetRegistryInstalledSerealDevice(
                strPrinterCategory,
                device.DeviceID,
                snKeyName,
                "DATE",
                RegistryEntryType.TypeSZ,
                date);
        }

        /// <summary>
        /// CreateConnectInfo
        /// </summary>
        private void CreateConnectInfo()
        {
            // Connection info is built from the first stored printer; with none the call is
            // skipped.
            IPrinter device = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault();
            if (device is null)
            {
                return;
            }

            this.driverSetupUseCase.CreateConnectInfo(device);
        }

        #endregion
        #region DefaultPrinterSetting
        /// <summary>
        /// Determines whether [can save default printer setting].
        /// </summary>
        /// <returns>True if available.</returns>
        private bool CanSaveDefaultPrinterSetting()
        {
            // Requires a resolved AppID, a captured pre-install default icon and use-case support;
            // the icon is captured by InstallDriverProcess, so before install this returns false.
            if (string.IsNullOrEmpty(this.AppID))
            {
                return false;
            }

            if (string.IsNullOrEmpty(this.BeforeDefPrinterIcon))
            {
                return false;
            }

            if (!this.driverSetupUseCase.IsAvailableDefaultPrinterSetting())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether the default printer setting is ON.
        /// </summary>
        /// <returns>True if checked.</returns>
        private bool IsCheckedOnDefaultPrinterSetting()
        {
            // Any type other than DEFAULT_ON, including NOTSUPPORT, reads as unchecked.
            return GetDefaultPrinterSettingType() == DefaultPrinterSettingType.DEFAULT_ON;
        }

        /// <summary>
        /// Determines whether [is support default printer setting].
        /// </summary>
        /// <returns>True if support.</returns>
        private bool IsSupportDefaultPrinterSetting()
        {
            // NOTSUPPORT, or any other value, counts as unsupported.
            DefaultPrinterSettingType defaultSettingType = GetDefaultPrinterSettingType();

            return defaultSettingType == DefaultPrinterSettingType.DEFAULT_ON
                || defaultSettingType == DefaultPrinterSettingType.DEFAULT_OFF;
        }

        /// <summary>
        /// Gets the type of the default printer setting.
        /// </summary>
        /// <returns>The type of the default printer setting.</returns>
        private static DefaultPrinterSettingType GetDefaultPrinterSettingType()
        {
            // With no printer stored, the setting is reported as not supported.
            IPrinter targetPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault();
            if (targetPrinter == null)
            {
                return DefaultPrinterSettingType.NOTSUPPORT;
            }

            DefaultPrinterSettingType defaultPrinterSettingType;
            // A USB first printer reads step "1001", while any other interface type, including
            // direct and wired, reads step "1002".
            if (targetPrinter is IUsbPrinter)
            {
                defaultPrinterSettingType = ParseDefaultPrinterSettingType("1001");
            }
            else
            {
                defaultPrinterSettingType = ParseDefaultPrinterSettingType("1002");
            }

            return defaultPrinterSettingType;
        }

        /// <summary>
        /// Parses the type of the default printer setting.
        /// </summary>
        /// <param name="stepNumber">The number of step.</param>
        /// <returns>The type of the default printer setting.</returns>
        private static DefaultPrinterSettingType ParseDefaultPrinterSettingType(string stepNumber)
        {
            // Starts from NOTSUPPORT and changes only when a matching step carries exactly
            // DEFAULT_ON or DEFAULT_OFF; no XML info, no matching step or any other parameter
            // keeps NOTSUPPORT.
            if (string.IsNullOrEmpty(stepNumber))
            {
                return DefaultPrinterSettingType.NOTSUPPORT;
            }

            DefaultPrinterSettingType defaultSettingType = DefaultPrinterSettingType.NOTSUPPORT;
            var evleBexInfo = (StorageFactory.GetSharedInstanceAsReadOnly<ILatestXMLInfo>().ListAllAsReadOnly().FirstOrDefault())?.EvleBexInfo;
            if (!(evleBexInfo is null))
            {
                foreach (var stepInfo in evleBexInfo.StepList)
                {
                    // The first step with the number ends the search, so duplicate step numbers
                    // after it are ignored.
                    if (stepInfo.StepNumber == stepNumber)
                    {
                        if (stepInfo.Parameter == "DEFAULT_ON")
                        {
                            defaultSettingType = DefaultPrinterSettingType.DEFAULT_ON;
                        }
                        else if (stepInfo.Parameter == "DEFAULT_OFF")
                        {
                            defaultSettingType = DefaultPrinterSettingType.DEFAULT_OFF;
                        }

                        break;
                    }
                }
            }

            return defaultSettingType;
        }
        #endregion
        #region Testprint
        /// <summary>
        /// Test print is supported only when the first step numbered "1000" has parameter exactly
        /// "TYPE1"; missing XML info or a missing step gives false.
        /// </summary>
        private bool IsSupportTestPrint()
        {
            bool isSupport = false;
            var evleBexInfo = (StorageFactory.GetSharedInstanceAsReadOnly<ILatestXMLInfo>().ListAllAsReadOnly().FirstOrDefault())?.EvleBexInfo;
            if (!(evleBexInfo is null))
            {
                foreach (var stepInfo in evleBexInfo.StepList)
                {
                    if (stepInfo.StepNumber == "1000")
                    {
                        if (stepInfo.Parameter == "TYPE1")
                        {
                            isSupport = true;
                        }

                        break;
                    }
                }
            }

            return isSupport;
        }

        #endregion
        #region others
        /// <summary>
        /// Set null or empty serialNumber to nonuniqueness value.
        /// </summary>
        /// <param name="serialStr">string</param>
        /// <returns>regkey serial name</returns>
        private static string SetSerialnumberToRegkey(string serialStr)
        {
            // Null and empty both map to the shared default key; any other value, even whitespace,
            // is used unchanged as the key name.
            string regkeyName;
            if (string.IsNullOrEmpty(serialStr))
            {
                regkeyName = AppModelConstants.REG_SERIAL_DEFAULT;
            }
            else
            {
                regkeyName = serialStr;
            }

            return regkeyName;
        }

        /// <summary>
        /// CreateInstallInfo
        /// </summary>
        /// <param name="installer">out CnwiimmInfo</param>
        /// <returns> operation result </returns>
        private bool CreateInstallInfo(out IDrvInstaller installer)
        {
            // A null from the factory fails the calling step without filling anything in.
            installer = this.driverSetupUseCase.CreateDrvInstallerInfo();
            if (installer == null)
            {
                return false;
            }

            installer.AppID = this.AppID;
            // Reads through the lazy getters, so an unresolved AppID or path is copied in as
            // empty.
            installer.ExePath = this.DriverExePath;
            // Parsed as base 10, so "17" becomes 17; non-numeric text or a value outside the uint
            // range makes Convert throw instead of returning false.
            installer.LangID = Convert.ToUInt32(CommonAppModelSettings.ExeLangID, 10);
            installer.ModeType = this.InstallModeType;

            var sendDataInfo = StorageFactory.GetSharedInstanceAsReadOnly<ISendDataInfo>().ListAllAsReadOnly().FirstOrDefault();
            // Consent is true only when stored send-data info exists and its flag is true; missing
            // info means false.
            installer.IsGASendAgree = sendDataInfo?.IsAgreeSendGAforInstalledApps == true;

            return true;
        }

        /// <summary>
        /// SetResultDriverInstall
        /// </summary>
        /// <param name="installResult">DriverInstallResult</param>
        private void SetResultDriverInstall(DriverInstallResult installResult)
        {
            // An infrastructure last printer counts as network; anything else, including no
            // printer at all, is recorded under USB.
            if (StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault() is IInfraPrinter)
            {
                this.InstallDriverResultNW.UpdateByValue(installResult);
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_driver_install_nw);
            }
            else
            {
                this.InstallDriverResultUSB.UpdateByValue(installResult);
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_driver_install_usb);
            }
        }
        #endregion

        #endregion
    }

    #endregion
}
