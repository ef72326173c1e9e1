/*
 * Stand-in for the cnwidsd network printer discovery library (ICnwidsdWrapper), on the simulated
 * world (StubWorld). While the PC has a network link, a search reports each printer on the LAN
 * (wired, Wi-Fi, direct, and cableless-setup printers that joined a network) as one Add event of
 * the callback, with its model, serial number, address, MAC address and wireless mode. A search
 * without an address is a broadcast: it reports every printer of that address family, the
 * answers spread over the world's snmpWaitMs as a broadcast search waits for them; a search with
 * an address reports only the printer there, at once.
 */
namespace Selnevel.IJ.Setup.Stubs
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Threading;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// cnwidsd の代替
    /// </summary>
    public class CnwidsdWrapper : DllWrapperBase, ICnwidsdWrapper
    {
        private static int lastInstance;

        private readonly ConcurrentDictionary<IntPtr, bool> instances = new ConcurrentDictionary<IntPtr, bool>();

        /// <inheritdoc/>
        public IntPtr CreateInstance()
        {
            var instance = new IntPtr(Interlocked.Increment(ref lastInstance));
            this.instances[instance] = false;
            return instance;
        }

        /// <inheritdoc/>
        public void DestroyInstance(ref IntPtr instance)
        {
            this.instances.TryRemove(instance, out _);
            instance = IntPtr.Zero;
        }

        /// <inheritdoc/>
        public CnwidsdError SetCommunityNameByFile(IntPtr instance)
        {
            if (!this.instances.ContainsKey(instance))
            {
                return CnwidsdError.CNWNSCH_ERROR_CODE_FAILURE;
            }

            this.instances[instance] = true;
            return CnwidsdError.CNWNSCH_ERROR_CODE_SUCCESS;
        }

        /// <inheritdoc/>
        public CnwidsdError SearchByIpV4(IntPtr instance, string ipAddress, NotifyCollectionChangedEventHandler callback, out uint networkCount)
        {
            return this.Search(instance, ipAddress, "ip", callback, out networkCount);
        }

        /// <inheritdoc/>
        public CnwidsdError SearchByIpV6(IntPtr instance, string ipAddress, NotifyCollectionChangedEventHandler callback, out uint networkCount)
        {
            return this.Search(instance, ipAddress, "ipv6", callback, out networkCount);
        }

        private CnwidsdError Search(IntPtr instance, string ipAddress, string addressAttribute, NotifyCollectionChangedEventHandler callback, out uint networkCount)
        {
            networkCount = 0;
            if (!this.instances.TryGetValue(instance, out var isReady) || !isReady)
            {
                return CnwidsdError.CNWNSCH_ERROR_CODE_FAILURE;
            }

            var world = StubWorld.Root;
            networkCount = (uint)world.Elements("nic").Count(n => n.Flag("enabled", true) && (n.Attr("type") == "wifi" ? StubWorld.CurrentSsid(n) != null : n.Flag("connected")));
            if (networkCount == 0)
            {
                return CnwidsdError.CNWNSCH_ERROR_CODE_SUCCESS;
            }

            var found = StubWorld.Printers
                .Where(p => StubWorld.Dot11Mode(p) != null && !string.IsNullOrEmpty(p.Attr(addressAttribute)) && (ipAddress == null || p.Attr(addressAttribute) == ipAddress))
                .Select(p => new PrinterInfo
                {
                    DeviceID = p.Attr("model"),
                    SerialNumber = p.Attr("serial"),
                    IPAddressStr = p.Attr(addressAttribute),
                    MacAddress = p.Attr("mac"),
                    Dot11Mode = StubWorld.Dot11Mode(p).Value,
                }).ToList();
            // Answers to a broadcast come in spread over the wait; a directed search is answered at once.
            var interval = ipAddress == null ? world.Element("pc").Number("snmpWaitMs", 500) / (found.Count + 1) : 0;
            foreach (var printer in found)
            {
                Thread.Sleep(interval);
                callback?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, printer));
            }

            Thread.Sleep(interval);

            return CnwidsdError.CNWNSCH_ERROR_CODE_SUCCESS;
        }

        private class PrinterInfo : ICnwidsdPrinterInfo
        {
            public string DeviceID { get; set; }

            public string SerialNumber { get; set; }

            public string IPAddressStr { get; set; }

            public string MacAddress { get; set; }

            public int Dot11Mode { get; set; }
        }
    }
}
