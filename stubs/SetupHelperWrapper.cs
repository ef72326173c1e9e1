/*
 * Stand-in for the setup helper launcher (ISetupHelperWrapper), which starts the helper program
 * with administrator rights. Here RunAs starts the world's setupHelper program (as the current
 * user; there is no elevation) and reports false when there is none or it cannot start; Close
 * ends the helper it started.
 */
namespace Selnevel.IJ.Setup.Stubs
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// SetupHelper の代替
    /// </summary>
    public class SetupHelperWrapper : DllWrapperBase, ISetupHelperWrapper
    {
        private Process helper;

        /// <inheritdoc/>
        public bool RunAs()
        {
            var path = StubWorld.ResolvePath(StubWorld.Pc.Attr("setupHelper"));
            if (path == null || !File.Exists(path))
            {
                return false;
            }

            try
            {
                this.helper = Process.Start(new ProcessStartInfo(path) { UseShellExecute = false });
            }
            catch (Exception)
            {
                return false;
            }

            return this.helper != null;
        }

        /// <inheritdoc/>
        public void Close()
        {
            if (this.helper != null && !this.helper.HasExited)
            {
                this.helper.Kill();
            }

            this.helper?.Dispose();
            this.helper = null;
        }
    }
}
