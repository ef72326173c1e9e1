/*
 * Finds network printers over SNMP through a native search library wrapper, keeping one search
 * instance for IPv4 and one for IPv6, both created and configured in the constructor. Broad
 * searches run both instances in parallel. Each instance reports results through
 * collection-changed callbacks. A callback turns each reported item into a printer, keeps it if it
 * passes a wired, wireless or any-infrastructure type filter, hands it to SearchCallBackAction and
 * stores it in detectedPrinters. Lookups by address or host name read detectedPrinters after a
 * single search, target lookups poll it while a broad search runs, and Terminate releases the
 * native instances.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.Properties;

using static Selnevel.IJ.Common.Utility.LoggerFactory;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// SnmpLanSearchService class.
    /// </summary>
    public class SnmpLanSearchService : ServiceBase, ISnmpLanSearchService
    {
        #region Declaration

        /// <summary>
        /// The cnwidsd wrapper.
        /// </summary>
        private readonly ICnwidsdWrapper cnwidsdWrapper;

        /// <summary>
        /// The initialize success flag.
        /// </summary>
        private readonly bool isInitializeSuccess;

        /// <summary>
        /// The v4 search instance.
        /// </summary>
        private IntPtr v4SearchInstance = IntPtr.Zero;

        /// <summary>
        /// The v6 search instance.
        /// </summary>
        private IntPtr v6SearchInstance = IntPtr.Zero;

        /// <summary>
        /// The detected printers.
        /// </summary>
        private readonly List<IPrinter> detectedPrinters = new List<IPrinter>();

        #endregion Declaration

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Selnevel.IJ.Setup.Core.Services.SnmpLanSearchService" /> class.
        /// </summary>
        /// <param name="dllWrapperList">The DLL wrapper list.</param>
        public SnmpLanSearchService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Takes the first list entry that implements ICnwidsdWrapper and wraps it with
            // CreateAutoLogger; if the result is null the service stays unusable: every search
            // returns false and Terminate skips the native cleanup.
            this.cnwidsdWrapper = (dllWrapperList.FirstOrDefault(w => w is ICnwidsdWrapper) as ICnwidsdWrapper).CreateAutoLogger();
            if (this.cnwidsdWrapper == null)
            {
                this.isInitializeSuccess = false;
                return;
            }

            // Success requires both search instances to be created and configured; see
            // InitializeCnwidsdWrapper.
            this.isInitializeSuccess = this.InitializeCnwidsdWrapper();
        }

        #region SearchCallBack

        /// <summary>
        /// Gets or sets the search call back action.
        /// </summary>
        /// <value>
        /// The search call back action.
        /// </value>
        public Action<IPrinter> SearchCallBackAction { get; set; }

        #endregion

        #region Search Method

        /// <summary>
        /// Searches the infra printers asynchronous.
        /// </summary>
        /// <returns>The bool.</returns>
        public async Task<bool> SearchInfraPrintersAsync()
        {
            // Runs the IPv4 and IPv6 searches with a filter that keeps any IInfraPrinter; printers
            // reach callers through SearchCallBackAction as they are found, and the result is true
            // if at least one of the two searches returned success.
            return await this.SearchPrintersAsync(this.SearchCallBackAll).ConfigureAwait(false);
        }

        /// <summary>
        /// Search the infra Wifi printers asynchronous.
        /// </summary>
        /// <returns>The bool.</returns>
        public async Task<bool> SearchWifiInfraPrintersAsync()
        {
            // Same as the broad search, but only IWifiInfraPrinter results pass the filter.
            return await this.SearchPrintersAsync(this.SearchCallBackWifi).ConfigureAwait(false);
        }

        /// <summary>
        /// Search the infra wired printers asynchronous.
        /// </summary>
        /// <returns>The bool.</returns>
        public async Task<bool> SearchWiredInfraPrintersAsync()
        {
            // Only IWiredInfraPrinter results pass the filter here.
            return await this.SearchPrintersAsync(this.SearchCallBackWired).ConfigureAwait(false);
        }

        #endregion Search Method

        #region Search IPrinter

        /// <summary>
        /// Calling SearchWifiInfraPrintersAsync in the argument list starts the search before
        /// SearchTargetNetworkPrinter begins polling, so the task it receives is already running;
        /// on success printer is replaced by the found instance.
        /// </summary>
        public bool SearchTargetWifiLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter)
        {
            return this.SearchTargetNetworkPrinter(ref printer, filter, this.SearchWifiInfraPrintersAsync());
        }

        /// <summary>
        /// Same as the wireless variant, but the running search keeps only wired printers.
        /// </summary>
        public bool SearchTargetWiredLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter)
        {
            return this.SearchTargetNetworkPrinter(ref printer, filter, this.SearchWiredInfraPrintersAsync());
        }

        /// <summary>
        /// Searches the infra printer by IP.
        /// </summary>
        /// <param name="ipAddress">The IP address.</param>
        /// <returns>The IPrinter.</returns>
        public IPrinter SearchInfraPrinterByIp(IPAddress ipAddress)
        {
            if (ipAddress == null)
            {
                throw new ArgumentNullException("ipAddress");
            }

            // Clearing first keeps printers from an earlier search from being returned for this
            // address.
            this.detectedPrinters.Clear();

            // The address family picks the matching native instance; an address of any other
            // family returns null without searching.
            if (ipAddress.AddressFamily == AddressFamily.InterNetwork)
            {
                this.SearchByIpV4WithCallBack(ipAddress.ToString(), this.SearchCallBackAll);
            }
            else if (ipAddress.AddressFamily == AddressFamily.InterNetworkV6)
            {
                this.SearchByIpV6WithCallBack(ipAddress.ToString(), this.SearchCallBackAll);
            }
            else
            {
                return null;
            }

            // The list is read right after the search call returns, so only printers whose
            // callbacks ran during that call are seen; with several hits the first stored one is
            // returned.
            return this.detectedPrinters.FirstOrDefault();
        }

        /// <summary>
        /// Searches the infra printer by Host.
        /// </summary>
        /// <param name="hostName">The host name.</param>
        /// <returns>The IPrinter.</returns>
        public IPrinter SearchInfraPrinterByHost(string hostName)
        {
            if (hostName == null)
            {
                throw new ArgumentNullException("hostName");
            }

            IPHostEntry host;
            try
            {
                // Any exception from the DNS lookup is logged and turned into a null result rather
                // than thrown.
                host = Dns.GetHostEntry(hostName);
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Dns.GetHostEntry is Error: {0}.", ex.Message));
                return null;
            }

            if (host == null)
            {
                return null;
            }

            // Tries each resolved address in the order returned, for example an IPv6 address and
            // then an IPv4 one; each attempt clears detectedPrinters and searches again, and the
            // first address that yields a printer ends the loop.
            foreach (var ip in host.AddressList)
            {
                var printer = this.SearchInfraPrinterByIp(ip);
                if (printer != null)
                {
                    return printer;
                }
            }

            return null;
        }

        #endregion Search IPrinter

        #region Internal Method

        /// <summary>
        /// Libraries the terminate.
        /// </summary>
        internal override void Terminate()
        {
            // The native instances are destroyed only after a successful initialization, because a
            // failed constructor can leave the wrapper null.
            if (this.isInitializeSuccess)
            {
                this.cnwidsdWrapper.DestroyInstance(ref this.v4SearchInstance);
                this.cnwidsdWrapper.DestroyInstance(ref this.v6SearchInstance);
            }

            // Base cleanup runs whether or not the native instances were released.
            base.Terminate();
        }

        #endregion Internal Method

        #region Private Method

        /// <summary>
        /// Initializes the CNWIDSDWrapper.
        /// </summary>
        /// <returns>The bool.</returns>
        private bool InitializeCnwidsdWrapper()
        {
            if (this.cnwidsdWrapper == null)
            {
                return false;
            }

            // Both instances are created before either is configured; a zero handle from either
            // makes InitializeInstance report failure.
            this.v4SearchInstance = this.cnwidsdWrapper.CreateInstance();
            this.v6SearchInstance = this.cnwidsdWrapper.CreateInstance();

            // The && stops at the first failure, so if the IPv4 instance cannot be configured the
            // IPv6 instance is never configured.
            return this.InitializeInstance(ref this.v4SearchInstance) && this.InitializeInstance(ref this.v6SearchInstance);
        }

        /// <summary>
        /// Initializes the instance.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <returns>The bool.</returns>
        private bool InitializeInstance(ref IntPtr instance)
        {
            if (instance == IntPtr.Zero)
            {
                return false;
            }

            // The native status is compared as an int; any nonzero value from
            // SetCommunityNameByFile counts as failure.
            if ((int)this.cnwidsdWrapper.SetCommunityNameByFile(instance) != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Search Printers.
        /// </summary>
        /// <param name="searchCallBack">The search callback handle.</param>
        /// <returns>The bool.</returns>
        private async Task<bool> SearchPrintersAsync(NotifyCollectionChangedEventHandler searchCallBack)
        {
            if (!this.isInitializeSuccess)
            {
                return false;
            }

            // Clearing before the searches start stops printers from a previous search from
            // matching, and keeps those that answer at once.
            lock (this.detectedPrinters)
            {
                this.detectedPrinters.Clear();
            }

            // Both searches run on thread-pool threads with a null address, where the by-address
            // methods pass a literal address; the callback may therefore run on either thread, and
            // both may run at the same time.
            var v4SearchTask = Task.Run(() => this.SearchByIpV4WithCallBack(null, searchCallBack));
            var v6SearchTask = Task.Run(() => this.SearchByIpV6WithCallBack(null, searchCallBack));
            await Task.WhenAll(v4SearchTask, v6SearchTask).ConfigureAwait(false);
            // After WhenAll both tasks are complete, so Result does not block; the outcome is true
            // if either family's search succeeded.
            return v4SearchTask.Result || v6SearchTask.Result;
        }

        /// <summary>
        /// Searches the by ip v4 with call back.
        /// </summary>
        /// <param name="ipv4Address">The ipv4 address.</param>
        /// <param name="callBack">The call back.</param>
        /// <returns>The bool.</returns>
        private bool SearchByIpV4WithCallBack(string ipv4Address, NotifyCollectionChangedEventHandler callBack)
        {
            if (!this.isInitializeSuccess)
            {
                return false;
            }

            uint networkCount;
            // The network count output is discarded; only CNWNSCH_ERROR_CODE_SUCCESS counts as
            // success, and found printers arrive only through callBack.
            return this.cnwidsdWrapper.SearchByIpV4(this.v4SearchInstance, ipv4Address, callBack, out networkCount) == CnwidsdError.CNWNSCH_ERROR_CODE_SUCCESS;
        }

        /// <summary>
        /// Searches the by ip v6 with call back.
        /// </summary>
        /// <param name="ipv6Address">The ipv6 address.</param>
        /// <param name="callBack">The call back.</param>
        /// <returns>The bool.</returns>
        private bool SearchByIpV6WithCallBack(string ipv6Address, NotifyCollectionChangedEventHandler callBack)
        {
            if (!this.isInitializeSuccess)
            {
                return false;
            }

            uint networkCount;
            // Same as the IPv4 search, but on the IPv6 instance.
            return this.cnwidsdWrapper.SearchByIpV6(this.v6SearchInstance, ipv6Address, callBack, out networkCount) == CnwidsdError.CNWNSCH_ERROR_CODE_SUCCESS;
        }

        /// <summary>
        /// Search call back.
        /// </summary>
        /// <param name="e">The e.</param>
        /// <param name="filter">The filter.</param>
        private void SearchCallBack(NotifyCollectionChangedEventArgs e, Func<IPrinter, bool> filter)
        {
            // Every event adds to detectedPrinters, so printers from earlier events and from the
            // other address family stay; a null event or a non-Add action adds nothing. The list is
            // locked, because the IPv4 and IPv6 callbacks may run at the same time.
            if (e != null && e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    // Items that are not ICnwidsdPrinterInfo are skipped.
                    var incomingPrinter = item as ICnwidsdPrinterInfo;
                    if (incomingPrinter == null)
                    {
                        continue;
                    }

                    var printer = PrinterFactory.CreateInfraPrinter(incomingPrinter);
                    // A printer that passes the filter goes to SearchCallBackAction before it is
                    // stored; the action is skipped when no handler is set.
                    if (filter(printer))
                    {
                        this.SearchCallBackAction?.Invoke(printer);
                        lock (this.detectedPrinters)
                        {
                            this.detectedPrinters.Add(printer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Search call back all.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e arg.</param>
        private void SearchCallBackAll(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Keeps any printer the factory built as an IInfraPrinter; the Wifi and Wired handlers
            // below differ only in the interface they test for.
            this.SearchCallBack(e, p => p is IInfraPrinter);
        }

        /// <summary>
        /// Search call back wifi.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e arg.</param>
        private void SearchCallBackWifi(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.SearchCallBack(e, p => p is IWifiInfraPrinter);
        }

        /// <summary>
        /// Search call back wired.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e arg.</param>
        private void SearchCallBackWired(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.SearchCallBack(e, p => p is IWiredInfraPrinter);
        }

        private bool SearchTargetNetworkPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter, Task<bool> task)
        {
            if (printer == null)
            {
                throw new ArgumentNullException("printer");
            }

            var searchTask = task;
            // Polls every 10 ms until the search task finishes, with one last pass after it has
            // finished; each pass copies the current list, because callbacks on other threads add
            // to it while this loop reads.
            var isSearchCompleted = false;
            while (!isSearchCompleted)
            {
                isSearchCompleted = searchTask.IsCompleted;
                List<IPrinter> tempPrinters;
                lock (this.detectedPrinters)
                {
                    tempPrinters = new List<IPrinter>(this.detectedPrinters);
                }

                foreach (var item in tempPrinters)
                {
                    if (!printer.IsSamePrinter(item))
                    {
                        continue;
                    }

                    // A null filter accepts any IsSamePrinter match; otherwise the item is passed
                    // as IInfraPrinter, which is null for printers that do not implement it.
                    if (filter == null || filter(item as IInfraPrinter))
                    {
                        // On a match the caller's printer is replaced by the found instance and
                        // the method returns at once, leaving the search task running in the
                        // background.
                        printer = item;
                        return true;
                    }
                }

                Thread.Sleep(10);
            }

            // Reached once the task has completed without a match in any poll, the last included.
            return false;
        }

        #endregion Private Method
    }
}
