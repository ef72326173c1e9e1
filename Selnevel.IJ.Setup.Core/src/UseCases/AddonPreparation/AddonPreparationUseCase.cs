/*
 * Companion applications and the end of setup: installs EIR, runs it silently or to open the
 * browser, runs AWI, creates internet shortcuts on the desktop and in the start menu, opens the
 * end web site and writes the device records to the registry. EIR is run only when its install
 * succeeded and its executable path can be read from the registry key EIR writes.
 */
namespace Selnevel.IJ.Setup.UseCase.AddonPreparation
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Selnevel.IJ.Setup.Core;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.IUseCases;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// 付加アプリケーション準備ユースケース
    /// </summary>
    public class AddonPreparationUseCase : UseCaseBase, IAddonPreparationUseCase
    {
        /// <summary>
        /// EIRのアプリID (インストール結果の記録のキー)
        /// </summary>
        private const string EIRAppID = "EIR_";

        /// <summary>
        /// インターネットショートカットの拡張子
        /// </summary>
        private const string InternetShortcutExtension = ".url";

        /// <summary>
        /// Install service: builds the installer info, installs EIR and deletes the install
        /// registry subkey.
        /// </summary>
        private readonly IAppInstallService appInstallService;

        /// <summary>
        /// Execute service: launches EIR and AWI, and reads the registry entry that gives EIR's
        /// executable path.
        /// </summary>
        private readonly IAppExecuteService appExecuteService;

        /// <summary>
        /// Register service: writes shortcut files, folders, connection info and device records,
        /// and reads the setup start time.
        /// </summary>
        private readonly IAppInfoRegisterService appInfoRegisterService;

        private readonly IWebManualService webManualService;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddonPreparationUseCase"/> class.
        /// </summary>
        /// <param name="serviceList">サービス一覧</param>
        public AddonPreparationUseCase(IEnumerable<object> serviceList)
            : base(serviceList)
        {
            // The service list must hold an object for each of the four interfaces. The as cast
            // leaves a field null when ExtractService hands back something of another type, and
            // each method here dereferences its field without checking.
            this.appInstallService = this.ExtractService(typeof(IAppInstallService)) as IAppInstallService;
            this.appExecuteService = this.ExtractService(typeof(IAppExecuteService)) as IAppExecuteService;
            this.appInfoRegisterService = this.ExtractService(typeof(IAppInfoRegisterService)) as IAppInfoRegisterService;
            this.webManualService = this.ExtractService(typeof(IWebManualService)) as IWebManualService;
        }

        public IAppInstaller CreateAppInstallerInfo()
        {
            return this.appInstallService.CreateAppInstallerInfo();
        }

        /// <summary>
        /// The returned flag is passed back unchanged. IsNeedExecuteEIR does not see it; it decides
        /// from the IInstaller records in the shared store.
        /// </summary>
        public bool InstallEIR(IAppInstaller installer)
        {
            return this.appInstallService.InstallEIR(installer);
        }

        public void DeleteAppInstallRegistry()
        {
            this.appInstallService.DeleteAppInstallRegSubkey();
        }

        /// <summary>
        /// EIRの実行要否 (インストールに成功し、実行ファイルが分かる場合に実行する)
        /// </summary>
        public bool IsNeedExecuteEIR()
        {
            // StorageFactory resolves to Selnevel.IJ.Setup.Core.StorageFactory, imported by the
            // using directive. LastOrDefault means the last EIR_ record in the list decides. For
            // example, records for EIR_ of failed and then succeeded give a success here.
            var installer = StorageFactory.GetSharedInstanceAsReadOnly<IInstaller>().ListAllAsReadOnly().LastOrDefault(i => i.AppID == EIRAppID);
            // IsSuccess is read through ?., so the value is a bool?. The != true test treats both
            // a missing record (null) and a failed install (false) as no need to run.
            if (installer?.IsSuccess != true)
            {
                return false;
            }

            // The path is discarded here. A caller that needs it calls GetEIRExecutePath again.
            return this.GetEIRExecutePath(out _);
        }

        /// <summary>
        /// インストールされたEIRの実行ファイルのパスを取得する
        /// </summary>
        public bool GetEIRExecutePath(out string eirExePath)
        {
            // Both tests are needed because the registry read can succeed with an empty value, and
            // that still gives false. When the read fails, && skips the IsNullOrEmpty test, and
            // eirExePath holds whatever the service assigned.
            return this.appExecuteService.GetOtherAppRegistry(ReadOnlyRegistrySubKey.READREG_EIR, CoreConstants.EIRExePathEntry, out eirExePath)
                && !string.IsNullOrEmpty(eirExePath);
        }

        public IEIRExecuteInfo CreateEIRAppExecuteInfo()
        {
            return this.appExecuteService.CreateEIRAppExecuteInfo();
        }

        public bool ExecuteEIR_SilentMode(IEIRExecuteInfo appExecuteInfo)
        {
            return this.appExecuteService.ExecuteEIR_SilentMode(appExecuteInfo);
        }

        public bool ExecuteEIR_OpenBrowser(IEIRExecuteInfo appExecuteInfo)
        {
            return this.appExecuteService.ExecuteEIR_OpenBrowser(appExecuteInfo);
        }

        public IAppExecuteInfo CreateAppExecuteInfo()
        {
            return this.appExecuteService.CreateAppExecuteInfo();
        }

        public bool ExecuteAWI(IAppExecuteInfo appExecuteInfo)
        {
            return this.appExecuteService.ExecuteAWI(appExecuteInfo);
        }

        /// <summary>
        /// デスクトップにインターネットショートカットを作成する
        /// </summary>
        public void CreateDesktopShortcut(string url, string shortcutName)
        {
            // DesktopDirectory is the current user's desktop folder. The .url extension is what
            // makes the file an internet shortcut; for example, shortcutName "Manual" gives
            // <desktop>\Manual.url.
            var desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            this.appInfoRegisterService.CreateInternetShortcut(Path.Combine(desktopPath, shortcutName + InternetShortcutExtension), url);
        }

        /// <summary>
        /// スタートメニューのフォルダにインターネットショートカットを作成する
        /// </summary>
        public void CreateStartmenuShortcut(string url, string folderName, string fileName)
        {
            // Programs is the current user's start menu programs folder. For example, folderName
            // "X" and fileName "Y" give <Programs>\X\Y.url.
            var folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Programs), folderName);
            // The folder must exist before the shortcut file is written into it, so this call has
            // to come first.
            this.appInfoRegisterService.CreateDirectory(folderPath);
            this.appInfoRegisterService.CreateInternetShortcut(Path.Combine(folderPath, fileName + InternetShortcutExtension), url);
        }

        /// <summary>
        /// The URL goes unchanged to the same web manual call that ConnectionUseCase.OpenWebManual
        /// uses.
        /// </summary>
        public void OpenEndWebsite(string url)
        {
            this.webManualService.OpenWebManualViaBrowser(url);
        }

        public void CreateConnectInfo(IPrinter printer)
        {
            this.appInfoRegisterService.CreateConnectInfo(printer);
        }

        /// <summary>
        /// These registry members forward their arguments unchanged to IAppInfoRegisterService.
        /// DriverSetupUseCase forwards the same members with the same signatures.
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
