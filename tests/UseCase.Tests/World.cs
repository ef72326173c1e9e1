/*
 * Base class for the use-case tests. Each instance creates its own temporary folder, copies
 * world.xml from the test output into it, and points two process-wide environment variables at
 * that copy and at a state subfolder. It then empties StorageFactory and installs a fixed
 * ICoreConstants implementation. Dispose empties storage again and deletes the folder with
 * everything in it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Selnevel.IJ.Setup.Core;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Net.Cnwidss;
using Selnevel.IJ.Setup.Stubs;

namespace UseCase.Tests
{
    /// <summary>
    /// Each test gets a copy of the stand-ins' world (stubs/world.xml), an empty state folder,
    /// an empty shared storage and the application's core constants.
    /// </summary>
    public abstract class World : IDisposable
    {
        protected World()
        {
            // The "N" format is 32 hex digits without hyphens, so each instance gets a folder of
            // its own.
            this.Folder = Path.Combine(Path.GetTempPath(), "usecase-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.Folder);
            // File.Copy throws if world.xml is not in the test output folder. The target cannot
            // exist yet, because the folder is brand new.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "world.xml"), Path.Combine(this.Folder, "world.xml"));
            Environment.SetEnvironmentVariable("SELNEVEL_STUB_WORLD", Path.Combine(this.Folder, "world.xml"));
            // Only the path is set here; the state folder itself is not created.
            Environment.SetEnvironmentVariable("SELNEVEL_STUB_STATE", Path.Combine(this.Folder, "state"));
            // Storage is emptied before the test body runs, so no records from an earlier test
            // remain.
            StorageFactory.Cleanup();
            // CoreConstants.Constants is static, so each test replaces the previous instance.
            CoreConstants.Constants = new AppConstants();
        }

        protected string Folder { get; }

        /// <summary>The stand-in wrappers, as the application's wrapper factory hands them to a service.</summary>
        protected static List<object> Wrappers() => new List<object>
        {
            new CnwwapiWrapper(), new CnwidifWrapper(), new CnwidssWrapper(), new CnwidsdWrapper(), new CnwiiusWrapper(),
            new Cnmpu2Wrapper(), new Cnmpu3Wrapper(), new CnclxmlWrapper(), new CnwhdlWrapper(), new CnwiimmWrapper(),
        };

        /// <summary>
        /// Virtual so that a derived class can release its own resources first, as
        /// OnlineProcessTests does with its listener.
        /// </summary>
        public virtual void Dispose()
        {
            StorageFactory.Cleanup();
            // The second argument deletes recursively, including downloaded and unpacked files.
            Directory.Delete(this.Folder, true);
        }

        /// <summary>The values the application supplies (AppModelConstants).</summary>
        private class AppConstants : ICoreConstants
        {
            /// <summary>
            /// Empty strings here and below supply no value for those settings.
            /// </summary>
            public string CommunityNameStoreLocationIndicateFilePath => string.Empty;

            public string EisFirstExeParam => "-EIS";

            public string PipeServerName => "EvleBexPipe";

            public string LogOutPath => string.Empty;

            /// <summary>
            /// TimeoutForQueryDeviceList is 3000.
            /// </summary>
            public int TimeoutForQueryDeviceList => 3000;

            public bool IsAdminAuth => true;

            /// <summary>
            /// These lists are get-only and created once per AppConstants instance.
            /// </summary>
            public List<string> ClsSsid { get; } = new List<string> { "Selnevel_ij_" };

            public List<string> CidEnd { get; } = new List<string> { "IJP" };

            public List<int> InfraDeviceType { get; } = new List<int> { 4 };

            public string EPMasterSetupAppIDForOtherLayer => string.Empty;

            public string EPMFirstExeParam => string.Empty;

            public string EPMUserNameParam => string.Empty;

            public string EPMIntegrationFolderParam => string.Empty;
        }
    }
}
