/*
 * Reads and writes the application's registry keys under HKEY_LOCAL_MACHINE through
 * Microsoft.Win32 (on Mono the registry is emulated in files). Keys live below
 * SOFTWARE\Selnevel\IJ\MasterSetup, under SOFTWARE\Wow6432Node on a 64-bit OS, and subkey strings
 * handed out are paths relative to HKEY_LOCAL_MACHINE:
 *   InstalledDevice\{category}\{deviceID}[\{serial}]  per-device values
 *   LatestDevice                                      the last device set up
 *   ExecutionLog                                      execution record (EULA version)
 *   AppInstall\{appID}                                values an installer reads, and its results
 *                                                     IsSuccess / IsNeedReboot (DWORD) written back
 * Keys of other applications are read from fixed paths (ReadOnlyRegistrySubKey).
 */
namespace Selnevel.IJ.Setup.Core.CoreHandlers.AppHandlers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Microsoft.Win32;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.ICoreHandlers.IAppHandlers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// アプリケーションのレジストリ操作
    /// </summary>
    public class AppRegistryHandler : IAppRegistryHandler
    {
        private const string CompanyKey = @"Selnevel\IJ";
        private const string AppKey = CompanyKey + @"\MasterSetup";

        /// <summary>
        /// 他アプリのサブキー (SOFTWARE 以下)
        /// </summary>
        private static readonly Dictionary<ReadOnlyRegistrySubKey, string> OtherAppSubKeys = new Dictionary<ReadOnlyRegistrySubKey, string>
        {
            { ReadOnlyRegistrySubKey.READREG_ESP, CompanyKey + @"\ESP" },
            { ReadOnlyRegistrySubKey.READREG_EIR, CompanyKey + @"\EIR" },
        };

        /// <summary>
        /// cnwwapi ラッパー (呼び出し元の共通の形に合わせて保持する)
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="AppRegistryHandler"/> class.
        /// </summary>
        public AppRegistryHandler(ICnwwapiWrapper cnwwapiWrapper)
        {
            this.cnwwapiWrapper = cnwwapiWrapper;
        }

        private static string SoftwareKey => Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node" : "SOFTWARE";

        private static string AppRoot => SoftwareKey + @"\" + AppKey;

        private static string AppInstallRoot => AppRoot + @"\AppInstall";

        /// <inheritdoc/>
        public bool CreateInstalledDeviceRegSubKey(string printerCategory, string deviceID, out string subKey)
        {
            subKey = string.Empty;
            if (string.IsNullOrEmpty(printerCategory) || string.IsNullOrEmpty(deviceID))
            {
                return false;
            }

            return CreateSubKey(AppRoot + @"\InstalledDevice\" + printerCategory + @"\" + deviceID, out subKey);
        }

        /// <inheritdoc/>
        public bool CreateInstalledDeviceSerialRegSubKey(string printerCategory, string deviceID, string serialNumber, out string subKey)
        {
            subKey = string.Empty;
            if (string.IsNullOrEmpty(printerCategory) || string.IsNullOrEmpty(deviceID) || string.IsNullOrEmpty(serialNumber))
            {
                return false;
            }

            return CreateSubKey(AppRoot + @"\InstalledDevice\" + printerCategory + @"\" + deviceID + @"\" + serialNumber, out subKey);
        }

        /// <inheritdoc/>
        public bool CreateLatestDeviceRegSubKey(out string subKey)
        {
            return CreateSubKey(AppRoot + @"\LatestDevice", out subKey);
        }

        /// <inheritdoc/>
        public bool CreateExecutionLogRegSubKey(out string subKey)
        {
            return CreateSubKey(AppRoot + @"\ExecutionLog", out subKey);
        }

        /// <inheritdoc/>
        public bool SetRegistry(string subKey, string entry, RegistryEntryType regType, string value)
        {
            if (string.IsNullOrEmpty(subKey) || entry == null)
            {
                return false;
            }

            try
            {
                using (var key = OpenBaseKey().CreateSubKey(subKey))
                {
                    if (key == null)
                    {
                        return false;
                    }

                    switch (regType)
                    {
                        case RegistryEntryType.REGENTRY_DWORD:
                            key.SetValue(entry, unchecked((int)uint.Parse(value, CultureInfo.InvariantCulture)), RegistryValueKind.DWord);
                            break;
                        case RegistryEntryType.REGENTRY_QWORD:
                            key.SetValue(entry, unchecked((long)ulong.Parse(value, CultureInfo.InvariantCulture)), RegistryValueKind.QWord);
                            break;
                        default:
                            key.SetValue(entry, value ?? string.Empty, RegistryValueKind.String);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog("SetRegistry " + subKey + "\\" + entry + " Failed: " + ex.Message);
                return false;
            }

            return true;
        }

        /// <inheritdoc/>
        public bool GetOtherAppRegistryValue(ReadOnlyRegistrySubKey readRegistrySubKey, string entry, out string value)
        {
            value = string.Empty;
            if (!ReadValue(OtherAppSubKey(readRegistrySubKey), entry, out var rawValue) || rawValue == null)
            {
                return false;
            }

            value = Convert.ToString(rawValue, CultureInfo.InvariantCulture);
            return true;
        }

        /// <inheritdoc/>
        public bool GetOtherAppRegistryValue(ReadOnlyRegistrySubKey readRegistrySubKey, string entry, out uint value)
        {
            value = 0;
            if (!ReadValue(OtherAppSubKey(readRegistrySubKey), entry, out var rawValue) || !(rawValue is int intValue))
            {
                return false;
            }

            value = unchecked((uint)intValue);
            return true;
        }

        /// <inheritdoc/>
        public bool CreateAppInstallRegistry(IAppInstaller installer, out string subKey)
        {
            subKey = string.Empty;
            if (installer == null || string.IsNullOrEmpty(installer.AppID))
            {
                return false;
            }

            // A previous run's results are removed so that only this run's installer writes them.
            var appSubKey = AppInstallRoot + @"\" + installer.AppID;
            try
            {
                OpenBaseKey().DeleteSubKeyTree(appSubKey, false);
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog("CreateAppInstallRegistry delete Failed: " + ex.Message);
                return false;
            }

            if (!CreateSubKey(appSubKey, out subKey))
            {
                return false;
            }

            return this.SetRegistry(subKey, "DeviceID", RegistryEntryType.REGENTRY_SZ, installer.DeviceID)
                && this.SetRegistry(subKey, "DeviceName", RegistryEntryType.REGENTRY_SZ, installer.DeviceName)
                && this.SetRegistry(subKey, "Region", RegistryEntryType.REGENTRY_SZ, installer.Region)
                && this.SetRegistry(subKey, "Residence", RegistryEntryType.REGENTRY_SZ, installer.Residence)
                && this.SetRegistry(subKey, "PrimaryLangID", RegistryEntryType.REGENTRY_DWORD, installer.PrimaryLangID.ToString(CultureInfo.InvariantCulture))
                && this.SetRegistry(subKey, "SubLangID", RegistryEntryType.REGENTRY_DWORD, installer.SubLangID.ToString(CultureInfo.InvariantCulture));
        }

        /// <inheritdoc/>
        public bool DeleteAppInstallRootRegistry()
        {
            try
            {
                OpenBaseKey().DeleteSubKeyTree(AppInstallRoot, false);
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog("DeleteAppInstallRootRegistry Failed: " + ex.Message);
                return false;
            }

            return true;
        }

        /// <inheritdoc/>
        public bool IsNeedReboot(string appID, out bool isNeedReboot)
        {
            return ReadAppInstallFlag(appID, "IsNeedReboot", out isNeedReboot);
        }

        /// <inheritdoc/>
        public bool IsSuccessInstaller(string appID, out bool isSuccess)
        {
            return ReadAppInstallFlag(appID, "IsSuccess", out isSuccess);
        }

        private static RegistryKey OpenBaseKey()
        {
            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
        }

        private static string OtherAppSubKey(ReadOnlyRegistrySubKey readRegistrySubKey)
        {
            return OtherAppSubKeys.TryGetValue(readRegistrySubKey, out var subKey) ? SoftwareKey + @"\" + subKey : null;
        }

        private static bool CreateSubKey(string path, out string subKey)
        {
            subKey = string.Empty;
            try
            {
                using (var key = OpenBaseKey().CreateSubKey(path))
                {
                    if (key == null)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog("CreateSubKey " + path + " Failed: " + ex.Message);
                return false;
            }

            subKey = path;
            return true;
        }

        private static bool ReadValue(string subKey, string entry, out object value)
        {
            value = null;
            if (string.IsNullOrEmpty(subKey))
            {
                return false;
            }

            try
            {
                using (var key = OpenBaseKey().OpenSubKey(subKey))
                {
                    value = key?.GetValue(entry);
                }
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog("ReadRegistry " + subKey + "\\" + entry + " Failed: " + ex.Message);
                return false;
            }

            return value != null;
        }

        private static bool ReadAppInstallFlag(string appID, string entry, out bool flag)
        {
            flag = false;
            if (string.IsNullOrEmpty(appID) || !ReadValue(AppInstallRoot + @"\" + appID, entry, out var value) || !(value is int intValue))
            {
                return false;
            }

            flag = intValue != 0;
            return true;
        }
    }
}
