/*
 * Stand-in for the cnwidif wireless interface library (ICnwidifWrapper), on the simulated world
 * (StubWorld): the adapters are the world's nic elements; a scan of a Wi-Fi adapter sees the
 * world's access points and the own networks of printers in cableless-setup mode; joining a
 * network checks the password against the access point's (or the saved profile's key when none is
 * given; a password is a C string, cut at the first NUL) and records the adapter's network in the
 * state folder; DHCP succeeds on an adapter that is on a network.
 */
namespace Selnevel.IJ.Setup.Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// cnwidif の代替
    /// </summary>
    public class CnwidifWrapper : DllWrapperBase, ICnwidifWrapper
    {
        /// <inheritdoc/>
        public CnwidifError GetIfInfo(out List<ICnwidifIfInfo> ifInfoList)
        {
            ifInfoList = StubWorld.Root.Elements("nic").Select(n => (ICnwidifIfInfo)new IfInfo
            {
                IfIndex = (uint)n.Number("index"),
                IsWlan = n.Attr("type") == "wifi",
                IsEnabled = n.Flag("enabled", true),
                IsWlanConnected = n.Attr("type") == "wifi" && n.Flag("enabled", true) && StubWorld.CurrentSsid(n) != null,
                ConnectSsid = n.Attr("type") == "wifi" ? StubWorld.CurrentSsid(n) : null,
            }).ToList();
            return CnwidifError.CNWIDIF_ERROR_CODE_SUCCESS;
        }

        /// <inheritdoc/>
        public int GetApInfo(uint nicIndex, string ssid, out List<ICnwidifApInfo> apInfoList)
        {
            apInfoList = new List<ICnwidifApInfo>();
            var nic = WifiNic(nicIndex);
            if (nic == null)
            {
                return -1;
            }

            apInfoList = Networks().Where(a => string.IsNullOrEmpty(ssid) || a.SsidStr == ssid).Cast<ICnwidifApInfo>().ToList();
            return apInfoList.Count;
        }

        /// <inheritdoc/>
        public CnwidifError ConnectAp(uint nicIndex, string ssid, string bssid, string password, bool isTemporaryProfile)
        {
            var nic = WifiNic(nicIndex);
            var network = Networks().FirstOrDefault(a => a.SsidStr == ssid && (string.IsNullOrEmpty(bssid) || StubWorld.MacKey(a.BssidStr) == StubWorld.MacKey(bssid)));
            if (nic == null || network == null)
            {
                return CnwidifError.CNWIDIF_ERROR_CODE_FAILURE;
            }

            if (network.Authentication != ApPassAuthentication.None)
            {
                var key = password ?? StubWorld.Root.Elements("profile").FirstOrDefault(p => p.Attr("ssid") == ssid)?.Attr("key");
                key = key?.Split('\0')[0];
                if (key != network.Password)
                {
                    return CnwidifError.CNWIDIF_ERROR_CODE_AUTH;
                }
            }

            StubWorld.WriteState("nic-" + nic.Attr("index") + ".ssid", ssid);
            return CnwidifError.CNWIDIF_ERROR_CODE_SUCCESS;
        }

        /// <inheritdoc/>
        public CnwidifError DhcpV4LeaseObtain(uint nicIndex)
        {
            var nic = WifiNic(nicIndex);
            return nic != null && StubWorld.CurrentSsid(nic) != null ? CnwidifError.CNWIDIF_ERROR_CODE_SUCCESS : CnwidifError.CNWIDIF_ERROR_CODE_TIMEOUT;
        }

        /// <inheritdoc/>
        public CnwidifError SetTimeout(uint milliseconds, CnwidifTimeoutCode timeoutCode)
        {
            // Scans of the simulated air answer at once, so no timeout can run out.
            return CnwidifError.CNWIDIF_ERROR_CODE_SUCCESS;
        }

        private static XElement WifiNic(uint nicIndex)
        {
            return StubWorld.Root.Elements("nic").FirstOrDefault(n => n.Number("index") == nicIndex && n.Attr("type") == "wifi" && n.Flag("enabled", true));
        }

        /// <summary>電波の届くネットワーク: アクセスポイントとケーブルレスセットアップ中のプリンタ</summary>
        private static IEnumerable<ApInfo> Networks()
        {
            var aps = StubWorld.Root.Elements("ap").Select(a => new ApInfo
            {
                SsidStr = a.Attr("ssid"),
                BssidStr = a.Attr("bssid"),
                Authentication = (ApPassAuthentication)Enum.Parse(typeof(ApPassAuthentication), a.Attr("auth") ?? "None"),
                Encryption = a.Number("encryption"),
                Channel = (uint)a.Number("channel"),
                SignalLevel = a.Number("signal"),
                Password = a.Attr("password"),
            });
            var printers = StubWorld.Printers.Where(p => p.Attr("link") == "cls" && StubWorld.JoinedSsid(p) == null).Select(p => new ApInfo
            {
                SsidStr = p.Attr("clsSsid"),
                BssidStr = p.Attr("mac"),
                Authentication = ApPassAuthentication.None,
                Channel = (uint)p.Number("clsChannel", 1),
                SignalLevel = 100,
            });
            return aps.Concat(printers).ToList();
        }

        private class IfInfo : ICnwidifIfInfo
        {
            public uint IfIndex { get; set; }

            public bool IsWlan { get; set; }

            public bool IsEnabled { get; set; }

            public bool IsWlanConnected { get; set; }

            public string ConnectSsid { get; set; }
        }

        private class ApInfo : ICnwidifApInfo
        {
            public string SsidStr { get; set; }

            public string BssidStr { get; set; }

            public ApPassAuthentication Authentication { get; set; }

            public int Encryption { get; set; }

            public uint Channel { get; set; }

            public int SignalLevel { get; set; }

            /// <summary>アクセスポイントのパスワード (電波には乗らない)</summary>
            internal string Password { get; set; }
        }
    }
}
