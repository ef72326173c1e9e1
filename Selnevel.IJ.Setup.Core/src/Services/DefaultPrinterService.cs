/*
 * Reports and changes the system default printer by passing each call to the cnwwapi.dll wrapper
 * that the constructor picks from the shared wrapper list and wraps in an auto-logger. Every
 * method first checks that a wrapper was found. When none was, it returns a neutral result (false,
 * no action, or an empty string) instead of throwing.
 */
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Default printer setting class.
    /// </summary>
    public class DefaultPrinterService : ServiceBase, IServices.IDefaultPrinterService
    {
        /// <summary>
        /// cnwwapi.dll wrapper instance.
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultPrinterService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">
        /// DLL wrapper list.
        /// </param>
        public DefaultPrinterService(IEnumerable<object> dllWrapperList) : base(dllWrapperList) => cnwwapiWrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);

        #region IDefaultPrinterService members

        /// <summary>
        /// Get whether Selnevel IJ Printer setting mode is LegacyDefaultPrinter.
        /// </summary>
        /// <returns>
        ///   <c>true</c>, if LegacyDefaultPrinter; otherwise, <c>false</c>.
        /// </returns>
        public bool IsLegacyDefaultPrinterMode()
        {
            // Without a wrapper the mode cannot be queried, so non-legacy is reported.
            if (this.cnwwapiWrapper == null) {
                return false;
            }

            // Legacy mode is the inverse of this status: when the OS default printer function is
            // enabled, legacy mode is off.
            if (this.cnwwapiWrapper.CnwwapiIsEnableOSDefaultPrinterFuncStatus()) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Set target printer as Default Printer.
        /// </summary>
        /// <param name="printerName">Target printer name.</param>
        public void SetAsDefaultPrinter(string printerName)
        {
            // A null or empty name is ignored silently, the same as a missing wrapper.
            if (this.cnwwapiWrapper == null || string.IsNullOrEmpty(printerName)) {
                return;
            }

            this.cnwwapiWrapper.CnwwapiSetDefaultPrinter(printerName);
        }

        /// <summary>
        /// Get Current Default Printer.
        /// </summary>
        /// <returns>
        /// printer name
        /// </returns>
        public string GetDefaultPrinter()
        {
            if (this.cnwwapiWrapper == null) {
                return string.Empty;
            }

            string printerName;
            var ret = this.cnwwapiWrapper.CnwwapiGetDefaultPrinter(out printerName);
            // The call must succeed and the name must be non-empty; a successful call that yields
            // null or an empty name still returns string.Empty, so callers never receive null.
            if (ret && printerName?.Length > 0) {
                return printerName;
            }

            return string.Empty;
        }
        #endregion IDefaultPrinterService members
    }
}
