/*
 * Writes installer results to the system through two native wrappers. Firewall rules, shortcuts,
 * folders and registry values go through the Cnwwapi wrapper, and a printer's network connection
 * details go through the Cnwidss wrapper. Most registry methods follow one pattern: build an
 * AppRegistryHandler, have it create the subkey for the target (a device, a device plus serial
 * number, the latest device, or the execution log), and write the entry only if that subkey was
 * created. Most methods end silently on bad input or a failed step; only a few report success as a
 * bool. The EULA version is read from an XML file in a given folder.
 */
namespace Selnevel.IJ.Setup.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net.Sockets;
    using System.Xml.Linq;
    using Selnevel.IJ.Setup.Core.CoreHandlers.AppHandlers;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.IJ.Common.Utility;

    /// <summary>
    /// アプリケーション情報登録サービスクラス
    /// </summary>
    public class AppInfoRegisterService : ServiceBase, IAppInfoRegisterService
    {
        private readonly ICnwwapiWrapper cnwwapiWrapper;
        private readonly ICnwidssWrapper cnwidssWrapper;

        public AppInfoRegisterService(IEnumerable<object> dllWrapperList) : base (dllWrapperList)
        {
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger<ICnwwapiWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
            // Each wrapper is the first match of its interface in the list, placed behind a
            // logging proxy; CreateConnectInfo checks the Cnwidss wrapper for null, and the
            // firewall methods check the Cnwwapi one.
            this.cnwidssWrapper = LoggerFactory.CreateAutoLogger<ICnwidssWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwidssWrapper) as ICnwidssWrapper);
        }

        /// <summary>
        /// ファイアウォールの登録：ブロック解除
        /// </summary>
        /// <param name="appPath">exeの絶対パス</param>
        /// <param name="appName">アプリ名</param>
        public bool RegistFirewallUnblock(string appPath, string appName)
        {
            // Path and name are both required; false is returned before any system change when
            // either is missing or no wrapper was found.
            if (string.IsNullOrEmpty(appPath) ||
                string.IsNullOrEmpty(appName) ||
                cnwwapiWrapper == null)
            {
                return false;
            }

            // The rule is added for every firewall profile at once, with an empty string as the
            // last argument.
            return cnwwapiWrapper.CnwwapiAddFirewallSetting(appPath, appName, CnwwapiFirewallProfile.CNWWAPI_FW_PROFILE_FLAG_ALL, string.Empty);
        }

        /// <summary>
        /// ファイアウォールの登録解除
        /// </summary>
        /// <param name="appPath">exeの絶対パス</param>
        /// <param name="appName">アプリ名</param>
        public bool UnregistFirewallUnblock(string appPath, string appName)
        {
            if (string.IsNullOrEmpty(appPath) ||
                string.IsNullOrEmpty(appName) ||
                cnwwapiWrapper == null)
            {
                return false;
            }

            // Removal takes the same path and name pair as the add call.
            return cnwwapiWrapper.CnwwapiRemoveFirewallSetting(appPath, appName);
        }

        /// <summary>
        /// レジストリ情報格納_機種ごと（プリンタ名、デバイスID）
        /// </summary>
        /// <param name="printerCategory">プリンタカテゴリ</param>
        /// <param name="deviceID">デバイスID</param>
        /// <param name="entry">レジストリエントリ</param>
        /// <param name="regType">レジストリタイプ</param>
        /// <param name="value">値</param>
        public void SetRegistryInstalledDevice(string printerCategory, string deviceID, string entry, RegistryEntryType regType, string value)
        {
            var registryHandler = new AppRegistryHandler(this.cnwwapiWrapper);
            if (registryHandler == null)
            {
                return;
            }

            // If the handler cannot create the subkey for this category and device, nothing is
            // written and the caller is not told.
            if (!registryHandler.CreateInstalledDeviceRegSubKey(printerCategory, deviceID, out string subKey))
            {
                return;
            }

            registryHandler.SetRegistry(subKey, entry, regType, value);
        }

        /// <summary>
        /// レジストリ情報格納_機種ごと（プリンタ名、デバイスID、シリアルナンバー）
        /// </summary>
        /// <param name="printerCategory">プリンタカテゴリ</param>
        /// <param name="deviceID">デバイスID</param>
        /// <param name="serialNumber">シリアルナンバー</param>
        /// <param name="entry">レジストリエントリ</param>
        /// <param name="regType">レジストリタイプ</param>
        /// <param name="value">値</param>
        public void SetRegistryInstalledSerealDevice(string printerCategory, string deviceID, string serialNumber, string entry, RegistryEntryType regType, string value)
        {
            var registryHandler = new AppRegistryHandler(this.cnwwapiWrapper);
            if (registryHandler == null)
            {
                return;
            }

            string tmpSerialNumber = serialNumber;
            if (string.IsNullOrEmpty(serialNumber))
            {
                // Devices with a null or empty serial are all passed to subkey creation with this
                // same placeholder in place of a serial, for a given category and device.
                tmpSerialNumber = "UNKNOWN_SERIALNUMBER";
            }

            if (!registryHandler.CreateInstalledDeviceSerialRegSubKey(printerCategory, deviceID, tmpSerialNumber, out string subKey))
            {
                return;
            }

            registryHandler.SetRegistry(subKey, entry, regType, value);
        }

        /// <summary>
        /// レジストリ情報格納_最新の接続機種用
        /// </summary>
        /// <param name="entry">レジストリエントリ</param>
        /// <param name="regType">レジストリタイプ</param>
        /// <param name="value">値</param>
        public void SetRegistryLatestDevice(string entry, RegistryEntryType regType, string value)
        {
            var registryHandler = new AppRegistryHandler(this.cnwwapiWrapper);
            if (registryHandler == null)
            {
                return;
            }

            // Unlike the per-device methods, no category or device ID is given to select the
            // subkey here.
            if (!registryHandler.CreateLatestDeviceRegSubKey(out string subKey))
            {
                return;
            }

            registryHandler.SetRegistry(subKey, entry, regType, value);
        }

        /// <summary>
        /// レジストリの情報を格納する
        /// </summary>
        /// <param name="subKey">サブキー</param>
        /// <param name="entry">レジストリエントリ</param>
        /// <param name="regType">レジストリタイプ</param>
        /// <param name="value">値</param>
        /// <returns>成功(true)/失敗(false)</returns>
        public bool SaveRegistryEntry(string subKey, string entry, RegistryEntryType regType, string value)
        {
            var registryHandler = new AppRegistryHandler(this.cnwwapiWrapper);
            if (registryHandler == null)
            {
                return false;
            }

            // The only registry writer here that returns the handler's result; the caller supplies
            // the full subkey, and no Create step runs first.
            return registryHandler.SetRegistry(subKey, entry, regType, value);
        }

        /// <summary>
        /// レジストリのEULAのバージョン情報を格納する
        /// </summary>
        public void SetRegistryEULAVersion(string eulaPath)
        {
            var registryHandler = new AppRegistryHandler(this.cnwwapiWrapper);
            if (registryHandler == null)
            {
                return;
            }

            // Zero means no usable version (no path, no file, unreadable XML or no VER element),
            // and then nothing is written.
            int version = this.GetEULAVersion(eulaPath);
            if (version == 0)
            {
                return;
            }

            if (!registryHandler.CreateExecutionLogRegSubKey(out string subKey))
            {
                return;
            }

            // The number is written as a DWORD named EULA_AgreeVer, passed as invariant-culture
            // text; for example, a VER of 3 is sent as "3".
            registryHandler.SetRegistry(subKey, "EULA_AgreeVer", RegistryEntryType.REGENTRY_DWORD, version.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// AWIの他アプリ連携用現在時間の取得
        /// </summary>
        /// <param name="timeStr">AWIの他アプリ連携用現在時間</param>
        /// <returns>成功(true)/失敗(false)</returns>
        public bool GetSetupStartTimeForApps(out string timeStr)
        {
            timeStr = string.Empty;
            // On failure timeStr stays empty; on success it holds the wrapper's text unchanged.
            if (!this.cnwwapiWrapper.CnwwapiGetSystemTimeAsFileTime(out string tempStr))
            {
                return false;
            }

            timeStr = tempStr;
            return true;
        }

        /// <summary>
        /// 接続情報作成(インフラストラクチャー接続用のみ)
        /// </summary>
        /// <param name="printerInfo">プリンタ情報</param>
        public void CreateConnectInfo(IPrinter printerInfo)
        {
            if (printerInfo == null ||
                this.cnwidssWrapper == null)
            {
                return;
            }

            // Only infrastructure printers are handled; any other IPrinter returns without saving
            // anything.
            var infraPrinterInfo = printerInfo as IInfraPrinter;
            if (infraPrinterInfo == null)
            {
                return;
            }

            if (!System.Net.IPAddress.TryParse(infraPrinterInfo.IPAddressStr, out System.Net.IPAddress ipAddress))
            {
                return;
            }

            ICnwidssSetupProtocol2Info rtnInfo;
            if (ipAddress.AddressFamily == AddressFamily.InterNetwork)
            {
                // GetInfo runs before SaveConnectInfo in both branches, with the same address and
                // MAC; the serial number and device ID go only to the save call.
                this.cnwidssWrapper.GetInfo(infraPrinterInfo.IPAddressStr, infraPrinterInfo.MacAddress, out rtnInfo);
                this.cnwidssWrapper.SaveConnectInfo(infraPrinterInfo.IPAddressStr, infraPrinterInfo.MacAddress, infraPrinterInfo.SerialNumber, infraPrinterInfo.DeviceID);
            }
            else if(ipAddress.AddressFamily == AddressFamily.InterNetworkV6)
            {
                this.cnwidssWrapper.GetInfoByIpv6(infraPrinterInfo.IPAddressStr, infraPrinterInfo.MacAddress, out rtnInfo);
                this.cnwidssWrapper.SaveConnectInfoByIpv6(infraPrinterInfo.IPAddressStr, infraPrinterInfo.MacAddress, infraPrinterInfo.SerialNumber, infraPrinterInfo.DeviceID);
            }
        }

        /// <summary>
        /// ショートカットの作成（デスクトップ、スタートメニュー）
        /// </summary>
        /// <param name="fullpath">保存パス</param>
        /// <param name="targetPath">実行ファイルの絶対パス</param>
        /// <param name="isDesktop">デスクトップの場合(true)／スタートメニューの場合(false)</param>
        public void CreateShortcut(string fullpath, string targetPath, bool isDesktop)
        {
            // The two boolean arguments are the only difference between the cases, and no result
            // from the wrapper is returned to the caller.
            if (isDesktop)
            {
                this.cnwwapiWrapper.CnwwapiCreateLink(fullpath, targetPath, false, true);
            }
            else
            {
                this.cnwwapiWrapper.CnwwapiCreateLink(fullpath, targetPath, true, false);
            }
        }

        /// <summary>
        /// Webショートカットの作成
        /// </summary>
        /// <param name="fullpath">保存パス</param>
        /// <param name="targetPath">リンク先</param>
        public void CreateInternetShortcut(string fullpath, string targetPath)
        {
            this.cnwwapiWrapper.CreateInternetShortcut(fullpath, targetPath);
        }

        /// <summary>
        /// ディレクトリの作成
        /// </summary>
        /// <param name="folderPath">作成するフォルダのパス</param>
        public void CreateDirectory(string folderPath)
        {
            // The path goes straight to the wrapper, and no result comes back to the caller.
            this.cnwwapiWrapper.CreateDirectory(folderPath);
        }

        private int GetEULAVersion(string eulaPath)
        {
            // Each early return of 0 is the value SetRegistryEULAVersion treats as a signal to
            // skip the write.
            if (string.IsNullOrEmpty(eulaPath))
            {
                return 0;
            }

            // The file name is fixed, and eulaPath is the folder that holds it.
            string eulaInfoXml = Path.Combine(eulaPath, "EULAInfo.xml");
            if (!File.Exists(eulaInfoXml))
            {
                return 0;
            }

            XElement xmlroot;
            try
            {
                xmlroot = XElement.Load(eulaInfoXml);
            }
            catch (Exception ex)
            {
                // Load failures such as malformed XML are logged and reported as 0, not thrown.
                CrossModelHandler.TraceLog("EULAInfo XML Load Failed Exception：" + ex.Message.ToString(CultureInfo.InvariantCulture));
                return 0;
            }

            var entreis = from item in xmlroot.Elements() select item;
            var version = string.Empty;
            // Only direct children of the root are scanned, and the last VER wins: for
            // <R><VER>2</VER><VER>5</VER></R> the result is 5. An element in a namespace prints
            // its name as {namespace}VER and so does not match.
            foreach (var item in entreis)
            {
                if (item.Name.ToString() == "VER")
                {
                    version = item.Value;
                }
            }

            int eulaVersion = 0;
            if (!string.IsNullOrEmpty(version))
            {
                // Convert runs outside the try, so VER text that is not an integer, such as "1.2",
                // throws FormatException to the caller; an empty VER leaves the version at 0.
                eulaVersion = Convert.ToInt32(version, CultureInfo.InvariantCulture);
            }

            return eulaVersion;
        }
    }
}
