/*
 * Prepares the add-on stage of a printer setup for EvleBex by wrapping an injected add-on
 * preparation use case and feeding it data read from the shared StorageFactory stores. The first
 * printer in the store is treated as the selected device throughout. The methods decide whether
 * EIR is needed, install and silently run it, launch AWI, create desktop and Start menu shortcuts,
 * write per-device registry values and build and open the end web site. Order matters: the
 * EndScreen getter stores the GOTOWEB parameter on the printer, which CreateRedirectType later
 * reads. The URL registry write and the "via EIR" redirects depend on an EIR execute record marked
 * successful. Outcomes of the EIR checks and runs are also published through the IUsageInfo
 * properties.
 */
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexUseCases
{
    /// <summary>
    /// Add-on preparation use case for EvleBex
    /// </summary>
    public sealed class EvleBexAddonPreparationUseCase : AppUseCaseBase, IMSetupAddonPreparationUseCase
    {
        /// <summary>
        /// Add on Preparation use case
        /// </summary>
        private readonly IAddonPreparationUseCase addonPreparationUseCase;

        /// <summary>
        /// EIR App ID
        /// </summary>
        private readonly string appID_EIR = "EIR_";

        /// <summary>
        /// AWI App ID
        /// </summary>
        private readonly string appID_AWI = "AWI_";

        /// <summary>
        /// Step number of the GOTOWEB type
        /// </summary>
        private static readonly string STEPNO_GOTOWEBTYPE = "1008";

        /// <summary>
        /// EIR download result
        /// </summary>
        public IUsageInfo EISRDownloadResult { get; }
            = new UsageInfo(nameof(EISRDownloadResult));

        /// <summary>
        /// EIR install result
        /// </summary>
        public IUsageInfo EISRInstallResult { get; }
            = new UsageInfo(nameof(EISRInstallResult));

        /// <summary>
        /// Result of the check whether EIR has to be executed
        /// </summary>
        public IUsageInfo IsNeedEISRExecuteResult { get; }
            = new UsageInfo(nameof(IsNeedEISRExecuteResult));

        /// <summary>
        /// EIR execute result
        /// </summary>
        public IUsageInfo EISRExecuteResult { get; }
            = new UsageInfo(nameof(EISRExecuteResult));

        /// <summary>
        /// EvleBex
        /// </summary>
        /// <param name="useCase">use case</param>
        public EvleBexAddonPreparationUseCase(object useCase) : base(useCase)
        {
            // Every member that delegates to addonPreparationUseCase needs this cast to succeed;
            // if the supplied object is not an IAddonPreparationUseCase, the field stays null.
            if (this.UseCase is IAddonPreparationUseCase addonPreparationUseCase_)
            {
                // Later calls go through the wrapper returned by LoggerFactory.CreateAutoLogger,
                // not through the raw use case object.
                this.addonPreparationUseCase =
                    LoggerFactory.CreateAutoLogger<IAddonPreparationUseCase>(addonPreparationUseCase_);
            }
        }

        /// <summary>
        /// Serial number used for the end web site URL
        /// </summary>
        public string TestEndWebSiteURLSerialNumber { get; private set; }

        /// <summary>
        /// End Screen
        /// </summary>
        /// <returns>End Screen</returns>
        public EndScreenType EndScreen
        {
            get
            {
                // Takes the step list of the first latest-XML record. Each null-conditional yields
                // null if the store, the record or its EvleBex info is missing.
                var stepList = StorageFactory.GetSharedInstanceAsReadOnly<ILatestXMLInfo>()
                    .ListAllAsReadOnly()?.FirstOrDefault()?.EvleBexInfo?.StepList;

                // Only the first step whose number equals STEPNO_GOTOWEBTYPE is used. With no such
                // step or a null parameter, the value is the empty string, which converts to
                // EndScreenType.None.
                var endScreenType = stepList?.FirstOrDefault(info => info.StepNumber == STEPNO_GOTOWEBTYPE)?.Parameter ?? string.Empty;

                // Reading this property has a side effect: it copies the raw parameter onto the
                // printer's GotoWebType, which CreateRedirectType reads later. Reading EndScreen
                // before ExecuteEndWebsite therefore changes which redirect is chosen.
                this.SetEndTypeToTargetPrinter(endScreenType);

                return ConvertToEndScreenType(endScreenType);
            }
        }

        /// <summary sumarry="終了処理を行います。">
        /// Terminate()
        /// </summary>
        public override void Terminate()
        {
            // The app install registry entries are removed through the wrapped use case before the
            // base class finishes its own termination.
            this.addonPreparationUseCase.DeleteAppInstallRegistry();

            base.Terminate();
        }

        /// <summary sumarry="EIRの必要性を確認します。">
        /// IsNeedEIRInstall()
        /// </summary>
        /// <returns>true:EIR Download/false:Not Download</returns>
        public bool IsNeedEIRInstall()
        {
            bool result = false;

            // Returns true only when the download-path store holds an entry whose AppID is exactly
            // "EIR_". The check looks at store content only, not at anything on disk.
            if (StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>()
                .ListAllAsReadOnly().FirstOrDefault(x => x.AppID == this.appID_EIR) != null)
            {
                result = true;
            }

            // The boolean is recorded in EISRDownloadResult so other components can see whether
            // EIR was needed.
            this.EISRDownloadResult.UpdateByValue(result);

            return result;
        }

        /// <summary sumarry="EIRの実行要否を確認します。">
        /// IsNeedEIRExecute()
        /// </summary>
        /// <returns>true:Execute/false:Not Execute</returns>
        public bool IsNeedEIRExecute()
        {
            // The decision is made by the wrapped use case; this class only records it in
            // IsNeedEISRExecuteResult.
            var result = this.addonPreparationUseCase.IsNeedExecuteEIR();

            this.IsNeedEISRExecuteResult.UpdateByValue(result);

            return result;
        }

        /// <summary sumarry="EIRをインストールします。">
        /// InstallEIR()
        /// </summary>
        /// <returns>ViewProcessResult</returns>
        public ViewProcessResult InstallEIR()
        {
            // The install outcome is stored in EISRInstallResult before it is returned, so the
            // usage info matches the value the caller gets.
            var result = this.InstallEIRProcess();
            this.EISRInstallResult.UpdateByValue(result);
            return result;
        }

        /// <summary>
        /// ExecuteEIR_SilentMode()
        /// </summary>
        /// <returns>ViewProcessResult</returns>
        public ViewProcessResult ExecuteEIR_SilentMode()
        {
            // The silent-run outcome is recorded in EISRExecuteResult as Normal or Error.
            var result = this.ExecuteEIR_SilentModeProcess();
            this.EISRExecuteResult.UpdateByValue(result);
            return result;
        }

        /// <summary sumarry="エンドホームページを実行します。">
        /// ExecuteEndWebsite()
        /// </summary>
        public void ExecuteEndWebsite()
        {
            // The redirect type comes first because both the URL and the way it is opened depend
            // on it. For example, a successful EIR run with GOTOWEB_TYPE3 gives
            // WEB_DashBoardViaEISR.
            var redirectType = this.CreateRedirectType();
            var endWebSiteUrl = this.CreateEndWebSiteURL(redirectType);

            // The URL is written to the registry before the site is opened. That write is skipped
            // unless the EIR silent run succeeded.
            this.SetEndWebSiteUrlToRegistry(endWebSiteUrl);
            this.OpenEndWebSite(endWebSiteUrl, redirectType);
        }

        /// <summary sumarry="AWIの実行を行います。">
        /// ExecuteAWI()
        /// </summary>
        /// <returns>ViewProcessResult</returns>
        public ViewProcessResult ExecuteAWI()
        {
            // AWI can only run when a download-path entry with AppID "AWI_" exists. Otherwise
            // Error is returned and nothing is launched.
            var appDLFilePathInfo = StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>()
                .ListAllAsReadOnly().FirstOrDefault(x => x.AppID == this.appID_AWI);
            if (appDLFilePathInfo == null)
            {
                return ViewProcessResult.Error;
            }
            // The use case creates the execute-info object, and this method fills in the
            // AWI-specific fields.
            var appExecuteInfo = this.addonPreparationUseCase.CreateAppExecuteInfo();
            if (appExecuteInfo == null)
            {
                return ViewProcessResult.Error;
            }
            appExecuteInfo.AppID = this.appID_AWI;
            // The executable is expected directly inside the downloaded app folder. For a folder
            // C:\dl\AWI the result is C:\dl\AWI\WebInstaller.exe.
            appExecuteInfo.ExePath = Path.Combine(appDLFilePathInfo.AppFileFullPath, "WebInstaller.exe");
            // The return value of ExecuteAWI is not checked, so Normal here only means the launch
            // was requested.
            this.addonPreparationUseCase.ExecuteAWI(appExecuteInfo);
            return ViewProcessResult.Normal;
        }

        /// <summary sumarry="デスクトップ/スタートメニューにショートカットを作成します。">
        /// CreateAllShortcut()
        /// </summary>
        public void CreateAllShortcut()
        {
            // Creates the desktop shortcut, then three Start menu shortcuts. Each helper returns
            // quietly when its printer, URL or name data is missing, so one missing shortcut does
            // not stop the others.
            this.CreateDesktopShortcut();
            this.CreateStartmenuOfManual();
            this.CreateStartmenuOfLearnPrinterManual();
            this.CreateStartmenuOfAppDownload();
        }

        /// <summary sumarry="デスクトップにショートカットを作成します。">
        /// CreateDesktopShortcut()
        /// </summary>
        public void CreateDesktopShortcut()
        {
            // Without a selected printer there is no device ID for the URL, so no shortcut is
            // created.
            var printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>()
                .ListAllAsReadOnly().FirstOrDefault();
            if (printer == null)
            {
                return;
            }

            var url = EvleBexWebManualProcessor.CreateWebManualUrl(
                WebManualType.WEB_DesktopShortcut, printer.DeviceID);

            // When the resource text has no "%s" placeholder, shortcutName stays empty and the
            // format text itself is not passed on. This differs from the Start menu helper, which
            // passes the format as it is.
            var shortcutNameFormat = AppModelResources.DesktopShortString;
            var shortcutName = string.Empty;
            if (shortcutNameFormat.Contains("%s"))
            {
                // "%s" is replaced by the printer's device ID. For the format "%s Manual" and
                // device ID "ABC-100", the name is "ABC-100 Manual".
                shortcutName = SetDeviceIDtoFormat(shortcutNameFormat);
            }

            this.addonPreparationUseCase.CreateDesktopShortcut(url, shortcutName);
        }

        /// <summary sumarry="スタートメニューにマニュアルへのショートカットを作成します">
        /// CreateStartmenuOfManual()
        /// </summary>
        public void CreateStartmenuOfManual()
        {
            // The manual and "learn more" shortcuts share one folder resource, so both end up
            // under the same Start menu folder.
            var shortcutType = WebManualType.WEB_StartMenuManual;
            var folderNameFormat = AppModelResources.StartMenuManualFolderString;
            var fileNameFormat = AppModelResources.StartMenuWebManualString;

            this.CreateStartmenuShortcut(shortcutType, folderNameFormat, fileNameFormat);
        }

        /// <summary sumarry="スタートメニューにプリンターについての情報のショートカットを作成します">
        /// CreateStartmenuOfLearnPrinterManual()
        /// </summary>
        public void CreateStartmenuOfLearnPrinterManual()
        {
            var shortcutType = WebManualType.WEB_StartMenuLearnMorePrinter;
            var folderNameFormat = AppModelResources.StartMenuManualFolderString;
            var fileNameFormat = AppModelResources.StartMenuLearnMorePrinterString;

            this.CreateStartmenuShortcut(shortcutType, folderNameFormat, fileNameFormat);
        }

        /// <summary sumarry="スタートメニューにソフトウェアダウンロードへのショートカットを作成します">
        /// CreateStartmenuOfAppDownload()
        /// </summary>
        public void CreateStartmenuOfAppDownload()
        {
            var shortcutType = WebManualType.WEB_StartMenuAppDL;
            // This folder name is a fixed literal rather than a resource and has no placeholder,
            // so it is used unchanged in every language.
            var folderNameFormat = "Selnevel Utilities";
            var fileNameFormat = AppModelResources.StartMenuAppDLString;

            this.CreateStartmenuShortcut(shortcutType, folderNameFormat, fileNameFormat);
        }

        /// <summary>
        /// 再起動要否判定
        /// </summary>
        /// <returns>true:再起動要/false:再起動不要</returns>
        public bool IsNeedReboot()
        {
            // A reboot is needed if any application installer or any driver installer in the
            // shared stores is flagged IsNeedReboot. If no installers are stored at all, the
            // answer is false.
            var appInstall = StorageFactory.GetSharedInstanceAsReadOnly<IInstaller>()
                .ListAllAsReadOnly().Where(x => x.IsNeedReboot).FirstOrDefault();

            var drvInstall = StorageFactory.GetSharedInstanceAsReadOnly<IDrvInstaller>()
                .ListAllAsReadOnly().Where(x => x.IsNeedReboot).FirstOrDefault();

            if (appInstall == null && drvInstall == null)
            {
                // 再起動不要
                return false;
            }
            else
            {
                // 再起動必要
                return true;
            }
        }

        /// <summary>
        /// Check LargeFunctionPrinter
        /// </summary>
        /// <returns>result</returns>
        public bool IsLargeFunctionPrinter()
        {
            // Unlike EndScreen, this scans every step with the GOTOWEB step number and returns
            // true on the first one whose parameter is "GOTOWEB_TYPE2". A matching step with
            // another parameter does not end the scan.
            var evlebexInfo = StorageFactory.GetSharedInstanceAsReadOnly<ILatestXMLInfo>()
                .ListAllAsReadOnly().FirstOrDefault()?.EvleBexInfo;
            if (evlebexInfo != null)
            {
                foreach (IStepInfo info in evlebexInfo.StepList)
                {
                    if (info.StepNumber == STEPNO_GOTOWEBTYPE)
                    {
                        if (ConvertToEndScreenType(info.Parameter).Equals(EndScreenType.TypeLarge))
                        {
                            // 大機能の場合はtrue
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 機器情報接続情報作成
        /// </summary>
        public void CreateConnectInfo()
        {
            // With no selected printer nothing is created. Otherwise the printer object is handed
            // to the wrapped use case unchanged.
            var printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>()
                .ListAllAsReadOnly().FirstOrDefault();
            if (printer == null)
            {
                return;
            }

            this.addonPreparationUseCase.CreateConnectInfo(printer);
        }

        /// <summary>
        /// 機器情報作成
        /// </summary>
        public void CreateInstalledDeviceInfo()
        {
            // Registry values are grouped under a printer category key from GetPrinterCategory.
            // Without a printer or a category, no values are written at all.
            var printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>()
                .ListAllAsReadOnly().FirstOrDefault();
            var key = GetPrinterCategory();
            if (printer == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            // DEVICENAME
            this.addonPreparationUseCase.SetRegistryInstalledDevice(key, printer.DeviceID,
                "DEVICENAME", RegistryEntryType.Str, printer.DeviceID);

            // MS_INTERFACE
            var msInterfaceValue = string.Empty;
            // Only USB and Wi-Fi infrastructure printers get a name. For any other printer type,
            // MS_INTERFACE is still written, with an empty string.
            if (printer is IUsbPrinter)
            {
                msInterfaceValue = "USB";
            }
            else if (printer is IWifiInfraPrinter)
            {
                msInterfaceValue = "WIRELESS";
            }
            this.addonPreparationUseCase.SetRegistryInstalledDevice(key, printer.DeviceID,
                "MS_INTERFACE", RegistryEntryType.Str, msInterfaceValue);

            // ENQTYPE
            var evlebexInfo = StorageFactory.GetSharedInstanceAsReadOnly<ILatestXMLInfo>()
                .ListAllAsReadOnly().FirstOrDefault()?.EvleBexInfo;
            if (evlebexInfo != null)
            {
                foreach (IStepInfo info in evlebexInfo.StepList)
                {
                    // Only the first step numbered "1007" is considered. If its parameter is
                    // empty, the loop ends and ENQTYPE is not written.
                    if (info.StepNumber == "1007")
                    {
                        if (string.IsNullOrEmpty(info.Parameter))
                        {
                            break;
                        }

                        this.addonPreparationUseCase.SetRegistryInstalledDevice(key, printer.DeviceID,
                            "ENQTYPE", RegistryEntryType.Str, info.Parameter);
                        break;
                    }
                }
            }

            // DISP_WARNING
            this.addonPreparationUseCase.SetRegistryInstalledDevice(key, printer.DeviceID,
                "DISP_WARNING", RegistryEntryType.Str, "1");

            // DEVICEID
            this.addonPreparationUseCase.SetRegistryLatestDevice("DEVICEID",
                RegistryEntryType.Str, printer.DeviceID);

            // MS_INSTDATE
            var msInstDateValue = string.Empty;
            // The setup start time is written only when the use case can supply it. It goes both
            // under the installed device and under the latest-device entry, as a QWord in both
            // places.
            if (this.addonPreparationUseCase.GetSetupStartTimeForApps(out msInstDateValue))
            {
                this.addonPreparationUseCase.SetRegistryInstalledDevice(key, printer.DeviceID,
                    "MS_INSTDATE", RegistryEntryType.QWord, msInstDateValue);
                this.addonPreparationUseCase.SetRegistryLatestDevice("MS_INSTDATE",
                    RegistryEntryType.QWord, msInstDateValue);
            }
        }

        /// <summary>
        /// 機種ごとシリアル情報作成
        /// </summary>
        public void CreateInstalledDeviceSerialInfo()
        {
            var printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>()
                .ListAllAsReadOnly().FirstOrDefault();
            var key = GetPrinterCategory();
            if (printer == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            // The consent flag uses the first send-data record and its IsAgreeServiceAndAnalysis
            // flag. GetSerialNumberForURL instead reads the last record's IsAgreeService.
            var senddataInfo = StorageFactory.GetSharedInstanceAsReadOnly<ISendDataInfo>()
                .ListAllAsReadOnly().FirstOrDefault();

            string isAgreeService;
            if (senddataInfo == null)
            {
                // A missing send-data record counts as no consent, the same as an explicit
                // refusal.
                isAgreeService = "0";
            }
            else if (senddataInfo.IsAgreeServiceAndAnalysis)
            {
                isAgreeService = "1";
            }
            else
            {
                isAgreeService = "0";
            }

            // An empty or null serial becomes AppModelConstants.REG_SERIAL_DEFAULT, the same
            // fallback used for UF_URL and the EIR RegKeyName, so all of them target one subkey.
            var serial = SerialnumberToSetRegkey(printer.SerialNumber);

            this.addonPreparationUseCase.SetRegistryInstalledSerealDevice(key, printer.DeviceID,
                serial, "SEND_INFO_AGREE", RegistryEntryType.DWord, isAgreeService);

            // The time is local and formatted with the invariant culture, so digits and separators
            // stay fixed in the pattern yyyy-MM-dd_HH:mm:ss whatever the user's locale.
            var value = DateTime.Now.ToString("yyyy-MM-dd_HH:mm:ss", CultureInfo.InvariantCulture);
            this.addonPreparationUseCase.SetRegistryInstalledSerealDevice(key, printer.DeviceID,
                serial, "DATE", RegistryEntryType.Str, value);
        }

        /// <summary>
        /// 印刷特回URLを切り替える機能設定
        /// </summary>
        public void SetEndTypeToTargetPrinter(string endScreenType)
        {
            // The store is read-only as a collection, but the printer object it returns is changed
            // in place. Later readers of the first printer see the new GotoWebType.
            var printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>()
                .ListAllAsReadOnly().FirstOrDefault();

            if (printer != null)
            {
                printer.GotoWebType = endScreenType;
            }
        }

        /// <summary>
        /// End WebSiteのURLをReg登録
        /// </summary>
        /// <param name="url">URL</param>
        public void SetEndWebSiteUrlToRegistry(string url)
        {
            // The end URL is recorded only after a successful silent EIR run. Without that run,
            // ExecuteEndWebsite opens the site but leaves the registry alone.
            if (!IsSuccessEIRSilentExecute())
            {
                return;
            }
            var printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>()
                .ListAllAsReadOnly().FirstOrDefault();
            if (printer == null)
            {
                return;
            }
            // An empty category means no driver app ID was found in the download-path store, so
            // there is no registry key to write under.
            var key = GetPrinterCategory();
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            // UF_URL
            this.addonPreparationUseCase.SetRegistryInstalledSerealDevice(key, printer.DeviceID,
                SerialnumberToSetRegkey(printer.SerialNumber),
                "UF_URL", RegistryEntryType.Str, url);
        }

        /// <summary>
        /// URLを生成のタイプ
        /// </summary>
        /// <returns>WebManualRedirectType</returns>
        public WebManualRedirectType CreateRedirectType()
        {
            // With no printer the result is Empty, and OpenEndWebSite then opens nothing.
            var printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>()
                .ListAllAsReadOnly().FirstOrDefault();
            if (printer == null)
            {
                return WebManualRedirectType.Empty;
            }

            // The stored GotoWebType selects the site. Only "GOTOWEB_TYPE3" picks the dashboard;
            // every other value, including null, picks the learn-more page.
            var endScreenType = ConvertToEndScreenType(printer?.GotoWebType);
            var isSuccessSilentExecute = this.IsSuccessEIRSilentExecute();

            // EIR success picks the "ViaEISR" variants. For example, a failed or missing EIR run
            // with GOTOWEB_TYPE1 gives WEB_LearnMorePrinter.
            if (isSuccessSilentExecute)
            {
                if (endScreenType.Equals(EndScreenType.TypeRegWeb))
                {
                    return WebManualRedirectType.WEB_DashBoardViaEISR;
                }
                else
                {
                    return WebManualRedirectType.WEB_LearnMorePrinterViaEISR;
                }
            }
            else
            {
                if (endScreenType.Equals(EndScreenType.TypeRegWeb))
                {
                    return WebManualRedirectType.WEB_DashBoard;
                }
                else
                {
                    return WebManualRedirectType.WEB_LearnMorePrinter;
                }
            }
        }

        /// <summary>
        /// End WebSiteをオープン
        /// </summary>
        /// <param name="url">生成したURL</param>
        /// <param name="redirectType">URLを生成のタイプ</param>
        public void OpenEndWebSite(string url, WebManualRedirectType redirectType)
        {
            // Empty and any unlisted redirect type fall to default and open nothing.
            switch (redirectType)
            {
                default:
                    break;
                case WebManualRedirectType.WEB_LearnMorePrinter:
                case WebManualRedirectType.WEB_DashBoard:
                    // For the direct types, the generated URL is opened through the wrapped use
                    // case.
                    this.addonPreparationUseCase.OpenEndWebsite(url);
                    break;
                case WebManualRedirectType.WEB_LearnMorePrinterViaEISR:
                case WebManualRedirectType.WEB_DashBoardViaEISR:
                    // For the "ViaEISR" types the url argument is not used; EIR itself is asked to
                    // open the browser.
                    this.OpenEndWebViaEISR();
                    break;
            }
        }

        /// <summary>
        /// End WebSiteのURL生成
        /// </summary>
        /// <returns>WebSiteのURL</returns>
        public string CreateEndWebSiteURL(WebManualRedirectType manualType)
        {
            // An empty string is returned when no printer is selected. It is still written to the
            // registry if EIR succeeded.
            var endWebSiteUrl = string.Empty;

            var printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>()
                .ListAllAsReadOnly().FirstOrDefault();
            if (printer == null)
            {
                return endWebSiteUrl;
            }

            // The real serial is included only when the user's country and consent allow it;
            // otherwise AppModelConstants.SerialDefault is used.
            var serialNumber = GetSerialNumberForURL(printer.SerialNumber);
            // The serial chosen for the URL is kept in TestEndWebSiteURLSerialNumber so callers
            // can read what was used.
            this.TestEndWebSiteURLSerialNumber = serialNumber;

            // A null Pdr is passed as an empty string, so the URL builder always gets a non-null
            // value.
            if (printer?.Pdr == null)
            {
                endWebSiteUrl = EvleBexWebManualProcessor.CreateWebManualUrl(manualType,
                    printer.DeviceID, string.Empty, serialNumber);
            }
            else
            {
                endWebSiteUrl = EvleBexWebManualProcessor.CreateWebManualUrl(manualType,
                    printer.DeviceID, printer.Pdr, serialNumber);
            }

            return endWebSiteUrl;
        }

        /// <summary sumarry="シリアル番号を取得します">
        /// GetSerialNumberForURL()
        /// </summary>
        /// <param name="serialNumber">シリアル番号</param>
        /// <returns>URL用シリアル番号</returns>
        private static string GetSerialNumberForURL(string serialNumber)
        {
            // An empty country code, or "CN", always gives the default serial, whatever the
            // consent.
            string isoCountryCode = CrossModelHandler.GetUserLocaleCountryCode();
            if (string.IsNullOrEmpty(isoCountryCode) ||
                Equals(isoCountryCode, "CN"))
            {
                return AppModelConstants.SerialDefault;
            }
            // The last send-data record is used. A missing record or an IsAgreeService value that
            // is not exactly true falls through to the default serial.
            var senddataInfo = StorageFactory.GetSharedInstanceAsReadOnly<ISendDataInfo>()
                .ListAllAsReadOnly()?.LastOrDefault();
            if (senddataInfo?.IsAgreeService == true)
            {
                return serialNumber;
            }

            return AppModelConstants.SerialDefault;
        }

        /// <summary sumarry="スタートメニューにショートカットを作成します">
        /// CreateStartmenuShortcut()
        /// </summary>
        /// <param name="shortcutType">ショートカット種別</param>
        /// <param name="folderNameFormat">Startメニューフォルダ名フォーマット</param>
        /// <param name="fileNameFormat">Startメニューファイル名フォーマット</param>
        private void CreateStartmenuShortcut(WebManualType shortcutType,
            string folderNameFormat, string fileNameFormat)
        {
            // Null formats stop the shortcut before any URL is built.
            if (folderNameFormat == null || fileNameFormat == null)
            {
                return;
            }
            // GetShortcutUrl returns empty when no printer is selected, and then no shortcut is
            // created.
            var url = GetShortcutUrl(shortcutType);

            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            var shortcutFolderName = folderNameFormat;
            var shortcutFileName = fileNameFormat;

            // Folder and file names are filled in separately; a format without "%s" is used as it
            // is. For example, "%s" with device ID "XY-9" becomes "XY-9".
            if (folderNameFormat.Contains("%s"))
            {
                shortcutFolderName = SetDeviceIDtoFormat(folderNameFormat);
            }

            if (fileNameFormat.Contains("%s"))
            {
                shortcutFileName = SetDeviceIDtoFormat(fileNameFormat);
            }

            this.addonPreparationUseCase.CreateStartmenuShortcut(url,
                shortcutFolderName, shortcutFileName);
        }

        /// <summary sumarry="EIRをインストールします。">
        /// InstallEIRProcess()
        /// </summary>
        /// <returns>処理結果</returns>
        private ViewProcessResult InstallEIRProcess()
        {
            // EIR installation needs its download path, a selected printer and the device info
            // from the latest XML record. If any one is missing, Error is returned before the
            // installer info is created.
            var appDLFilePathInfo = StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>()
                .ListAllAsReadOnly().FirstOrDefault(x => x.AppID == this.appID_EIR);
            var selectedPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>()
                .ListAllAsReadOnly().FirstOrDefault();
            var deviceInfo = StorageFactory.GetSharedInstanceAsReadOnly<ILatestXMLInfo>()
                .ListAllAsReadOnly().FirstOrDefault()?.DeviceInfo;

            // Check the required information
            if (appDLFilePathInfo == null || selectedPrinter == null || deviceInfo == null)
            {
                return ViewProcessResult.Error;
            }
            var appInstallerInfo = this.addonPreparationUseCase.CreateAppInstallerInfo();
            if (appInstallerInfo == null)
            {
                return ViewProcessResult.Error;
            }
            appInstallerInfo.AppID = this.appID_EIR;
            // The installer is expected to be Setup.exe directly inside the EIR download folder.
            appInstallerInfo.ExePath = Path.Combine(appDLFilePathInfo.AppFileFullPath, "Setup.exe");
            appInstallerInfo.DeviceID = selectedPrinter.DeviceID;
            // The device name comes from the printer driver name in the XML device info, not from
            // the printer object.
            appInstallerInfo.DeviceName = deviceInfo.PrinterDriverName;
            appInstallerInfo.Region = GetRegion();
            appInstallerInfo.Residence = GetResidence();

            // ExeLangID is parsed as a decimal LCID; a non-numeric value makes uint.Parse throw.
            // For "1041", PRIMARYLANGID gives "17", which becomes PrimaryLangID 17.
            if (uint.TryParse(PRIMARYLANGID(uint.Parse(
                CommonAppModelSettings.ExeLangID, CultureInfo.InvariantCulture)), out uint primaryLangID))
            {
                appInstallerInfo.PrimaryLangID = primaryLangID;
            }
            else
            {
                return ViewProcessResult.Error;
            }
            // The sub-language ID is looked up by the same LCID string and is 0 when there is no
            // entry.
            appInstallerInfo.SubLangID = GetSubLangID(CommonAppModelSettings.ExeLangID);

            // The boolean from InstallEIR becomes Normal for true and Error for false.
            return ConvertToViewProcessResult(this.addonPreparationUseCase.InstallEIR(appInstallerInfo));
        }

        /// <summary sumarry="EIRをサイレントモードで実行します。">
        /// ExecuteEIR_SilentMode()
        /// </summary>
        /// <returns>処理結果</returns>
        private ViewProcessResult ExecuteEIR_SilentModeProcess()
        {
            // A null execute info means some requirement was missing, and the run is reported as
            // Error without calling EIR.
            var appExecuteInfo = this.CreateEIRAppExecuteInfo();
            if (appExecuteInfo == null)
            {
                return ViewProcessResult.Error;
            }
            return ConvertToViewProcessResult(this.addonPreparationUseCase.ExecuteEIR_SilentMode(appExecuteInfo));
        }

        /// <summary sumarry="EIRのサイレント実行が成功したかを確認します。">
        /// IsSuccessEIRSilentExecute()
        /// </summary>
        /// <returns>true:成功/false:失敗</returns>
        private bool IsSuccessEIRSilentExecute()
        {
            // Success is judged from the first execute record with AppID "EIR_". No record means
            // EIR was not run or not recorded, which counts as failure.
            var excutedApp = StorageFactory.GetSharedInstanceAsReadOnly<IAppExecuteInfo>()
                .ListAllAsReadOnly().Where(x => x.AppID == this.appID_EIR).FirstOrDefault();

            if (excutedApp == null)
            {
                return false;
            }

            if (excutedApp.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the printer category
        /// </summary>
        /// <returns>printer category</returns>
        private static string GetPrinterCategory()
        {
            // Driver app IDs are tried in the dictionary's enumeration order. The first one with a
            // download-path entry gives the category, and the result is empty when none match.
            var key = string.Empty;
            foreach (KeyValuePair<string, string> drvAppID in AppModelDictionaries.DriverAppDictionary)
            {
                if (StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>()
                    .ListAllAsReadOnly().FirstOrDefault(x => x.AppID == drvAppID.Key) != null)
                {
                    key = drvAppID.Value;
                    break;
                }
            }
            return key;
        }

        /// <summary>
        /// Get the primary language ID
        /// </summary>
        /// <param name="lcid">language ID</param>
        /// <returns>primary language ID</returns>
        private static string PRIMARYLANGID(uint lcid)
        {
            // This keeps the low 10 bits of the LCID, which hold the Windows primary language. For
            // example, 1033 (0x0409) & 1023 gives 9, and 1041 (0x0411) gives 17.
            return ((ushort)lcid & 1023).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Get the sub language ID
        /// </summary>
        /// <param name="lcid">language ID</param>
        /// <returns>sub language ID</returns>
        private static uint GetSubLangID(string lcid)
        {
            var id = 0u;
            // An entry counts only if it is found and its value parses as an unsigned integer;
            // otherwise the ID stays 0.
            if (AppModelDictionaries.AppInstallSubLangDictionary.TryGetValue(
                lcid,
                out var subLangId) == true && uint.TryParse(subLangId, out var result))
            {
                id = result;
            }
            return id;
        }

        /// <summary>
        /// Get the ISO language code
        /// </summary>
        /// <param name="langidLCID">LCID</param>
        /// <returns>ISO language code (ja, en, de, ...)</returns>
        private static string GetLangID_ISO(string langidLCID)
        {
            // The LCID string is mapped to an ISO language code through the shared correspondence
            // dictionary.
            var langID_ISO = "";
            CommonAppModelDictionaries.ISOAndLCIDCorrespondenceDictionary.TryGetValue(
                langidLCID,
                out langID_ISO);
            return langID_ISO;
        }

        /// <summary>
        /// Convert the process result to ViewProcessResult
        /// </summary>
        /// <param name="isSuccess">true if the process succeeded</param>
        /// <returns>ViewProcessResult</returns>
        private static ViewProcessResult ConvertToViewProcessResult(bool isSuccess)
        {
            // True maps to Normal, false to Error; there is no third outcome.
            return isSuccess == true ? ViewProcessResult.Normal : ViewProcessResult.Error;
        }

        /// <summary>
        /// Create the information needed to execute EIR
        /// </summary>
        /// <returns>EIR execute information</returns>
        private IEIRExecuteInfo CreateEIRAppExecuteInfo()
        {
            // The silent run needs the EIR download entry, a selected printer and a driver
            // installer, since the printer name comes from the driver installer.
            var appDLFilePathInfo = StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>()
                .ListAllAsReadOnly().FirstOrDefault(x => x.AppID == this.appID_EIR);
            var selectedPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>()
                .ListAllAsReadOnly().FirstOrDefault();
            var drvInstaller = StorageFactory.GetSharedInstanceAsReadOnly<IDrvInstaller>()
                .ListAllAsReadOnly().FirstOrDefault();

            // Check the required information
            if (appDLFilePathInfo == null || selectedPrinter == null || drvInstaller == null)
            {
                return null;
            }

            // Set the EIR specific information
            var eirExecuteInfo = this.addonPreparationUseCase.CreateEIRAppExecuteInfo();
            if (eirExecuteInfo == null)
            {
                return null;
            }
            // The executable path comes from the use case rather than the download folder. If it
            // cannot be resolved, null is returned and callers treat that as failure.
            if (this.addonPreparationUseCase.GetEIRExecutePath(out var eirExePath))
            {
                eirExecuteInfo.ExePath = eirExePath;
            }
            else
            {
                return null;
            }
            eirExecuteInfo.AppID = this.appID_EIR;
            eirExecuteInfo.LangID_ISO = GetLangID_ISO(CommonAppModelSettings.ExeLangID);
            eirExecuteInfo.PrinterName = drvInstaller.PrinterName;
            eirExecuteInfo.DeviceID = selectedPrinter.DeviceID;
            eirExecuteInfo.ExecuteTimeout = AppModelSettings.EIRExecuteTimeout;
            // The registry key name uses the same serial fallback as the registry writes, so EIR
            // and this class refer to the same subkey.
            eirExecuteInfo.RegKeyName = SerialnumberToSetRegkey(selectedPrinter.SerialNumber);

            return eirExecuteInfo;
        }

        /// <summary>
        /// Get the region
        /// </summary>
        /// <returns>two letter ISO region name</returns>
        private static string GetRegion()
        {
            // The region comes from the current culture name, for example "ja-JP" gives "JP".
            RegionInfo ri = new RegionInfo(CultureInfo.CurrentCulture.Name);
            return ri.TwoLetterISORegionName;
        }

        /// <summary>
        /// Get the residence
        /// </summary>
        /// <returns>residence</returns>
        private static string GetResidence()
        {
            // "Other" is kept when the three-letter region code, such as "JPN", has no entry in
            // the residence dictionary.
            var residence = "Other";
            var regionInfo = new RegionInfo(CultureInfo.CurrentCulture.Name);
            var isoCountryResidenceName = regionInfo.ThreeLetterISORegionName;
            var residenceDict = AppModelDictionaries.RegidenceDictionary;
            foreach (KeyValuePair<string, string> pair in residenceDict)
            {
                if (pair.Key == isoCountryResidenceName)
                {
                    residence = pair.Value;
                }
            }
            return residence;
        }

        /// <summary>
        /// Replace %s with the device ID
        /// </summary>
        /// <param name="format">format</param>
        /// <returns>replaced string</returns>
        private static string SetDeviceIDtoFormat(string format)
        {
            // With no selected printer, the whole name becomes empty rather than keeping the
            // placeholder.
            var deviceId = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>()
                .ListAllAsReadOnly().FirstOrDefault();
            if (deviceId == null)
            {
                return string.Empty;
            }
            // Every "%s" in the format is replaced, not only the first.
            return format.Replace("%s", deviceId.DeviceID);
        }

        /// <summary>
        /// Convert the serial number to the registry key
        /// </summary>
        /// <param name="serialStr">serial number</param>
        /// <returns>serial number or DEFAULT</returns>
        private static string SerialnumberToSetRegkey(string serialStr)
        {
            // Null or empty serials fall back to the default key, so one registry subkey is always
            // addressed.
            return string.IsNullOrEmpty(serialStr) ?
                AppModelConstants.REG_SERIAL_DEFAULT : serialStr;
        }

        /// <summary>
        /// Get the shortcut URL
        /// </summary>
        /// <returns>URL</returns>
        private static string GetShortcutUrl(WebManualType shortcutType)
        {
            var shortcutUrl = string.Empty;
            var printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>()
                .ListAllAsReadOnly().FirstOrDefault();
            if (printer != null)
            {
                // Shortcut URLs use only the type and device ID, without Pdr or serial.
                shortcutUrl = EvleBexWebManualProcessor.CreateWebManualUrl(
                    shortcutType, printer.DeviceID);
            }
            return shortcutUrl;
        }

        /// <summary>
        /// Convert the GOTOWEB type string to EndScreenType
        /// </summary>
        /// <param name="endScreenType">endScreenType</param>
        /// <returns>EndScreenType</returns>
        private static EndScreenType ConvertToEndScreenType(string endScreenType)
        {
            // Matching is exact and case-sensitive. Any other value, including null and the empty
            // string, maps to None.
            switch (endScreenType)
            {
                case "GOTOWEB_TYPE1":
                    return EndScreenType.TypeViaURL;
                case "GOTOWEB_TYPE2":
                    return EndScreenType.TypeLarge;
                case "GOTOWEB_TYPE3":
                    return EndScreenType.TypeRegWeb;
                default:
                    return EndScreenType.None;
            }
        }

        /// <summary>
        /// OpenEndWebVia EIR
        /// </summary>
        private void OpenEndWebViaEISR()
        {
            // The same execute info as the silent run is built again. If anything required is
            // missing, the browser is not opened and nothing is reported.
            var appExecuteInfo = this.CreateEIRAppExecuteInfo();
            if (appExecuteInfo == null)
            {
                return;
            }
            this.addonPreparationUseCase.ExecuteEIR_OpenBrowser(appExecuteInfo);
        }
    }
}
