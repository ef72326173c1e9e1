/*
 * Stand-in for the cnwwapi helper library (ICnwwapiWrapper). Processes really run (the command
 * line's first, possibly quoted, word is the program, the rest its arguments). INI files are
 * read as GetPrivateProfileString does. Everything else works on the simulated world
 * (StubWorld): spooler ports are the world's ports and USB printers' ports; the default printer,
 * created queues, test pages (a text job in the spool folder of the queue), firewall rules and
 * proxy credentials are state files; shortcuts are files written where asked, or in the world's
 * shortcuts folder for a bare name; the proxy dialog answers with what the world's user types.
 */
namespace Selnevel.IJ.Setup.Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// cnwwapi の代替
    /// </summary>
    public class CnwwapiWrapper : DllWrapperBase, ICnwwapiWrapper
    {
        /// <inheritdoc/>
        public CnwwapiError CnwwapiCreateProcess(string cmdLine, string currentDirectory, out uint exitCode, uint timeout)
        {
            exitCode = 0;
            var process = Start(cmdLine, currentDirectory);
            if (process == null)
            {
                return CnwwapiError.Failure;
            }

            using (process)
            {
                if (timeout == 0)
                {
                    return CnwwapiError.Success;
                }

                if (timeout == CnwwapiDefine.ProcessTimeoutInfinite)
                {
                    process.WaitForExit();
                }
                else if (!process.WaitForExit((int)Math.Min(timeout, int.MaxValue)))
                {
                    return CnwwapiError.Timeout;
                }

                exitCode = unchecked((uint)process.ExitCode);
                return CnwwapiError.Success;
            }
        }

        /// <inheritdoc/>
        public CnwwapiError CnwwapiCreateProcessUserAuthority(string cmdLine, string currentDirectory, out uint processId, int timeout)
        {
            processId = 0;
            var process = Start(cmdLine, currentDirectory);
            if (process == null)
            {
                return CnwwapiError.Failure;
            }

            using (process)
            {
                processId = (uint)process.Id;
                return timeout > 0 && !process.WaitForExit(timeout) ? CnwwapiError.Timeout : CnwwapiError.Success;
            }
        }

        /// <inheritdoc/>
        public bool CnwwapiAddFirewallSetting(string appPath, string appName, CnwwapiFirewallProfile profile, string description)
        {
            var rules = StubWorld.ReadStateLines("firewall.txt").Where(r => !IsRule(r, appPath, appName)).ToList();
            rules.Add(new[] { appName, appPath, ((int)profile).ToString(CultureInfo.InvariantCulture), description ?? string.Empty });
            StubWorld.WriteStateLines("firewall.txt", rules);
            return true;
        }

        /// <inheritdoc/>
        public bool CnwwapiRemoveFirewallSetting(string appPath, string appName)
        {
            var rules = StubWorld.ReadStateLines("firewall.txt");
            var kept = rules.Where(r => !IsRule(r, appPath, appName)).ToList();
            StubWorld.WriteStateLines("firewall.txt", kept);
            return kept.Count < rules.Count;
        }

        /// <inheritdoc/>
        public bool CnwwapiCreateLink(string linkPath, string targetPath, bool isStartMenu, bool isDesktop)
        {
            // A .lnk is Windows' own format; the link is written as a desktop entry naming the target.
            return WriteShortcut(linkPath, "[Desktop Entry]\nType=Application\nExec=\"" + targetPath + "\"\n");
        }

        /// <inheritdoc/>
        public bool CreateInternetShortcut(string shortcutPath, string url)
        {
            return WriteShortcut(shortcutPath, "[InternetShortcut]\r\nURL=" + url + "\r\n");
        }

        /// <inheritdoc/>
        public bool CreateDirectory(string folderPath)
        {
            var path = ShortcutPath(folderPath);
            if (path == null)
            {
                return false;
            }

            Directory.CreateDirectory(path);
            return true;
        }

        /// <inheritdoc/>
        public bool CnwwapiGetSystemTimeAsFileTime(out string fileTime)
        {
            fileTime = DateTime.UtcNow.ToFileTimeUtc().ToString(CultureInfo.InvariantCulture);
            return true;
        }

        /// <inheritdoc/>
        public bool CnwwapiGetStringFromINI(string iniPath, string section, string key, out string value)
        {
            value = null;
            var path = StubWorld.LocalPath(iniPath);
            if (!File.Exists(path))
            {
                return false;
            }

            var inSection = false;
            foreach (var rawLine in File.ReadAllLines(path))
            {
                var line = rawLine.Trim();
                if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }

                var separator = line.IndexOf('=');
                if (inSection && separator > 0 && string.Equals(line.Substring(0, separator).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    // GetPrivateProfileString also discards enclosing single quotation marks, but
                    // this stub strips only double quotes, and it strips every one at either end,
                    // including quotes that have no partner.
                    value = line.Substring(separator + 1).Trim().Trim('"');
                    return true;
                }
            }

            return false;
        }

        /// <inheritdoc/>
        public bool CnwwapiEnumPorts(out List<string> ports)
        {
            ports = StubWorld.Root.Elements("port").Select(p => p.Attr("name"))
                .Concat(StubWorld.Printers.Where(p => p.Attr("link") == "usb").Select(p => p.Attr("port")))
                .Concat(StubWorld.Queues().Select(q => q.ElementAtOrDefault(1)))
                .Where(p => !string.IsNullOrEmpty(p)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            return true;
        }

        /// <inheritdoc/>
        public bool CnwwapiGetAdaptersInfo(out List<ICnwwapiNicInfo> adapters)
        {
            adapters = StubWorld.Root.Elements("nic").Where(n => n.Flag("enabled", true))
                .Select(n => (ICnwwapiNicInfo)new NicInfo
                {
                    NicIndex = (uint)n.Number("index"),
                    IsConnect = n.Attr("type") == "wifi" ? StubWorld.CurrentSsid(n) != null : n.Flag("connected"),
                }).ToList();
            return true;
        }

        /// <inheritdoc/>
        public bool CnwwapiGetDefaultBrowserPath(out string browserPath)
        {
            browserPath = StubWorld.ResolvePath(StubWorld.Pc.Attr("browser"));
            return browserPath != null && File.Exists(browserPath);
        }

        /// <inheritdoc/>
        public bool CnwwapiGetDefaultPrinter(out string printerName)
        {
            printerName = StubWorld.ReadState("defaultprinter.txt") ?? StubWorld.Pc.Attr("defaultPrinter");
            return !string.IsNullOrEmpty(printerName) && FindQueue(printerName) != null;
        }

        /// <inheritdoc/>
        public bool CnwwapiSetDefaultPrinter(string printerName)
        {
            if (FindQueue(printerName) == null)
            {
                return false;
            }

            StubWorld.WriteState("defaultprinter.txt", printerName);
            return true;
        }

        /// <inheritdoc/>
        public bool CnwwapiIsEnableOSDefaultPrinterFuncStatus()
        {
            return StubWorld.Pc.Flag("osManagesDefaultPrinter");
        }

        /// <inheritdoc/>
        public bool CnwwapiTestPrint(string printerName)
        {
            var queue = FindQueue(printerName);
            if (queue == null)
            {
                return false;
            }

            var spool = Directory.CreateDirectory(Path.Combine(StubWorld.StateDir, "spool", printerName)).FullName;
            var job = Path.Combine(spool, "job" + (Directory.GetFiles(spool).Length + 1).ToString(CultureInfo.InvariantCulture) + ".txt");
            File.WriteAllText(job, "Test page\nPrinter: " + printerName + "\nPort: " + queue.ElementAtOrDefault(1) + "\n");
            return true;
        }

        /// <inheritdoc/>
        public bool CnwwapiTestPrintForUserAuthority(string printerName)
        {
            return this.CnwwapiTestPrint(printerName);
        }

        /// <inheritdoc/>
        public bool CnwwapiReadProxy(string applicationName, out string identification, out string password)
        {
            var stored = StubWorld.ReadStateLines(ProxyFile(applicationName)).FirstOrDefault();
            identification = stored?.ElementAtOrDefault(0);
            password = stored == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(stored.ElementAtOrDefault(1) ?? string.Empty));
            return stored != null;
        }

        /// <inheritdoc/>
        public bool CnwwapiWriteProxy(string applicationName, string identification, string password)
        {
            StubWorld.WriteStateLines(ProxyFile(applicationName), new[] { new[] { identification ?? string.Empty, Convert.ToBase64String(Encoding.UTF8.GetBytes(password ?? string.Empty)) } });
            return true;
        }

        /// <inheritdoc/>
        public bool CnwwapiDeleteProxy(string applicationName)
        {
            var exists = StubWorld.ReadState(ProxyFile(applicationName)) != null;
            StubWorld.WriteState(ProxyFile(applicationName), null);
            return exists;
        }

        /// <inheritdoc/>
        public bool CnwwapiShowUIInputProxy(IntPtr hWnd, string title, string message, out string identification, out string password, ref bool isSave)
        {
            identification = StubWorld.Pc.Attr("proxyUser");
            password = StubWorld.Pc.Attr("proxyPassword");
            // isSave keeps the caller's choice: the simulated user leaves the check box as shown.
            return identification != null;
        }

        /// <summary>
        /// コマンドラインの最初の語 (引用符付き可) をプログラム、残りを引数として起動する (失敗はnull)
        /// </summary>
        internal static Process Start(string cmdLine, string currentDirectory)
        {
            if (string.IsNullOrWhiteSpace(cmdLine))
            {
                return null;
            }

            var line = cmdLine.TrimStart();
            var end = line.StartsWith("\"", StringComparison.Ordinal) ? line.IndexOf('"', 1) : line.IndexOf(' ');
            var program = end < 0 ? line.Trim('"') : line.Substring(0, end).Trim('"');
            var arguments = end < 0 ? string.Empty : line.Substring(end + 1).TrimStart();
            var startInfo = new ProcessStartInfo(StubWorld.LocalPath(program), arguments) { UseShellExecute = false };
            if (!string.IsNullOrEmpty(currentDirectory))
            {
                startInfo.WorkingDirectory = StubWorld.LocalPath(currentDirectory);
            }

            try
            {
                return Process.Start(startInfo);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static bool IsRule(string[] rule, string appPath, string appName)
        {
            return rule.ElementAtOrDefault(0) == appName && string.Equals(rule.ElementAtOrDefault(1), appPath, StringComparison.OrdinalIgnoreCase);
        }

        private static string[] FindQueue(string printerName)
        {
            return StubWorld.Queues().FirstOrDefault(q => string.Equals(q.ElementAtOrDefault(0), printerName, StringComparison.OrdinalIgnoreCase));
        }

        private static string ProxyFile(string applicationName) => "proxy-" + string.Concat((applicationName ?? string.Empty).Where(char.IsLetterOrDigit)) + ".txt";

        /// <summary>名前だけのショートカットは world の shortcuts フォルダに置く</summary>
        private static string ShortcutPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            path = StubWorld.LocalPath(path);
            return Path.IsPathRooted(path) ? path : Path.Combine(StubWorld.ResolvePath(StubWorld.Pc.Attr("shortcuts") ?? "shortcuts"), path);
        }

        private static bool WriteShortcut(string path, string content)
        {
            path = ShortcutPath(path);
            if (path == null)
            {
                return false;
            }

            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return true;
        }

        private class NicInfo : ICnwwapiNicInfo
        {
            public uint NicIndex { get; set; }

            public bool IsConnect { get; set; }
        }
    }
}
