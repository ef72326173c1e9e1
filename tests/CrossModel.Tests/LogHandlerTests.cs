/*
 * Routes CrossModelHandler.TraceLog through a LogHandler on a temp file and finds the message in
 * that file read back as Shift_JIS.
 */
using System.IO;
using Selnevel.IJ.Common.Logger;
using Selnevel.IJ.Common.Utility;
using Xunit;

namespace CrossModel.Tests
{
    public class LogHandlerTests
    {
        [Fact]
        public void TraceLogWritesALineToTheLogFile()
        {
            string path = Path.GetTempFileName();
            LoggerFactory.Initialize(new LogHandler(path), null);
            CrossModelHandler.TraceLog("hello log");
            Assert.Contains("hello log", File.ReadAllText(path, System.Text.Encoding.GetEncoding("shift_jis")));
        }
    }
}
