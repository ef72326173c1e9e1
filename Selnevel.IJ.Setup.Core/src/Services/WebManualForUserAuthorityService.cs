/*
 * Opens a URL in the default browser by asking the cnwwapi wrapper for the browser's path and
 * starting it with the URL as a quoted argument; every failure is logged and swallowed, so callers
 * get no result.
 */
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Common.Utility;
using System.Globalization;
using static Selnevel.IJ.Common.Utility.LoggerFactory;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// WebManualForUserAuthorityService class.
    /// </summary>
    public class WebManualForUserAuthorityService : ServiceBase, IWebManualService
    {
        /// <summary>
        /// The cnwwapi wrapper.
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebManualForUserAuthorityService" /> class.
        /// </summary>
        /// <param name="dllWrapperList">The DLL wrapper list.</param>
        public WebManualForUserAuthorityService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            this.cnwwapiWrapper = (dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper).CreateAutoLogger();
        }

        /// <summary>
        /// Opens the web manual via browser.
        /// </summary>
        /// <param name="url">The target url.</param>
        public void OpenWebManualViaBrowser(string url)
        {
            if (this.cnwwapiWrapper == null)
            {
                CrossModelHandler.TraceLog("OpenWebManualViaBrowser cnwwapiWrapper is null.");
                return;
            }

            // If the wrapper cannot report a default browser path, nothing is started.
            if (!this.cnwwapiWrapper.CnwwapiGetDefaultBrowserPath(out string strBrowserPath))
            {
                CrossModelHandler.TraceLog("OpenWebManualViaBrowser BrowserPath is not found.");
                return;
            }

            string safeUrl = url?.Replace("\"", "%22");
            string cmdLine = string.Format(CultureInfo.InvariantCulture, "\"{0}\" \"{1}\"", strBrowserPath, safeUrl);
            CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "OpenWebManualViaBrowser CreateProcess cmdLine: {0}.", cmdLine));
            // The return code output is not used; only a nonzero creation status is logged.
            var createError = this.cnwwapiWrapper.CnwwapiCreateProcess(cmdLine, null, out uint dwReturnCode, 0);
            if ((int)createError != 0)
            {
                CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "OpenWebManualViaBrowser CreateProcessError: {0}.", createError));
            }
        }
    }
}
