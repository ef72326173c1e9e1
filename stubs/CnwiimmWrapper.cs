/*
 * Stand-in for the cnwiimm driver installer library (ICnwiimmWrapper), which the driver package
 * brings along. "Loading" it succeeds when the library file exists in the package. The driver
 * installs for a model the simulated world (StubWorld) has; a network install also needs the
 * printer to answer at its address. The after-install step creates the print queue, named after
 * the model (with " (Copy n)" when that name is taken) on the printer's USB port or on a network
 * port made for its MAC address, records it in the state folder and returns it. The reboot flag is
 * the world's driverNeedsReboot.
 */
namespace Selnevel.IJ.Setup.Stubs
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Xml.Linq;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// cnwiimm の代替
    /// </summary>
    public class CnwiimmWrapper : DllWrapperBase, ICnwiimmWrapper
    {
        private static int lastInstance;

        private readonly ConcurrentDictionary<IntPtr, Installation> installations = new ConcurrentDictionary<IntPtr, Installation>();

        private bool isLoaded;

        /// <inheritdoc/>
        public bool LoadLibraryCnwiimm(string libraryPath)
        {
            this.isLoaded = !string.IsNullOrEmpty(libraryPath) && File.Exists(StubWorld.LocalPath(libraryPath));
            return this.isLoaded;
        }

        /// <inheritdoc/>
        public void FreeLibraryCnwiimm()
        {
            this.isLoaded = false;
        }

        /// <inheritdoc/>
        public IntPtr CreateInstance(string exePath, string deviceID, bool isSilent, bool isGASendAgree, uint langID)
        {
            if (!this.isLoaded || string.IsNullOrEmpty(deviceID))
            {
                return IntPtr.Zero;
            }

            var instance = new IntPtr(Interlocked.Increment(ref lastInstance));
            this.installations[instance] = new Installation { DeviceID = deviceID };
            return instance;
        }

        /// <inheritdoc/>
        public void DestroyInstance(IntPtr instance)
        {
            this.installations.TryRemove(instance, out _);
        }

        /// <inheritdoc/>
        public CnwiimmReturn SetModeType(IntPtr instance, CnwiimmModeType modeType)
        {
            return this.installations.ContainsKey(instance) ? CnwiimmReturn.CNWIIMM_OK : CnwiimmReturn.CNWIIMM_ERROR;
        }

        /// <inheritdoc/>
        public CnwiimmReturn InstallDriver(IntPtr instance)
        {
            if (!this.installations.TryGetValue(instance, out var installation) || Model(installation.DeviceID) == null)
            {
                return CnwiimmReturn.CNWIIMM_ERROR;
            }

            installation.IsDriverInstalled = true;
            return CnwiimmReturn.CNWIIMM_OK;
        }

        /// <inheritdoc/>
        public CnwiimmReturn InstallDriverAndCheckPortType(IntPtr instance, string ipAddress, string hostName, string macAddress, CnwiimmPortType portType, bool isCheckPort)
        {
            if (this.InstallDriver(instance) != CnwiimmReturn.CNWIIMM_OK || (isCheckPort && NetworkPrinter(ipAddress, macAddress) == null))
            {
                return CnwiimmReturn.CNWIIMM_ERROR;
            }

            return CnwiimmReturn.CNWIIMM_OK;
        }

        /// <inheritdoc/>
        public CnwiimmReturn CreateNetworkPort(IntPtr instance, string ipAddress, string hostName, string macAddress, CnwiimmPortType portType, bool isCheckPort)
        {
            if (!this.installations.TryGetValue(instance, out var installation) || !installation.IsDriverInstalled)
            {
                return CnwiimmReturn.CNWIIMM_ERROR;
            }

            var printer = NetworkPrinter(ipAddress, macAddress);
            if (isCheckPort && printer == null)
            {
                return CnwiimmReturn.CNWIIMM_ERROR;
            }

            installation.PortName = "NP_" + StubWorld.MacKey(macAddress);
            return CnwiimmReturn.CNWIIMM_OK;
        }

        /// <inheritdoc/>
        public CnwiimmReturn ExecuteAfterInstallAndCreatePort(IntPtr instance, bool isCreatePort, out List<ICnwiimmPrinterQueueInfo> printerQueueInfoList)
        {
            printerQueueInfoList = new List<ICnwiimmPrinterQueueInfo>();
            if (!this.installations.TryGetValue(instance, out var installation) || !installation.IsDriverInstalled)
            {
                return CnwiimmReturn.CNWIIMM_ERROR;
            }

            // A USB queue goes on the port of a connected printer of the model.
            var port = installation.PortName
                ?? StubWorld.Printers.FirstOrDefault(p => p.Attr("link") == "usb" && p.Flag("connected", true) && p.Attr("model") == installation.DeviceID)?.Attr("port");
            if (isCreatePort && port != null)
            {
                var queues = StubWorld.Queues();
                var queue = queues.FirstOrDefault(q => q.ElementAtOrDefault(1) == port && q.ElementAtOrDefault(0).StartsWith(installation.DeviceID, StringComparison.Ordinal));
                if (queue == null)
                {
                    var name = installation.DeviceID;
                    for (var copy = 1; queues.Any(q => string.Equals(q.ElementAtOrDefault(0), name, StringComparison.OrdinalIgnoreCase)); copy++)
                    {
                        name = installation.DeviceID + " (Copy " + copy.ToString(CultureInfo.InvariantCulture) + ")";
                    }

                    queue = new[] { name, port };
                    StubWorld.WriteStateLines("queues.txt", StubWorld.ReadStateLines("queues.txt").Concat(new[] { queue }));
                }

                printerQueueInfoList.Add(new QueueInfo { PrinterFriendlyName = queue[0], PortName = queue[1] });
            }

            return CnwiimmReturn.CNWIIMM_OK;
        }

        /// <inheritdoc/>
        public CnwiimmReturn GetRebootInfo(IntPtr instance, out bool isNeedReboot)
        {
            isNeedReboot = false;
            if (!this.installations.TryGetValue(instance, out var installation))
            {
                return CnwiimmReturn.CNWIIMM_ERROR;
            }

            isNeedReboot = installation.IsDriverInstalled && StubWorld.Pc.Flag("driverNeedsReboot");
            return CnwiimmReturn.CNWIIMM_OK;
        }

        private static XElement Model(string deviceID) => StubWorld.Printers.FirstOrDefault(p => p.Attr("model") == deviceID);

        private static XElement NetworkPrinter(string ipAddress, string macAddress)
        {
            var printer = StubWorld.PrinterByIp(ipAddress);
            return printer != null && StubWorld.MacKey(printer.Attr("mac")) == StubWorld.MacKey(macAddress) ? printer : null;
        }

        private class Installation
        {
            internal string DeviceID { get; set; }

            internal bool IsDriverInstalled { get; set; }

            internal string PortName { get; set; }
        }

        private class QueueInfo : ICnwiimmPrinterQueueInfo
        {
            public string PrinterFriendlyName { get; set; }

            public string PortName { get; set; }
        }
    }
}
