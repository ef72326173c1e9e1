/*
 * Registry operations for the setup application; each returns a bool and passes any result back
 * through an out parameter.
 */
namespace Selnevel.IJ.Setup.Core.ICoreHandlers.IAppHandlers
{
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// アプリケーションのレジストリ操作
    /// </summary>
    public interface IAppRegistryHandler
    {
        bool CreateInstalledDeviceRegSubKey(string printerCategory, string deviceID, out string subKey);

        bool CreateInstalledDeviceSerialRegSubKey(string printerCategory, string deviceID, string serialNumber, out string subKey);

        bool CreateLatestDeviceRegSubKey(out string subKey);

        bool CreateExecutionLogRegSubKey(out string subKey);

        bool SetRegistry(string subKey, string entry, RegistryEntryType regType, string value);

        /// <summary>
        /// The two overloads differ only in the out type, so the variable the caller passes picks
        /// string or uint reading of the entry.
        /// </summary>
        bool GetOtherAppRegistryValue(ReadOnlyRegistrySubKey readRegistrySubKey, string entry, out string value);

        bool GetOtherAppRegistryValue(ReadOnlyRegistrySubKey readRegistrySubKey, string entry, out uint value);

        /// <summary>インストーラに渡す情報をレジストリに書き、そのサブキーを返す</summary>
        bool CreateAppInstallRegistry(IAppInstaller installer, out string subKey);

        bool DeleteAppInstallRootRegistry();

        /// <summary>
        /// Both this and IsSuccessInstaller take an app ID and give their answer through the out
        /// flag, apart from the returned bool.
        /// </summary>
        bool IsNeedReboot(string appID, out bool isNeedReboot);

        bool IsSuccessInstaller(string appID, out bool isSuccess);
    }
}
