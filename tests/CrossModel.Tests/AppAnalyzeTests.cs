/*
 * Checks the analytics handler's consent, mode and region rules by reading the JSON-lines files it
 * writes into a per-instance temp folder. Install sets GAAPI_REGION, builds a handler that knows
 * only the event cm_test, and registers it with CrossModelHandler. Send fires cm_test and waits
 * until nothing is left to send, so the files are complete before Read opens them. Read gives an
 * empty string for a missing file, so an empty concatenation means neither file was written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using EvleBex.WPF.CrossModel.AppAnalyze;
using Selnevel.IJ.Common.Utility;
using Xunit;

namespace CrossModel.Tests
{
    public class AppAnalyzeTests : IDisposable
    {
        /// <summary>
        /// A GUID in N format gives each test instance its own folder, and Dispose deletes it after
        /// the test.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        static readonly Dictionary<string, Func<Dictionary<string, object>>> Events = new Dictionary<string, Func<Dictionary<string, object>>>
        {
            ["cm_test"] = () => new Dictionary<string, object> { ["name"] = "cm_test", ["page_title"] = "Top", ["count"] = 5 },
        };

        // Builds a handler on the analytics stand-in (stubs/appanalyze4e.c), whose region is read from GAAPI_REGION.
        AppAnalyzeHandler Install(string mode, string region, List<string> prohibited)
        {
            // GetUserLocaleCountryCode later returns the region set here; DE in the
            // prohibited-region test.
            Environment.SetEnvironmentVariable("GAAPI_REGION", region);
            var handler = new AppAnalyzeHandler(mode, prohibited, Events, () => new Dictionary<string, string> { ["app_ver"] = "1.0" }, this.folder, "G-CMTEST", "cm-secret");
            CrossModelHandler.InitializeAppAnalyzeHandler(handler);
            return handler;
        }

        public void Dispose()
        {
            if (Directory.Exists(this.folder))
            {
                Directory.Delete(this.folder, true);
            }
        }

        static void Send(Dictionary<string, object> parameters = null)
        {
            CrossModelHandler.CollectAndSendGaEvent("cm_test", parameters);
            // Polls every 10 ms until the handler reports no pending send; there is no time limit.
            while (CrossModelHandler.IsAppAnalyzeSendRemains())
            {
                Thread.Sleep(10);
            }
        }

        string Read(string file)
        {
            string path = Path.Combine(this.folder, file);
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }

        [Fact]
        public void DefaultModeRecordsAndDispatchesOnlyAfterConsent()
        {
            Install("DEFAULT", "JP", new List<string> { "DE" });

            Send();
            Assert.Equal(string.Empty, Read("AppAnalyze4e-recorded.jsonl") + Read("AppAnalyze4e-dispatched.jsonl"));

            CrossModelHandler.SetAppAnalyzeAgreement(true);
            // The page_title passed here replaces the registered value Top, and the expected event
            // text holds only name and page_title, without count.
            Send(new Dictionary<string, object> { ["page_title"] = "Setup" });
            string dispatched = Read("AppAnalyze4e-dispatched.jsonl");
            Assert.Contains("\"event\":{\"name\":\"cm_test\",\"page_title\":\"Setup\"},\"user_properties\":{\"app_ver\":\"1.0\"}}", dispatched);
            // The secret given to the handler must not appear in the dispatched output.
            Assert.DoesNotContain("cm-secret", dispatched);
            // In DEFAULT mode a consented event is dispatched but not recorded.
            Assert.Equal(string.Empty, Read("AppAnalyze4e-recorded.jsonl"));
        }

        [Fact]
        public void FileModeRecordsWithoutDispatching()
        {
            Install("FILE", "JP", null);

            Send();

            Assert.Contains("\"name\":\"cm_test\"", Read("AppAnalyze4e-recorded.jsonl"));
            Assert.Equal(string.Empty, Read("AppAnalyze4e-dispatched.jsonl"));
        }

        [Fact]
        public void ProhibitedRegionHoldsEventsBackDespiteConsent()
        {
            // DE is both the region and an entry in the prohibited list, so events are held back
            // even after agreement.
            Install("DEFAULT", "DE", new List<string> { "DE" });
            CrossModelHandler.SetAppAnalyzeAgreement(true);

            Send();

            Assert.Equal("DE", CrossModelHandler.GetUserLocaleCountryCode());
            Assert.Equal(string.Empty, Read("AppAnalyze4e-recorded.jsonl") + Read("AppAnalyze4e-dispatched.jsonl"));
        }

        [Fact]
        public void UnregisteredEventIsRejected()
        {
            var handler = Install("SEND", "JP", null);

            // cm_unknown is not a key in Events, so CollectAndSendEvent throws ArgumentException.
            Assert.Throws<ArgumentException>(() => handler.CollectAndSendEvent("cm_unknown"));
        }
    }
}
