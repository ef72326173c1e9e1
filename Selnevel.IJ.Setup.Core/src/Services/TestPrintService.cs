/*
 * Sends a test page to a named printer through the cnwwapi wrapper's standard test print call; it
 * differs from the user-authority service only in the wrapper method it calls.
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
    /// TestPrintService class.
    /// </summary>
    public class TestPrintService : ServiceBase, ITestPrintService
    {
        /// <summary>
        /// The cnwwapi wrapper.
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="TestPrintService" /> class.
        /// </summary>
        /// <param name="dllWrapperList">The DLL wrapper list.</param>
        public TestPrintService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Picks the first ICnwwapiWrapper from the list and wraps it with CreateAutoLogger; if
            // that yields null, every send returns false.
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

            // Null or empty names return false without calling the wrapper.
            if (string.IsNullOrEmpty(printerName))
            {
                return false;
            }

            // The wrapper's own success flag is returned unchanged.
            return this.cnwwapiWrapper.CnwwapiTestPrint(printerName);
        }
    }
}
