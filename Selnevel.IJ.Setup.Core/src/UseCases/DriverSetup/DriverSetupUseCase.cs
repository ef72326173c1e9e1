/*
 * Driver setup: installs the driver from the downloaded package, checks that a network printer
 * still answers at its address, creates the print queue, keeps or restores the default printer,
 * sends a test page and writes the device records to the registry.
 */
namespace Selnevel.IJ.Setup.UseCase.DriverSetup
{
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.IUseCases;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// ドライバーセットアップユースケース
    /// </summary>
    public class DriverSetupUseCase : UseCaseBase, IDriverSetupUseCase
    {
        private readonly IDriverSetupService driverSetupService;

        private readonly IDefaultPrinterService defaultPrinterService;

        private readonly ITestPrintService testPrintService;

        private readonly IAppInfoRegisterService appInfoRegisterService;

        private readonly ISnmpLanSearchService snmpLanSearchService;

        /// <summary>
        /// Initializes a new instance of the <see cref="DriverSetupUseCase"/> class.
        /// </summary>
        /// <param name="serviceList">サービス一覧</param>
        public DriverSetupUseCase(IEnumerable<object> serviceList)
            : base(serviceList)
        {
            // The service list must hold all five services. The as cast leaves a field null when
            // the object found is of another type, and the methods use their fields without a null
            // check.
            this.driverSetupService = this.ExtractService(typeof(IDriverSetupService)) as IDriverSetupService;
            this.defaultPrinterService = this.ExtractService(typeof(IDefaultPrinterService)) as IDefaultPrinterService;
            this.testPrintService = this.ExtractService(typeof(ITestPrintService)) as ITestPrintService;
            this.appInfoRegisterService = this.ExtractService(typeof(IAppInfoRegisterService)) as IAppInfoRegisterService;
            this.snmpLanSearchService = this.ExtractService(typeof(ISnmpLanSearchService)) as ISnmpLanSearchService;
        }

        public IDrvInstaller CreateDrvInstallerInfo()
        {
            return this.driverSetupService.CreateDrvInstallerInfo();
        }

        /// <summary>
        /// The install result is returned unchanged. AfterInstallDriver takes the same installer
        /// and printer and runs separately.
        /// </summary>
        public bool InstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter)
        {
            return this.driverSetupService.InstallDriver(drvInstaller, targetPrinter);
        }

        /// <summary>
        /// ネットワークプリンタがそのアドレスで応答するか (同じプリンタが見つかればtrue)
        /// </summary>
        public bool CheckInfraPrinterConnection(IInfraPrinter targetPrinter)
        {
            // A null printer, or a printer without an address, gives false without sending any
            // search.
            if (targetPrinter?.IPAddress == null)
            {
                return false;
            }

            // The stored address is searched again, and whatever comes back is handed to
            // targetPrinter.IsSamePrinter. That call's result is returned unchanged.
            return targetPrinter.IsSamePrinter(this.snmpLanSearchService.SearchInfraPrinterByIp(targetPrinter.IPAddress));
        }

        public bool AfterInstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter)
        {
            return this.driverSetupService.AfterInstallDriver(drvInstaller, targetPrinter);
        }

        /// <summary>
        /// This calls TerminateInstallDriver on the service, which stops the install through the
        /// service rather than this class.
        /// </summary>
        public void TerminateInstaller()
        {
            this.driverSetupService.TerminateInstallDriver();
        }

        /// <summary>
        /// Despite the name, the value returned is the service's PrinterFriendlyName string.
        /// </summary>
        public string GetInstalledPrinterIcon()
        {
            return this.driverSetupService.PrinterFriendlyName;
        }

        /// <summary>
        /// The name comes back unchanged, so a caller can keep it and pass it to
        /// SetPrinterIconAsDefault later to restore the earlier default.
        /// </summary>
        public string GetPrinterIconAsDefault()
        {
            return this.defaultPrinterService.GetDefaultPrinter();
        }

        public void SetPrinterIconAsDefault(string printerName)
        {
            this.defaultPrinterService.SetAsDefaultPrinter(printerName);
        }

        /// <summary>
        /// 既定のプリンタを設定できるか (OSが既定のプリンタを管理している場合は設定できない)
        /// </summary>
        public bool IsAvailableDefaultPrinterSetting()
        {
            // The service's legacy-mode flag is returned as it is: true means the default printer
            // can be set.
            return this.defaultPrinterService.IsLegacyDefaultPrinterMode();
        }

        public void SendTestPrint(string printerName)
        {
            // The printer name is passed to the test print service unchanged.
            this.testPrintService.SendTestPrintData(printerName);
        }

        public void CreateConnectInfo(IPrinter printer)
        {
            this.appInfoRegisterService.CreateConnectInfo(printer);
        }

        /// <summary>
        /// These registry members forward their arguments unchanged to IAppInfoRegisterService,
        /// with the same signatures as in AddonPreparationUseCase.
        /// </summary>
        public void SetRegistryInstalledDevice(string printerCategory, string deviceID, string entry, RegistryEntryType regType, string value)
        {
            this.appInfoRegisterService.SetRegistryInstalledDevice(printerCategory, deviceID, entry, regType, value);
        }

        public void SetRegistryInstalledSerealDevice(string printerCategory, string deviceID, string serialNumber, string entry, RegistryEntryType regType, string value)
        {
            this.appInfoRegisterService.SetRegistryInstalledSerealDevice(printerCategory, deviceID, serialNumber, entry, regType, value);
        }

        public void SetRegistryLatestDevice(string entry, RegistryEntryType regType, string value)
        {
            this.appInfoRegisterService.SetRegistryLatestDevice(entry, regType, value);
        }

        public bool GetSetupStartTimeForApps(out string timeStr)
        {
            return this.appInfoRegisterService.GetSetupStartTimeForApps(out timeStr);
        }
    }
}
