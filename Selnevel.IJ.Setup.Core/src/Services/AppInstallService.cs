/*
 * Installs two companion programs silently by first writing a registry entry for each installer,
 * then launching its executable with that entry's path and a silent option, and then reading the
 * outcome back from the registry. Each install builds an installer record whose reboot and success
 * flags come from the registry handler. That record goes into shared storage, replacing the
 * existing record with the same AppID or being added when none exists. The ESP path also saves the
 * user's data-sending consent after the install. Every registry step builds a fresh
 * AppRegistryHandler over the one wrapper taken in the constructor. EULA text for the consent
 * screen is read from an INI file through the same wrapper.
 */
using Selnevel.IJ.Setup.Core.ICoreHandlers.IAppHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.CoreHandlers.AppHandlers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Common.Utility;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Selnevel.IJ.Setup.Core.Services
{
    public class AppInstallService : ServiceBase, IAppInstallService
    {
        #region DataMembers

        /// <summary>
        /// Every registry, INI and process call goes through this wrapper, so all
        /// AppRegistryHandler instances created here share it.
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;
        private readonly string cmdLineSpacer = " ";

        /// <summary>
        /// Match predicates for the shared IInstaller storage: Update replaces the record whose
        /// AppID is "EIR_" or "EXSP", and the caller adds a new one only when nothing matched, so
        /// repeated installs keep one record per program.
        /// </summary>
        private readonly Func<IInstaller, bool> isEIRAppID = (value) => (value.AppID == "EIR_");
        private readonly Func<IInstaller, bool> isESPAppID = (value) => (value.AppID == "EXSP");

        #endregion

        #region Constructor

        public AppInstallService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Takes the first list entry that implements ICnwwapiWrapper and wraps it with
            // CreateAutoLogger before storing it.
            this.cnwwapiWrapper = (dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper)
                as ICnwwapiWrapper).CreateAutoLogger();
        }

        #endregion

        #region IAppInstallService メンバー

        public void DeleteAppInstallRegSubkey()
        {
            IAppRegistryHandler handler = new AppRegistryHandler(this.cnwwapiWrapper);
            if (handler == null)
            {
                return;
            }

            // Removes the root key under which SetAppInstallRegSubkey creates the per-installer
            // entries.
            handler.DeleteAppInstallRootRegistry();
        }

        public bool IsAvailableShowSendInfoEULA(string appPath, List<string> resourceIDs)
        {
            // An empty resourceIDs list passes these checks and GetShowSendInfoEULA returns an
            // empty dictionary, so the result is true.
            if (this.cnwwapiWrapper == null || string.IsNullOrEmpty(appPath) || resourceIDs == null)
            {
                return false;
            }

            if (this.GetShowSendInfoEULA(appPath, resourceIDs) == null)
            {
                return false;
            }

            return true;
        }

        public Dictionary<string, string> GetShowSendInfoEULA(string appPath, List<string> resourceIDs)
        {
            if (this.cnwwapiWrapper == null || string.IsNullOrEmpty(appPath) || resourceIDs == null)
            {
                return null;
            }

            // Each resource ID is read as a key in the INI section "STRING" of appPath, and one
            // failed read or empty value makes the whole result null, so callers get every string
            // or none. Example: IDs {"A","B"} where B is empty gives null. A repeated ID makes
            // Dictionary.Add throw ArgumentException.
            Dictionary<string, string> eulaStringList = new Dictionary<string, string>();
            foreach (var item in resourceIDs)
            {
                string hashID = "STRING";

                string name = item;
                string value;
                if (this.cnwwapiWrapper.CnwwapiGetStringFromINI(appPath, hashID, name, out value) == true)
                {
                    if (string.IsNullOrEmpty(value) == true)
                    {
                        return null;
                    }

                    eulaStringList.Add(name, value);
                }
                else
                {
                    return null;
                }
            }

            return eulaStringList;
        }

        public bool InstallESP(
            IAppInstaller installer,
            bool almAgree,
            bool gaAgreeForIntalledApps)
        {
            if (installer == null)
            {
                throw new ArgumentNullException("installer");
            }

            if (this.IsExistFile(installer.ExePath) == false)
            {
                return false;
            }

            string subKey;
            if (this.SetAppInstallRegSubkey(installer, out subKey) == false)
            {
                return false;
            }

            // The command is the quoted executable, the quoted subkey, then "-B" when almAgree is
            // true and "-P" otherwise. Example: exe C:\x\s.exe and subkey K give "C:\x\s.exe" "K"
            // -B.
            string formatCmdLine
                = this.FormattedString(installer.ExePath).Replace("{", "{{").Replace("}", "}}") + this.cmdLineSpacer + "{0} {1}";
            string optionSilent;
            if (almAgree == true)
            {
                optionSilent = "-B";
            }
            else
            {
                optionSilent = "-P";
            }

            string cmdLine = string.Format(
                CultureInfo.InvariantCulture,
                formatCmdLine,
                this.FormattedString(subKey),
                optionSilent);
            bool result;
            uint exitCode;
            // Waits with no timeout; result is true only when CnwwapiCreateProcess returns 0, and
            // exitCode is not read.
            result = this.ExecuteCommandLine(
                cmdLine,
                out exitCode,
                CnwwapiDefine.ProcessTimeoutInfinite);

            // The stored success flag needs both the process call and the registry's own success
            // value, while the reboot flag comes from the registry alone; either reads false when
            // the handler query fails.
            IInstaller installerInfo = this.CreateInstallerInfo(installer);
            installerInfo.IsNeedReboot = this.IsNeedReboot(installerInfo.AppID);
            installerInfo.IsSuccess = (result == true) && this.IsSuccessInstaller(installerInfo.AppID);
            
            if (StorageFactory.GetSharedInstance<IInstaller>().Update(this.isESPAppID, installerInfo) == false)
            {
                StorageFactory.GetSharedInstance<IInstaller>().Add(installerInfo);
            }

            // Consent is saved even when result is false, and the return value reports only the
            // process call, not the stored success flag.
            this.SaveSendDataInfo(almAgree, gaAgreeForIntalledApps);

            return result;
        }

        public bool InstallEIR(IAppInstaller installer)
        {
            if (installer == null)
            {
                throw new ArgumentNullException("installer");
            }

            if (this.IsExistFile(installer.ExePath) == false)
            {
                return false;
            }

            string subKey;
            if (this.SetAppInstallRegSubkey(installer, out subKey) == false)
            {
                return false;
            }

            // EIRインストール時はWow6432Nodeを含めない
            string newSubKey = subKey.Replace(@"\Wow6432Node", string.Empty);

            // The command uses newSubKey, so an entry path such as SOFTWARE\Wow6432Node\X reaches
            // the program as SOFTWARE\X.
            string formatCmdLine
                = this.FormattedString(installer.ExePath).Replace("{", "{{").Replace("}", "}}") + this.cmdLineSpacer + "{0} {1}";
            // EIR always runs with this one option, takes no consent values and saves no send data
            // info.
            string optionSilent = "-SILENT_C";
            string cmdLine = string.Format(
                CultureInfo.InvariantCulture,
                formatCmdLine,
                this.FormattedString(newSubKey),
                optionSilent);
            bool result;
            uint exitCode;
            result = this.ExecuteCommandLine(
                cmdLine,
                out exitCode,
                CnwwapiDefine.ProcessTimeoutInfinite);

            IInstaller installerInfo = this.CreateInstallerInfo(installer);
            installerInfo.IsNeedReboot = this.IsNeedReboot(installerInfo.AppID);
            installerInfo.IsSuccess = (result == true) && this.IsSuccessInstaller(installerInfo.AppID);

            if (StorageFactory.GetSharedInstance<IInstaller>().Update(this.isEIRAppID, installerInfo) == false)
            {
                StorageFactory.GetSharedInstance<IInstaller>().Add(installerInfo);
            }

            return result;
        }

        public IAppInstaller CreateAppInstallerInfo()
        {
            return Factories.InstallerFactory.CreateAppInstallerInfo();
        }

        #endregion

        #region Method

        private IInstaller CreateInstallerInfo(IInstaller installer)
        {
            return Factories.InstallerFactory.CreateInstallerInfo(installer);
        }

        private bool ExecuteCommandLine(string cmdLine, out uint exitCode, uint timeout)
        {
            // Nonzero return from the wrapper means the process could not be run; only 0 counts as
            // success.
            var ret = this.cnwwapiWrapper.CnwwapiCreateProcess(
                cmdLine,
                null,
                out exitCode,
                timeout);

            if (ret != 0)
            {
                return false;
            }

            return true;
        }

        private bool IsNeedReboot(string appID)
        {
            IAppRegistryHandler handler = new AppRegistryHandler(this.cnwwapiWrapper);
            if (handler == null)
            {
                return false;
            }

            bool resultIsNeedReboot = false;
            bool isNeedReboot;
            // When the handler cannot read the value, the out flag is ignored and the method
            // returns false.
            if (handler.IsNeedReboot(appID, out isNeedReboot) == true)
            {
                resultIsNeedReboot = isNeedReboot;
            }

            return resultIsNeedReboot;
        }

        private bool IsSuccessInstaller(string appID)
        {
            IAppRegistryHandler handler = new AppRegistryHandler(this.cnwwapiWrapper);
            if (handler == null)
            {
                return false;
            }

            bool resultIsSuccess = false;
            bool isSuccess;
            if (handler.IsSuccessInstaller(appID, out isSuccess) == true)
            {
                resultIsSuccess = isSuccess;
            }

            return resultIsSuccess;
        }

        private bool SetAppInstallRegSubkey(IAppInstaller installer, out string subKey)
        {
            subKey = string.Empty;
            if (installer == null)
            {
                return false;
            }

            IAppRegistryHandler handler = new AppRegistryHandler(this.cnwwapiWrapper);
            if (handler == null)
            {
                return false;
            }

            // The handler writes the entry from the installer's data and returns its path through
            // subKey; subKey stays empty when installer is null.
            return handler.CreateAppInstallRegistry(installer, out subKey);
        }

        private void SaveSendDataInfo(bool almAgree, bool gaAgreeForIntalledApps)
        {
            IAppRegistryHandler handler = new AppRegistryHandler(this.cnwwapiWrapper);
            if (handler == null)
            {
                return;
            }

            string almLibPath;
            // Reads the LIBRARY value under the READREG_ESP subkey; if that fails the method
            // returns before touching storage, so any earlier SendDataInfo is kept.
            if (handler.GetOtherAppRegistryValue(
                Properties.ReadOnlyRegistrySubKey.READREG_ESP,
                "LIBRARY",
                out almLibPath) == false)
            {
                return;
            }
            CoreObjects.SendDataInfo sendDataInfo = new CoreObjects.SendDataInfo()
            {
                AlmLibPath = almLibPath,
                IsAgreeSendALM = almAgree,
                IsAgreeSendGAforInstalledApps = gaAgreeForIntalledApps
            };

            // The region comes from the current culture name: "en-US" gives "US" and sets
            // IsSupportAreaGA, while "fr-FR" gives "FR" and clears it.
            string twoLetterISORegionName = new RegionInfo(CultureInfo.CurrentCulture.Name).TwoLetterISORegionName;
            if (twoLetterISORegionName == "US" || twoLetterISORegionName == "JP")
            {
                sendDataInfo.IsSupportAreaGA = true;
            }
            else
            {
                sendDataInfo.IsSupportAreaGA = false;
            }

            // Removing all before adding keeps exactly one SendDataInfo in shared storage.
            StorageFactory.GetSharedInstance<ISendDataInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<ISendDataInfo>().Add(sendDataInfo);
        }

        private bool IsExistFile(string path)
        {
            if (File.Exists(path))
            {
                return true;
            }

            return false;
        }

        // 引数文字列の操作方法(ダブルコーテーションなどの付加)を修正する必要があれば、このメソッドを修正すればOK
        // "a\\b"だった場合、"a\""b"という謎の形式になってしまうので、
        // 引数の文字列に"\\"あったら、"\\"から"\"に変換する
        private string FormattedString(string str)
        {
            // Example: C:\\a\\b.exe becomes "C:\a\b.exe" after quoting; paths with single
            // separators only gain the quotes, and the leading pair of a network path is kept.
            string prefix = str.StartsWith(@"\\", StringComparison.Ordinal) ? @"\\" : string.Empty;
            string resultString = prefix + str.Substring(prefix.Length).Replace(@"\\", @"\");

            // [a\b]の場合は[”a\b"]とする
            return "\"" + resultString + "\"";
        }

        #endregion
    }
}
