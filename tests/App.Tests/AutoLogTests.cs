/*
 * Checks that the proxy built for an interface forwards each call to the wrapped object, passing
 * its return and out values back and rethrowing its exceptions, while writing every call to a log
 * file.
 */
using System;
using System.IO;
using Selnevel.IJ.Common.App.AutoLog;
using Selnevel.IJ.Common.Logger;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// The logging proxy the start hands to LoggerFactory.
    /// </summary>
    public class AutoLogTests
    {
        public interface ICounter
        {
            int Add(int value, out string text);
        }

        private class Counter : ICounter
        {
            /// <summary>
            /// Adding 2 returns 3 with text "added 2"; a negative value throws, so the proxy's
            /// error path is exercised.
            /// </summary>
            public int Add(int value, out string text)
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), "negative");
                }

                text = "added " + value;
                return value + 1;
            }
        }

        [Fact]
        public void ProxyLogsEachCallAndPassesResultsAndErrorsThrough()
        {
            string path = Path.GetTempFileName();
            var counter = new AutoLogProxyFactory().CreateAutoLogProxy<ICounter>(new Counter(), new LogHandler(path));

            Assert.Equal(3, counter.Add(2, out var text));
            Assert.Equal("added 2", text);
            Assert.Throws<ArgumentOutOfRangeException>(() => counter.Add(-1, out _));

            string log = File.ReadAllText(path, System.Text.Encoding.GetEncoding("shift_jis"));
            // The log shows the call with its arguments, then the out value "(added 2)" beside the
            // return value "3", then the exception message.
            Assert.Contains("Add,\"(2)\"", log);
            Assert.Contains("\"(added 2)\",\"3\"", log);
            Assert.Contains("negative", log);
        }
    }
}
