/*
 * Declares driver setup: building installer info, installing the driver for a chosen printer, the
 * follow-up step, making a queue the default and sending a test print. The installer object from
 * CreateDrvInstallerInfo goes to both InstallDriver and AfterInstallDriver, so the same instance
 * links the two steps.
 */
namespace Selnevel.IJ.Setup.Core.IUseCases
{
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// ドライバーのインストール・キュー作成・既定のプリンタ・テスト印刷のユースケース
    /// </summary>
    public interface IDriverSetupUseCase
    {
        IDrvInstaller CreateDrvInstallerInfo();

        bool InstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter);

        bool CheckInfraPrinterConnection(IInfraPrinter targetPrinter);

        bool AfterInstallDriver(IDrvInstaller drvInstaller, IPrinter targetPrinter);

        void TerminateInstaller();

        /// <summary>作成したプリンタキュー名</summary>
        string GetInstalledPrinterIcon();

        string GetPrinterIconAsDefault();

        /// <summary>
        /// Takes a queue name, the same kind of value GetInstalledPrinterIcon returns and
        /// SendTestPrint takes.
        /// </summary>
        void SetPrinterIconAsDefault(string printerName);

        bool IsAvailableDefaultPrinterSetting();

        void SendTestPrint(string printerName);

        void CreateConnectInfo(IPrinter printer);

        void SetRegistryInstalledDevice(string printerCategory, string deviceID, string entry, RegistryEntryType regType, string value);

        void SetRegistryInstalledSerealDevice(string printerCategory, string deviceID, string serialNumber, string entry, RegistryEntryType regType, string value);

        void SetRegistryLatestDevice(string entry, RegistryEntryType regType, string value);

        bool GetSetupStartTimeForApps(out string timeStr);
    }
}
