/*
 * Checks that ALM records are spooled only after consent through CrossModelHandler's static calls,
 * and that DebugAlmHandler in ALMMODE_FILE_FORCE mode writes them without consent. Both tests load
 * the library at AlmLib and build their handler from Tags. The consent test's spool lives in the
 * common application data folder and is named after the handler's AlmFileName, so it is deleted
 * before and after the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EvleBex.WPF.CrossModel.Alm;
using EvleBex.WPF.CrossModel.Alm.Properties;
using Selnevel.IJ.Common.Utility;
using Xunit;

namespace CrossModel.Tests
{
    public class AlmTests
    {
        // The ALM library stand-in (stubs/ijplm_alm.c), which the ALM part copies next to the test assembly.
        static readonly string AlmLib = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libijplm.so");

        /// <summary>
        /// NullTag returns null, and the expected record shows it written as an empty element,
        /// NullTag with no content.
        /// </summary>
        static Dictionary<string, Func<string>> Tags() =>
            new Dictionary<string, Func<string>> { ["Version"] = () => "1.2.3", ["NullTag"] = () => null };

        [Fact]
        public void CollectAndSendAlmSpoolsTheRecordOnlyAfterConsent()
        {
            var handler = new AlmHandler("CmTestAlm", Tags());
            string spool = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelnevelIJPLM", handler.AlmFileName + ".ALM");
            // Deleting any leftover spool first makes the no-consent check meaningful: a file
            // present afterwards could only come from this run.
            File.Delete(spool);
            // The handler and library path are set once, so the two CollectAndSendAlm calls below
            // differ only in consent.
            CrossModelHandler.InitializeAlm(handler, null);
            CrossModelHandler.SetAlmLibPath(AlmLib);

            CrossModelHandler.SetIsAgreeSendALM(false);
            CrossModelHandler.CollectAndSendAlm();
            Assert.False(File.Exists(spool));

            CrossModelHandler.SetIsAgreeSendALM(true);
            CrossModelHandler.CollectAndSendAlm();
            Assert.Equal("<Application Name=\"CmTestAlm\"><Version>1.2.3</Version><NullTag /></Application>", File.ReadAllText(spool));
            File.Delete(spool);
        }

        [Fact]
        public void DebugAlmFileForceSendsWithoutConsentAndMovesTheSpoolToTheLogFolder()
        {
            // A GUID-named folder under the temp path keeps runs apart, and it is deleted at the
            // end.
            string logDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            var handler = new DebugAlmHandler("CmTestDebugAlm", Tags(), logDir, AlmConstants.ALMMODE_FILE_FORCE);
            handler.SetDllPath(AlmLib);

            handler.CollectAndSendAlm();

            // Both the .ALM spool and an .xml file end up in an ALM subfolder of logDir.
            Assert.True(File.Exists(Path.Combine(logDir, "ALM", handler.AlmFileName + ".ALM")));
            Assert.True(File.Exists(Path.Combine(logDir, "ALM", handler.AlmFileName + ".xml")));
            Directory.Delete(logDir, true);
        }
    }
}
