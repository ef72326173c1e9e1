/*
 * Sends a test page to a named printer through the cnwwapi wrapper's user-authority test print
 * call, reporting failure as false rather than throwing.
 */
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Common.Utility;

using static Selnevel.IJ.Common.Utility.LoggerFactory;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// TestPrintForUserAuthorityService class.
    /// </summary>
    public class TestPrintForUserAuthorityService : ServiceBase, ITestPrintService
    {
        /// <summary>
        /// The cnwwapi wrapper.
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="TestPrintForUserAuthorityService" /> class.
        /// </summary>
        /// <param name="dllWrapperList">The DLL wrapper list.</param>
        public TestPrintForUserAuthorityService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Uses the first ICnwwapiWrapper in the list, wrapped by CreateAutoLogger; a null
            // result makes SendTestPrintData always return false.
            this.cnwwapiWrapper = (dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper).CreateAutoLogger();
        }

        /// <summary>
        /// Sends the test print data.
        /// </summary>
        /// <param name="printerName">Name of the printer.</param>
        /// <returns>The bool.</returns>
        public bool SendTestPrintData(string printerName)
        {
            if (this.cnwwapiWrapper == null)
            {
                return false;
            }

            // A null or empty printer name is rejected before the native call.
            if (string.IsNullOrEmpty(printerName))
            {
                return false;
            }

            // Returns whatever the wrapper reports, with no retry or logging here.
            return this.cnwwapiWrapper.CnwwapiTestPrintForUserAuthority(printerName);
        }
    }
}
