/*
 * Drives app use cases from AppWorld's factory through whole steps: finding printers by address,
 * USB or cable-less setup, installing the driver, downloading through ProxyServer, consent, and
 * installing downloaded applications. Results are read back from shared storage, from files under
 * the test folder or from the ALM record. Packages are zips of the installer program with
 * libijplm.so beside it, registered in storage as downloads so the install steps find them.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using EvleBex.WPF.CrossModel.Alm;
using Selnevel.IJ.Common.App.AutoLog;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexUseCases;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.CoreObjects.DLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Xunit;

namespace AppModel.Tests
{
    /// <summary>
    /// Each app use case, built by the program's factory from its tables, reaches its core use case
    /// and the stand-ins' world.
    /// </summary>
    public class UseCaseTests : AppWorld
    {
        [Fact]
        public void PrinterFoundByAddressOnTheScreensIsStoredAsTheCorePrinter()
        {
            var connection = this.UseCase<EvleBexConnectionUseCase>();
            connection.IPSearchInfo.UpdateIPSearchInfo("127.0.0.22", IPSearchType.ipv4);

            Assert.Equal(ViewProcessResult.Success, connection.SearchTargetPrinterByIpAddress(connection.IPSearchInfo));
            connection.TargetPrinter = connection.DetectedAllPrinters.Single();
            // Saving puts the chosen printer into shared storage, where it is read back as a Wi-Fi
            // infrastructure printer.
            connection.SaveStorageIPSearchPrinterForStep3();

            var stored = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().Single();
            Assert.Equal("127.0.0.22", Assert.IsAssignableFrom<IWifiInfraPrinter>(stored).IPAddressStr);
            Assert.Equal("XK200 series", stored.DeviceID);
        }

        [Fact]
        public void CableLessSetupWithNoNetworkChosenPutsThePrinterOnTheHomeNetwork()
        {
            var connection = this.UseCase<EvleBexConnectionUseCase>();
            // A full search returns the world's printers and access points; exactly one printer is
            // detected as cable-less.
            Assert.Equal(ViewProcessResult.Success, connection.SearchAllPrintersAndAps(new CancellationTokenSource()));
            connection.TargetPrinter = connection.DetectedAllPrinters.Single(p => p.IsDetectedAsClsPrinter);
            Assert.Equal(AppCLSInductionResult.Executable, connection.IsInductionToCLSBeforeSelectIF());
            Assert.Equal(ViewProcessResult.Success, connection.ConnectAndApSearchByPrinter());
            Assert.True(connection.HasDetectedTargetApByPrinter);
            // With ApSelectedForCls null, the network the printer detected itself is the one sent.
            Assert.Null(connection.ApSelectedForCls);

            Assert.Equal(ViewProcessResult.Success, connection.SendApInfoToPrinter());
            // After joining, the printer is found again on the network and stored with its new
            // address 127.0.0.24.
            Assert.Equal(ViewProcessResult.Success, connection.SearchTargetWifiLanPrinterAfterCLS());

            var stored = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().Single();
            Assert.Equal("127.0.0.24", Assert.IsAssignableFrom<IInfraPrinter>(stored).IPAddressStr);
        }

        [Fact]
        public void UsbPrinterChosenOnTheScreensGetsItsQueue()
        {
            var driverSetup = this.InstallUsbDriver();

            // A USB printer needs no search to check that it exists.
            Assert.False(driverSetup.IsNeedSearchForExistenceCheck());
            Assert.Equal(ViewProcessResult.Success, driverSetup.AfterInstallDriver());
            driverSetup.SendTestPrint();

            Assert.Equal("USB", driverSetup.PrinterInterface);
            // The test print leaves exactly one spool file for the model's queue in the state
            // folder AppWorld set up.
            Assert.Single(Directory.GetFiles(Path.Combine(this.Folder, "state", "spool", "XK100 series")));
        }

        [Fact]
        public void CommonDownloadGoesThroughTheSystemProxyAndUnpacksTheApplication()
        {
            using (var proxy = new ProxyServer())
            {
                // Architecture 1 on a 64-bit OS, else 0, with OsVer 1.0; the same block goes into
                // both the list and the application's own XML.
                var os = "<SupportedOSInfo><Architecture>" + (Environment.Is64BitOperatingSystem ? 1 : 0) + "</Architecture><OsVer>1.0</OsVer><SpVer>0</SpVer></SupportedOSInfo>";
                // Chain served by path: the common list names EXSP with the URL of its XML, that
                // XML names the zip and version 6.6.0, and the zip holds the package.
                proxy.Files["/rmds/ij/ijs/cd/commonapplist_1/msu/win/0/cd_comp.xml"] = Encoding.UTF8.GetBytes("<LatestInfo><AppInfoList><AppInfo><AppID>EXSP</AppID><AppCoverLang><AppInfoByLang><LangID>EN</LangID>"
                    + "<AppUrl>http://downloads.example/app/EXSP.xml</AppUrl><AppCoverOS>" + os + "</AppCoverOS></AppInfoByLang></AppCoverLang></AppInfo></AppInfoList></LatestInfo>");
                proxy.Files["/app/EXSP.xml"] = Encoding.UTF8.GetBytes("<ApplicationInfo><RecordInfo><TargetInfo><TargetModel>all</TargetModel></TargetInfo><CoverOSInfo>" + os + "</CoverOSInfo>"
                    + "<DownloadInfo><ID>full</ID><URL>http://downloads.example/app/EXSP.zip</URL><Version>6.6.0</Version></DownloadInfo></RecordInfo></ApplicationInfo>");
                proxy.Files["/app/EXSP.zip"] = Package("EXSP", "setup.exe");
                var onlineProcess = this.UseCase<EvleBexOnlineProcessUseCase>();

                Assert.Equal(ViewProcessResult.Success, onlineProcess.ExecuteCommonLatestDLProcess());

                var esp = StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().ListAllAsReadOnly().Single();
                Assert.Equal("6.6.0", esp.AppVer);
                // The unpacked folder is the zip's EXSP folder, holding the installer.
                Assert.True(File.Exists(Path.Combine(esp.AppFileFullPath, "setup.exe")));
                // TotalDownloadSize counts the zip's bytes as served.
                Assert.Equal((ulong)proxy.Files["/app/EXSP.zip"].Length, onlineProcess.TotalDownloadSize);
                Assert.False(onlineProcess.IsProcessing);
            }
        }

        [Fact]
        public void StoredUsbPrinterAnswersOverIvec()
        {
            this.ChooseUsbPrinter();
            var initialSetup = this.UseCase<EvleBexInitialSetupUseCase>();

            // Each answer is read from the printer ChooseUsbPrinter stored; PDR100 is the value
            // the world gives.
            Assert.True(initialSetup.GetPrinterCapability());
            Assert.True(initialSetup.IsSupportSubScription());
            Assert.Equal("PDR100", initialSetup.GetPDR());
            Assert.True(initialSetup.IsDoSmartGS());
        }

        [Fact]
        public void UserUnderTheAskedAgeOfTheirCountryGivesNoAnalysisConsent()
        {
            // DE as the region, listed in SendDetails as a country that asks for age, makes the
            // consent screen ask for it.
            Environment.SetEnvironmentVariable("GAAPI_REGION", "DE");
            var sendDetails = Path.Combine(this.Folder, "SendDetails.xml");
            File.WriteAllText(sendDetails, "<SendDetails><Version>3</Version><AskAgeCountryList><Country>DE</Country></AskAgeCountryList></SendDetails>");
            StorageFactory.GetSharedInstance<ISendDetailsXMLInfo>().Add(new SendDetailsXMLInfo(sendDetails));
            var myPreparation = this.UseCase<EvleBexMyPreparationUseCase>();

            Assert.Equal(SendingInfoDetailsType.WithAge, myPreparation.GetShowSendingInformationDetailsType());
            // A No to the age question overrides the analysis agreement given next, while the
            // service agreement stands.
            myPreparation.SaveAskAgeResultForSendingInformation(false);
            myPreparation.SaveSendingInformationAgreement(true, true);

            var sendDataInfo = StorageFactory.GetSharedInstanceAsReadOnly<ISendDataInfo>().ListAllAsReadOnly().Single();
            Assert.True(sendDataInfo.IsAgreeService);
            Assert.False(sendDataInfo.IsAgreeAnalysis);
        }

        [Fact]
        public void DesktopShortcutOpensTheManualOfTheStoredPrinter()
        {
            this.ChooseUsbPrinter();

            // The shortcut lands in the folder XDG_DESKTOP_DIR names, which AppWorld sets inside
            // the test folder.
            this.UseCase<EvleBexAddonPreparationUseCase>().CreateDesktopShortcut();

            var shortcut = Directory.GetFiles(Path.Combine(this.Folder, "desktop")).Single();
            Assert.Contains("XK100 series", Path.GetFileName(shortcut));
            // The manual link carries the model with + for the space and LNG=EN from the start
            // language.
            Assert.Contains("FNC=MTSU_UF2_DESKTOP&OSV=W&CTV=1.0&LNG=EN&DEV=XK100+series", File.ReadAllText(shortcut));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void EspInstalledAfterTheConsentLeavesTheAlmRecordAtCloseOnlyWhenAgreed(bool agreed)
        {
            this.Unpack("EXSP", "setup.exe", "6.6.0");
            var myPreparation = this.UseCase<EvleBexMyPreparationUseCase>();
            // Both agreements take the case's value before the install.
            myPreparation.SaveSendingInformationAgreement(agreed, agreed);

            // InstallESP runs the unpacked installer and stores the installer result in shared
            // storage.
            Assert.Equal(ViewProcessResult.Success, myPreparation.InstallESP());
            Assert.True(StorageFactory.GetSharedInstanceAsReadOnly<IInstaller>().ListAllAsReadOnly().Single().IsSuccess);
            // Any earlier record is deleted so that only the close steps can have made one.
            var record = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelnevelIJPLM", ((AlmHandler)CrossModelHandler.AlmHandler).AlmFileName + ".ALM");
            File.Delete(record);
            // Mono runs 003's non-virtual call on the ALM library wrapper (IL call, from
            // ijplmLib?.LoadIJPLMLib()) on the auto-log proxy itself rather than through it, so the
            // close steps run without the proxy factory, as before the logger is set up.
            var logger = LoggerFactory.GetLogger();
            // The logger is set without a proxy factory for the close steps and given one again
            // afterwards, so later tests log as usual.
            LoggerFactory.Initialize(logger, null);
            AppCloseProcessor.Execute();
            LoggerFactory.Initialize(logger, new AutoLogProxyFactory());

            // The close steps leave a record only when the user agreed.
            Assert.Equal(agreed, File.Exists(record));
            if (agreed)
            {
                var text = File.ReadAllText(record);
                Assert.Contains("<SelectedLangID>EN</SelectedLangID>", text);
                // The record holds today's install date in yyyy-MM-dd form.
                Assert.Contains("<InstallDate>" + DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), text);
                // Deleted again so the shared CommonApplicationData folder holds no record for
                // other tests.
                File.Delete(record);
            }
        }

        [Fact]
        public void EspInstallerInAGuidNamedFolderStillInstalls()
        {
            // A folder named as a braced GUID holds the unpacked EXSP package; storage points at
            // its EXSP subfolder as a download would.
            var folder = Path.Combine(this.Folder, "{3F2504E0-4F89-11D3-9A0C-0305E82C3301}");
            new ZipArchive(new MemoryStream(Package("EXSP", "setup.exe"))).ExtractToDirectory(folder);
            StorageFactory.GetSharedInstance<IAppDLFilePathInfo>().Add(new AppDLFilePathInfo { AppID = "EXSP", AppFileFullPath = Path.Combine(folder, "EXSP"), AppVer = "6.6.0" });
            var myPreparation = this.UseCase<EvleBexMyPreparationUseCase>();
            // Consent is refused here; only the install itself is checked.
            myPreparation.SaveSendingInformationAgreement(false, false);

            Assert.Equal(ViewProcessResult.Success, myPreparation.InstallESP());
            Assert.True(StorageFactory.GetSharedInstanceAsReadOnly<IInstaller>().ListAllAsReadOnly().Single().IsSuccess);
        }

        [Fact]
        public void EirInstalledFromItsPackageRunsSilentlyForTheSetUpPrinter()
        {
            // EIR runs for the printer whose driver was just installed; the latest XML names that
            // same driver.
            this.InstallUsbDriver();
            var latest = Path.Combine(this.Folder, "latest.xml");
            File.WriteAllText(latest, "<LatestInfo><DeviceInfo><PrinterDriverName>XK100 series</PrinterDriverName></DeviceInfo></LatestInfo>");
            StorageFactory.GetSharedInstance<ILatestXMLInfo>().Add(new LatestXMLInfo(latest));
            this.Unpack("EIR_", "Setup.exe", "1.0");
            var addonPreparation = this.UseCase<EvleBexAddonPreparationUseCase>();

            // Installing and silent running both report Normal rather than Success.
            Assert.Equal(ViewProcessResult.Normal, addonPreparation.InstallEIR());
            Assert.True(addonPreparation.IsNeedEIRExecute());
            Assert.Equal(ViewProcessResult.Normal, addonPreparation.ExecuteEIR_SilentMode());
        }

        /// <summary>
        /// A download package as the download server delivers it: the installer stand-in under the
        /// installer's name, with the ALM library stand-in beside it.
        /// </summary>
        private static byte[] Package(string appID, string installerName)
        {
            // Entries sit under appID/, so extracting into a folder yields folder/appID/installer
            // and folder/appID/libijplm.so.
            using (var stream = new MemoryStream())
            {
                // Disposed before ToArray so the zip's central directory is in the bytes.
                using (var archive = new ZipArchive(stream, ZipArchiveMode.Create))
                {
                    archive.CreateEntryFromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Selnevel.IJ.Setup.Stubs.Installer.exe"), appID + "/" + installerName);
                    archive.CreateEntryFromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libijplm.so"), appID + "/libijplm.so");
                }

                return stream.ToArray();
            }
        }

        /// <summary>The package of an application, downloaded and unpacked as the download services store it.</summary>
        private void Unpack(string appID, string installerName, string version)
        {
            // Extracting into the test folder creates Folder/appID, the path registered as the
            // package.
            new ZipArchive(new MemoryStream(Package(appID, installerName))).ExtractToDirectory(this.Folder);
            StorageFactory.GetSharedInstance<IAppDLFilePathInfo>().Add(new AppDLFilePathInfo { AppID = appID, AppFileFullPath = Path.Combine(this.Folder, appID), AppVer = version });
        }

        /// <summary>The driver of the USB printer chosen on the screens, installed from its package.</summary>
        private EvleBexDriverSetupUseCase InstallUsbDriver()
        {
            this.ChooseUsbPrinter();
            var package = Path.Combine(this.Folder, "MD__");
            // The driver folder and file name follow the process bitness:
            // DrvSetup/LIB64/cnwiimm6.dll for 64-bit, else DrvSetup/LIB/cnwiimm.dll; the file is
            // left empty.
            Directory.CreateDirectory(Path.Combine(package, "DrvSetup", Environment.Is64BitProcess ? "LIB64" : "LIB"));
            File.WriteAllText(Path.Combine(package, "DrvSetup", Environment.Is64BitProcess ? "LIB64/cnwiimm6.dll" : "LIB/cnwiimm.dll"), string.Empty);
            StorageFactory.GetSharedInstance<IAppDLFilePathInfo>().Add(new AppDLFilePathInfo { AppID = "MD__", AppFileFullPath = package, AppVer = "1.0" });
            var driverSetup = this.UseCase<EvleBexDriverSetupUseCase>();

            // Installing runs the driver step for the stored USB printer; callers continue from
            // the returned use case.
            Assert.Equal(ViewProcessResult.Success, driverSetup.InstallDriver());
            return driverSetup;
        }
    }
}
