/*
 * Opens a URL in the default browser through the native wrapper taken from the list passed to the
 * constructor. It looks up the browser path, builds a quoted command line and asks the wrapper to
 * start that process. Every failure is written to the trace log and the method returns without
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Common.Utility;


namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Service of Web Manual.
    /// </summary>
    public class WebManualService : ServiceBase, IWebManualService
    {
        #region Fields

        /// <summary>
        /// Stays null when no wrapper of this interface was found, which turns every call into a
        /// logged no-op.
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        #endregion Fields

        #region Constructors



        /// <summary>
        /// Initializes a new instance of the WebManualService class.
        /// </summary>
        /// <param name="dllWrapperList">The instances of dllWrappers, which are required by the service.</param>
        public WebManualService(IEnumerable<Object> dllWrapperList)
            : base(dllWrapperList)
        {
            cnwwapiWrapper = LoggerFactory.CreateAutoLogger<ICnwwapiWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }


        #endregion Constructors

        #region Methods

        /// <summary>
        /// Open Web Manual(URL) via browser.
        /// </summary>
        public void OpenWebManualViaBrowser(string url)
        {
            // Checked on every call because the constructor accepts a list without the wrapper.
            if (cnwwapiWrapper == null)
            {
                CrossModelHandler.TraceLog("OpenWebManualViaBrowser cnwwapiWrapper is null.");
                return;
            }
            string defaultBrowserPath;
            if (!cnwwapiWrapper.CnwwapiGetDefaultBrowserPath(out defaultBrowserPath))
            {
                CrossModelHandler.TraceLog("OpenWebManualViaBrowser BrowserPath is not found.");
                return;
            }

            // Quotes become %22 so the URL cannot end its quoted argument early, e.g. a"b becomes
            // a%22b; a null URL stays null and is formatted as an empty quoted argument.
            var safeUrl = url?.Replace("\"", "%22");
            var cmdLine = string.Format(System.Globalization.CultureInfo.InvariantCulture, "\"{0}\" \"{1}\"", defaultBrowserPath, safeUrl);

            CrossModelHandler.TraceLog(string.Format(System.Globalization.CultureInfo.InvariantCulture, "OpenWebManualViaBrowser CreateProcess cmdLine: {0}.", cmdLine));
            uint pid;
            var cnwwapiError = cnwwapiWrapper.CnwwapiCreateProcessUserAuthority(cmdLine, null, out pid, 0);
            // Failure is only logged, so the caller gets no signal that the browser did not open.
            if (cnwwapiError != CnwwapiError.Success)
            {
                CrossModelHandler.TraceLog(string.Format(System.Globalization.CultureInfo.InvariantCulture, "OpenWebManualViaBrowser CreateProcessError: {0}.", cnwwapiError));
                return;
            }
        }

        #endregion Methods
    }
}
