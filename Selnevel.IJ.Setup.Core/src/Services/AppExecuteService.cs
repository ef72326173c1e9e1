/*
 * Launches the companion programs through the Cnwwapi wrapper's process-creation call and reports
 * whether each launch succeeded. Each launch first checks that the executable exists, then builds
 * a command line with every path and value wrapped in double quotes. The silent EIR run and the
 * AWI run also write a result record into the shared IAppExecuteInfo store from StorageFactory.
 * They replace the record whose AppID is that program's fixed ID, or add one if none exists. The
 * service also reads registry values left by other programs and starts or closes the setup helper
 * through its own wrapper.
 */
namespace Selnevel.IJ.Setup.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Selnevel.IJ.Setup.Core.Factories;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
    using Selnevel.IJ.Setup.Core.CoreHandlers.AppHandlers;
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Common.Utility;

    /// <summary>
    /// 別アプリケーションの実行サービスクラス
    /// </summary>
    public class AppExecuteService : ServiceBase, IAppExecuteService
    {
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        private readonly ISetupHelperWrapper setupHelperWrapper;

        private readonly string cmdLineSpacer = " ";

        /// <summary>
        /// Predicates for the shared-store update: they match on the fixed AppID strings alone, not
        /// on the AppID of the info passed in.
        /// </summary>
        private readonly Func<IAppExecuteInfo, bool> isEIRAppID = (IAppExecuteInfo value) => value.AppID == "EIR_";
        
        private readonly Func<IAppExecuteInfo, bool> isAWIAppID = (IAppExecuteInfo value) => value.AppID == "AWI_";
        
        public AppExecuteService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            // Takes the first wrapper of each interface from the list and puts it behind a logging
            // proxy; the list must not be null, since FirstOrDefault is called on it.
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger<ICnwwapiWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
            this.setupHelperWrapper = LoggerFactory.CreateAutoLogger<ISetupHelperWrapper>(dllWrapperList.FirstOrDefault(d => d is ISetupHelperWrapper) as ISetupHelperWrapper);
        }

        /// <summary>
        /// EIRを実行する
        /// </summary>
        /// <returns>実行成功(true)/失敗(false)を返します。</returns>
        public bool ExecuteEIR_SilentMode(IEIRExecuteInfo appInfo)
        {
            if (appInfo == null)
            {
                throw new ArgumentNullException(nameof(appInfo));
            }

            // 実行ファイルの存在チェック
            if (!IsExistFile(appInfo.ExePath))
            {
                // A missing executable returns false without touching the shared store, so no
                // failure record is written.
                return false;
            }

            string cmdFormat = FormattedString(appInfo.ExePath).Replace("{", "{{").Replace("}", "}}") + cmdLineSpacer + "{0} {1} {2} {3} {4} {5}";
            // The result has the form "exe" <EisFirstExeParam> -REG2 "deviceID" "printerName"
            // "langID" "regKey", with the first two arguments unquoted; every field must be
            // non-null, since FormattedString calls Replace on it.
            string cmdLine = string.Format(CultureInfo.InvariantCulture, cmdFormat, CoreConstants.EisFirstExeParam, "-REG2", FormattedString(appInfo.DeviceID), FormattedString(appInfo.PrinterName), FormattedString(appInfo.LangID_ISO), FormattedString(appInfo.RegKeyName));

            bool blResult = ExecuteCommandLine(cmdLine, out uint exitCode, appInfo.ExecuteTimeout);

            IAppExecuteInfo result = this.CreateAppExecuteInfo(appInfo);
            result.IsSuccess = blResult;
            // Update replaces the record whose AppID is "EIR_"; if there is none yet it returns
            // false and the record is added instead, so repeated runs keep one such record when
            // appInfo.AppID is that value.
            if (!StorageFactory.GetSharedInstance<IAppExecuteInfo>().Update(this.isEIRAppID, result))
            {
                StorageFactory.GetSharedInstance<IAppExecuteInfo>().Add(result);
            }

            return blResult;
        }

        /// <summary>
        /// EIRを実行する
        /// </summary>
        /// <returns>実行成功(true)/失敗(false)を返します。</returns>
        public bool ExecuteEIR_OpenBrowser(IEIRExecuteInfo appInfo)
        {
            if (appInfo == null)
            {
                throw new ArgumentNullException(nameof(appInfo));
            }

            // 実行ファイルの存在チェック
            if (!IsExistFile(appInfo.ExePath))
            {
                return false;
            }

            string cmdFormat = FormattedString(appInfo.ExePath).Replace("{", "{{").Replace("}", "}}") + cmdLineSpacer + "{0} {1} {2} {3} {4} {5}";
            // Same layout as the silent run but with -OB; no timeout is passed and the outcome is
            // not recorded in the shared store.
            string cmdLine = string.Format(CultureInfo.InvariantCulture, cmdFormat, CoreConstants.EisFirstExeParam, "-OB", FormattedString(appInfo.DeviceID), FormattedString(appInfo.PrinterName), FormattedString(appInfo.LangID_ISO), FormattedString(appInfo.RegKeyName));

            bool blResult = ExecuteCommandLine(cmdLine, out uint exitCode);

            return blResult;
        }

        /// <summary>
        /// AWIを実行する
        /// </summary>
        /// <returns>実行成功(true)/失敗(false)を返します。</returns>
        public bool ExecuteAWI(IAppExecuteInfo appInfo)
        {
            if (appInfo == null)
            {
                throw new ArgumentNullException(nameof(appInfo));
            }
            
            // 実行ファイルの存在チェック
            if (!IsExistFile(appInfo.ExePath))
            {
                return false;
            }

            // AWI gets no arguments, only the quoted executable path.
            string cmdLine = FormattedString(appInfo.ExePath);

            bool success = ExecuteCommandLine(cmdLine, out uint exitCode);

            IAppExecuteInfo result = CreateAppExecuteInfo(appInfo);
            result.IsSuccess = success;
            // Same replace-or-add step as the EIR run, keyed on the fixed AWI ID.
            if (!StorageFactory.GetSharedInstance<IAppExecuteInfo>().Update(this.isAWIAppID, result))
            {
                StorageFactory.GetSharedInstance<IAppExecuteInfo>().Add(result);
            }

            return success;
        }

        /// <summary>
        /// 他アプリのレジストリ情報取得
        /// </summary>
        /// <param name="readRegistryEntry">サブキー</param>
        /// <param name="entry">キー名</param>
        /// <param name="value">値</param>
        public bool GetOtherAppRegistry(ReadOnlyRegistrySubKey readRegistryEntry, string entry, out string value)
        {
            value = string.Empty;

            // A new handler is built for each call; value starts empty and afterwards holds
            // whatever the handler returned, whether or not the read succeeded.
            var registryHandler = new AppRegistryHandler(this.cnwwapiWrapper);
            if (registryHandler == null)
            {
                return false;
            }

            bool result = registryHandler.GetOtherAppRegistryValue(readRegistryEntry, entry, out string tempValue);
            value = tempValue;

            return result;
        }

        /// <summary>
        /// 他アプリのレジストリ情報取得
        /// </summary>
        /// <param name="readRegistryEntry">サブキー</param>
        /// <param name="entry">キー名</param>
        /// <param name="value">値</param>
        public bool GetOtherAppRegistry(ReadOnlyRegistrySubKey readRegistryEntry, string entry, out uint value)
        {
            // Same flow as the string overload; value is 0 until the handler's output is copied
            // in.
            value = 0;
            var registryHandler = new AppRegistryHandler(this.cnwwapiWrapper);
            if (registryHandler == null)
            {
                return false;
            }

            bool result = registryHandler.GetOtherAppRegistryValue(readRegistryEntry, entry, out uint tempValue);
            value = tempValue;

            return result;
        }

        /// <summary>
        /// EIR実行情報を作成する
        /// </summary>
        public IEIRExecuteInfo CreateEIRAppExecuteInfo()
        {
            return AppExecuteInfoFactory.CreateEIRExecuteInfo();
        }

        /// <summary>
        /// アプリ実行情報を作成する
        /// </summary>
        public IAppExecuteInfo CreateAppExecuteInfo()
        {
            return AppExecuteInfoFactory.CreateAppExecuteInfo();
        }

        /// <summary>
        /// SetupHelperを起動する
        /// </summary>
        /// <returns>起動確認成功(true)/失敗(false)を返します。</returns>
        public bool LaunchSetupHelper()
        {
            // Returns the wrapper's RunAs result directly; CloseSetupHelper is the matching call
            // that ends the helper.
            return this.setupHelperWrapper.RunAs();
        }

        /// <summary>
        /// SetupHelperを終了する
        /// </summary>
        public void CloseSetupHelper()
        {
            this.setupHelperWrapper.Close();
        }

        private IAppExecuteInfo CreateAppExecuteInfo(IAppExecuteInfo appInfo)
        {
            // Only AppID and ExePath are copied into a fresh object, and callers set IsSuccess
            // afterwards, so no other field of the input reaches the store.
            IAppExecuteInfo info = AppExecuteInfoFactory.CreateAppExecuteInfo();
            info.AppID = appInfo.AppID;
            info.ExePath = appInfo.ExePath;
            return info;
        }

        private bool ExecuteCommandLine (string cmdLine, out uint exitCode, uint timeout)
        {
            // The wrapper's return value is cast to int and only zero counts as success; the exit
            // code is passed out unchanged.
            int result = (int)this.cnwwapiWrapper.CnwwapiCreateProcess(cmdLine, null, out exitCode, timeout);
            if (result != 0)
            {
                return false;
            }

            return true;
        }

        private bool ExecuteCommandLine(string cmdLine, out uint exitCode)
        {
            int result = (int)this.cnwwapiWrapper.CnwwapiCreateProcess(cmdLine, null, out exitCode, 0);
            if (result != 0)
            {
                return false;
            }

            return true;
        }

        private bool IsExistFile(string path)
        {
            // File.Exists returns false for null, empty or invalid paths and for files the process
            // lacks permission to see, so all of these count as missing.
            if (File.Exists(path))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private string FormattedString(string str)
        {
            // Collapses doubled backslashes, except a leading pair, before quoting: a value with two
            // backslashes in a row, as in C:\\Tools, becomes "C:\Tools" with the quotes; a null value
            // throws NullReferenceException.
            string prefix = str.StartsWith("\\\\", StringComparison.Ordinal) ? "\\\\" : string.Empty;
            string tempStr = prefix + str.Substring(prefix.Length).Replace("\\\\", "\\");
            return "\"" + tempStr + "\"";

        }
    }
}
