/*
 * Stand-in support (no vendor counterpart): the simulated world of the printer and network
 * stand-ins in this folder. It reads the world file (format in stubs/world.xml) afresh on every
 * call and keeps what the stand-ins change as files in the state folder, shared with the native
 * cnwidss stand-in (stubs/cnwidss.c), which uses the same file names:
 *   nic-<index>.ssid        network a Wi-Fi adapter is on now (empty: none)
 *   printer-<MAC>.joined    network a cableless-setup printer joined
 *   printer-<MAC>.infra     wireless settings written to a printer
 *   cls-connection          adapter and previous network while joined to a printer's network
 *   connectinfo.txt         saved connect records
 *   queues.txt              print queues created by the driver installer (name TAB port)
 *   defaultprinter.txt, firewall.txt, proxy-<app>.txt, spool/<queue>/ jobs
 * The SmartGS progress of each printer lives in memory for the process.
 */
namespace Selnevel.IJ.Setup.Stubs
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// 模擬環境 (world ファイルと状態フォルダ)
    /// </summary>
    internal static class StubWorld
    {
        /// <summary>プリンタごとの実行時の状態 (MACアドレスのキー → 状態)</summary>
        private static readonly ConcurrentDictionary<string, PrinterRuntime> Runtimes = new ConcurrentDictionary<string, PrinterRuntime>();

        internal static string FilePath => Environment.GetEnvironmentVariable("SELNEVEL_STUB_WORLD") is string path && path.Length > 0
            ? Path.GetFullPath(path)
            : Path.Combine(Path.GetDirectoryName(typeof(StubWorld).Assembly.Location), "world.xml");

        internal static string StateDir
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("SELNEVEL_STUB_STATE");
                dir = string.IsNullOrEmpty(dir) ? Path.Combine(Path.GetDirectoryName(FilePath), "state") : dir;
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        internal static XElement Root => XElement.Load(FilePath);

        internal static XElement Pc => Root.Element("pc") ?? new XElement("pc");

        internal static IEnumerable<XElement> Printers => Root.Elements("printer");

        internal static string Attr(this XElement element, string name) => element?.Attribute(name)?.Value;

        internal static bool Flag(this XElement element, string name, bool defaultValue = false)
        {
            var value = element.Attr(name);
            return value == null ? defaultValue : value == "true" || value == "1";
        }

        internal static int Number(this XElement element, string name, int defaultValue = 0)
        {
            return int.TryParse(element.Attr(name), out var value) ? value : defaultValue;
        }

        /// <summary>world ファイルからの相対パスを絶対パスにする (空ならnull)</summary>
        internal static string ResolvePath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            return Path.IsPathRooted(path) ? path : Path.Combine(Path.GetDirectoryName(FilePath), path);
        }

        /// <summary>Windows のパスをこのOSのパスにする</summary>
        internal static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '\\' || path == null ? path : path.Replace('\\', Path.DirectorySeparatorChar);
        }

        internal static string ReadState(string name)
        {
            var path = Path.Combine(StateDir, name);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        internal static void WriteState(string name, string text)
        {
            var path = Path.Combine(StateDir, name);
            if (text == null)
            {
                File.Delete(path);
                return;
            }

            File.WriteAllText(path, text);
        }

        internal static List<string[]> ReadStateLines(string name)
        {
            return (ReadState(name) ?? string.Empty).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split('\t')).ToList();
        }

        internal static void WriteStateLines(string name, IEnumerable<string[]> lines)
        {
            WriteState(name, string.Concat(lines.Select(l => string.Join("\t", l) + "\n")));
        }

        /// <summary>MACアドレスの比較用キー (区切りなし大文字)</summary>
        internal static string MacKey(string mac) => (mac ?? string.Empty).Replace(":", string.Empty).Replace("-", string.Empty).ToUpperInvariant();

        /// <summary>Wi-Fi アダプタが今つながっているネットワーク (なければnull)</summary>
        internal static string CurrentSsid(XElement nic)
        {
            var ssid = ReadState("nic-" + nic.Attr("index") + ".ssid") ?? nic.Attr("ssid");
            return string.IsNullOrEmpty(ssid) ? null : ssid;
        }

        /// <summary>ケーブルレスセットアップで参加したネットワーク (なければnull)</summary>
        internal static string JoinedSsid(XElement printer) => ReadState("printer-" + MacKey(printer.Attr("mac")) + ".joined");

        /// <summary>LAN上のプリンタの無線モード (有線:0, 無線インフラ:4, ダイレクト:2、LAN上になければnull)</summary>
        internal static int? Dot11Mode(XElement printer)
        {
            switch (printer.Attr("link"))
            {
                case "wired":
                    return 0;
                case "wifi":
                    return 4;
                case "direct":
                    return 2;
                case "cls":
                    return JoinedSsid(printer) == null ? (int?)null : 4;
                default:
                    return null;
            }
        }

        /// <summary>PCがLANにつながっているか (いずれかのアダプタが接続中)</summary>
        internal static bool IsPcOnLan => Root.Elements("nic").Any(n => n.Flag("enabled", true) && (n.Attr("type") == "wifi" ? CurrentSsid(n) != null : n.Flag("connected")));

        /// <summary>アドレスで届くプリンタ (LAN上のもの、または接続中のケーブルレスセットアップのもの)</summary>
        internal static XElement PrinterByIp(string ip)
        {
            if (string.IsNullOrEmpty(ip))
            {
                return null;
            }

            var clsMac = ReadState("cls-connection")?.Split('\t').ElementAtOrDefault(2);
            return Printers.FirstOrDefault(p => Dot11Mode(p) != null && IsPcOnLan && (p.Attr("ip") == ip || p.Attr("ipv6") == ip))
                ?? Printers.FirstOrDefault(p => p.Attr("link") == "cls" && p.Attr("clsIp") == ip && MacKey(p.Attr("mac")) == MacKey(clsMac));
        }

        /// <summary>スプーラーポートにつながっているUSBプリンタ</summary>
        internal static XElement PrinterByPort(string port)
        {
            return Printers.FirstOrDefault(p => p.Attr("link") == "usb" && p.Flag("connected", true) && string.Equals(p.Attr("port"), port, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>IEEE-1284 デバイスID</summary>
        internal static string DeviceId(XElement printer)
        {
            return "MFG:" + (printer.Attr("manufacturer") ?? "Selnevel") + ";CMD:IVEC;SOJ:" + printer.Attr("soj") + ";MDL:" + printer.Attr("model") + ";CLS:PRINTER;PSE:" + printer.Attr("serial") + ";";
        }

        /// <summary>印刷キュー (名前とポート): world のものとドライバーインストールで作られたもの</summary>
        internal static List<string[]> Queues()
        {
            return Root.Elements("queue").Select(q => new[] { q.Attr("name"), q.Attr("port") }).Concat(ReadStateLines("queues.txt")).ToList();
        }

        internal static PrinterRuntime Runtime(XElement printer) => Runtimes.GetOrAdd(MacKey(printer.Attr("mac")), _ => new PrinterRuntime(printer));

        /// <summary>
        /// プリンタの実行時の状態 (初期設定の進み具合、設定値)
        /// </summary>
        internal class PrinterRuntime
        {
            internal PrinterRuntime(XElement printer)
            {
                this.AutoRomUpdate = printer.Attr("autoRomUpdate");
                this.RemainOfStep = printer.Elements("setup").FirstOrDefault().Number("processingTotal");
            }

            /// <summary>いま何番目の初期設定の段階か</summary>
            internal int Step { get; set; }

            /// <summary>処理中の段階の残り</summary>
            internal int RemainOfStep { get; set; }

            internal string AutoRomUpdate { get; set; }

            /// <summary>各段階でPCから受け取った値</summary>
            internal List<string> Received { get; } = new List<string>();
        }
    }
}
