/*
 * Declares the add-on stage of setup: installing and launching the EIR and AWI applications,
 * making desktop and Start-menu shortcuts, opening a closing web page and writing device records
 * to the registry. Each Create method returns the info object that the matching install or execute
 * method takes, so it is called first.
 */
namespace Selnevel.IJ.Setup.Core.IUseCases
{
    using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// 付加アプリケーション(EIR、AWI)・ショートカット・終了サイトのユースケース
    /// </summary>
    public interface IAddonPreparationUseCase
    {
        IAppInstaller CreateAppInstallerInfo();

        bool InstallEIR(IAppInstaller installer);

        void DeleteAppInstallRegistry();

        bool IsNeedExecuteEIR();

        bool GetEIRExecutePath(out string eirExePath);

        IEIRExecuteInfo CreateEIRAppExecuteInfo();

        /// <summary>
        /// Both EIR launch modes take the same info object type from CreateEIRAppExecuteInfo, so
        /// one object can be passed to either.
        /// </summary>
        bool ExecuteEIR_SilentMode(IEIRExecuteInfo appExecuteInfo);

        bool ExecuteEIR_OpenBrowser(IEIRExecuteInfo appExecuteInfo);

        IAppExecuteInfo CreateAppExecuteInfo();

        bool ExecuteAWI(IAppExecuteInfo appExecuteInfo);

        void CreateDesktopShortcut(string url, string shortcutName);

        void CreateStartmenuShortcut(string url, string folderName, string fileName);

        void OpenEndWebsite(string url);

        void CreateConnectInfo(IPrinter printer);

        void SetRegistryInstalledDevice(string printerCategory, string deviceID, string entry, RegistryEntryType regType, string value);

        void SetRegistryInstalledSerealDevice(string printerCategory, string deviceID, string serialNumber, string entry, RegistryEntryType regType, string value);

        void SetRegistryLatestDevice(string entry, RegistryEntryType regType, string value);

        bool GetSetupStartTimeForApps(out string timeStr);
    }
}
