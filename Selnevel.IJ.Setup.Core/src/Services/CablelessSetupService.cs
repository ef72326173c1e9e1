/*
 * Drives a cableless printer setup through native wrappers. It lists network adapters and scans
 * Wi-Fi networks, reporting each access point or printer found through the callback properties. It
 * then joins the chosen adapter to the printer's own network, has the printer search for access
 * points, writes the home network's mode, SSID, security and passphrase to the printer, and
 * disconnects. Callers run a search first, then InitializeCls to store the adapter, the prior
 * access point and the printer, then ConnectClsPrinter, which records the printer IPv4 address
 * that every later GetInfo, SetInfo and search call uses. The printer's supported band is read
 * once from the printer and cached, and every band check compares against that cached value.
 */
namespace Selnevel.IJ.Setup.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Selnevel.IJ.Setup.Core.Factories;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.IJ.Common.Utility;

    /// <summary>
    /// Class of CablelessSetupService
    /// </summary>
    public class CablelessSetupService : ServiceBase, ICablelessSetupService
    {
        /// <summary>
        /// DOT11_INFRA mode
        /// This value is defined in constants.h
        /// </summary>
        private static readonly int DOT11MODE_INFRA = 4;

        /// <summary>
        /// DHCP ON
        /// This value is defined in constants.h
        /// </summary>
        private static readonly int DHCP_ON = 1;

        /// <summary>
        /// IPV6 ON
        /// This value is defined in constants.h
        /// </summary>
        private static readonly int IPV6_ON = 1;

        /// <summary>
        /// Infrastructure authentication "unknown"
        /// This value is defined in CNWDLG.h
        /// </summary>
        private const int AUTH_UNKNOWN = -1;

        /// <summary>
        /// Infrastructure authentication "None"
        /// This value is defined in CNWDLG.h
        /// </summary>
        private const int AUTH_NONE = 3;

        /// <summary>
        /// Infrastructure authentication "WPA2MIX-PSK"
        /// This value is defined in CNWDLG.h
        /// </summary>
        private const int AUTH_WPA2MIX_PSK = 11;

        /// <summary>
        /// Infrastructure authentication "WPA3-SAE"
        /// This value is defined in CNWDLG.h
        /// </summary>
        private const int AUTH_WPA3_SAE = 15;

        /// <summary>
        /// Infrastructure authentication "WPA2/WPA3-MIX"
        /// This value is defined in CNWDLG.h
        /// </summary>
        private const int AUTH_WPA2_WPA3MIX_PSK = 17;

        /// <summary>
        /// The size of the pass "WPA2MIX-PSK" passphrase.
        /// This value is defined in slexec.h
        /// </summary>
        private const int CNWIDSS_WPA2_PASS_SIZE = 65;

        /// <summary>
        /// The size of the pass "WPA3-SAE" passphrase.
        /// This value is defined in slexec.h
        /// </summary>
        private const int CNWIDSS_WPA3_PASS_SIZE = 256;

        /// <summary>
        /// CnwidifWrapper
        /// </summary>
        private readonly ICnwidifWrapper cnwidifWrapper;

        /// <summary>
        /// CnwidssWrapper
        /// </summary>
        private readonly ICnwidssWrapper cnwidssWrapper;

        /// <summary>
        /// CnwwapiWrapper
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// variable: frequencyOfPrinter
        /// </summary>
        private SupportFrequencyBand frequencyOfPrinter = SupportFrequencyBand.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="CablelessSetupService" /> class.
        /// </summary>
        /// <param name="dllWrapperList">dllWrapper list</param>
        public CablelessSetupService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Each wrapper is the first list entry that implements its interface; the 'as' cast
            // leaves null when none is present, and the reference is then replaced by the result
            // of CreateAutoLogger, so later calls go through that result.
            this.cnwidifWrapper = dllWrapperList.FirstOrDefault(d => d is ICnwidifWrapper) as ICnwidifWrapper;
            this.cnwidifWrapper = LoggerFactory.CreateAutoLogger(this.cnwidifWrapper);

            this.cnwidssWrapper = dllWrapperList.FirstOrDefault(d => d is ICnwidssWrapper) as ICnwidssWrapper;
            this.cnwidssWrapper = LoggerFactory.CreateAutoLogger(this.cnwidssWrapper);

            this.cnwwapiWrapper = dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper;
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger(this.cnwwapiWrapper);
        }

        /// <summary>
        /// Gets or sets TargetClsPrinter
        /// </summary>
        public IClsPrinter TargetClsPrinter
        {
            // Set by InitializeCls and given its IPv4 address by ConnectClsPrinter;
            // FrequencyOfPrinter, the search methods and SendInfraInfoToPrinter dereference it
            // without a null check, so it must be set before they run.
            get; set;
        }

        /// <summary>
        /// Gets or sets callBack action of SearchClsAndAps
        /// </summary>
        public Action<IPrinter> SearchClsCallBackAction
        {
            // Invoked directly by SearchAllApAndClsPrinters for every scanned entry that
            // PrinterFactory turns into a printer, so it must be assigned before SearchClsAndAps
            // is called.
            get; set;
        }

        /// <summary>
        /// Gets or sets callBack action of GetAllNics
        /// </summary>
        public Action<INic> GetNicInfoCallBackAction
        {
            // Invoked for every adapter that GetAllNics builds, before its null filter, so it also
            // runs for SearchClsAndAps, SearchTargetAp and ClsConnectionCheck and must be assigned
            // before any of them.
            get; set;
        }

        /// <summary>
        /// Gets or sets callBack action of SearchAllApAndClsPrinters.
        /// This callBack used for FullApSearch and GetNicInfo
        /// </summary>
        public Action<IAccessPoint> SearchApCallBackAction
        {
            // Receives each newly seen access point that PrinterFactory does not treat as a
            // printer during SearchAllApAndClsPrinters.
            get; set;
        }

        /// <summary>
        /// Gets or sets callBack action of ApSearchWithParams
        /// </summary>
        public Action<IAccessPoint> SearchApByPrinterCallBackAction
        {
            // Receives one access point per entry of the printer's own search result list, built
            // in GetApSearchResult after DesignatedAPSearch or FullApSearch.
            get; set;
        }

        /// <summary>
        /// Gets FrequencyOfPrinter
        /// </summary>
        public SupportFrequencyBand FrequencyOfPrinter
        {
            get
            {
                // The band is read from the printer only while the cache is still Empty; a failed
                // read or an undefined enum value leaves it Empty, so the next access retries, and
                // once a non-Empty value is stored the printer is not queried again.
                if (this.frequencyOfPrinter == SupportFrequencyBand.Empty && this.cnwidssWrapper != null)
                {
                    var frequencyInfo = default(ICnwidssSetupProtocolInfo);

                    // The out type selects the protocol-info overload of GetInfo; a zero result
                    // counts as success, and Enum.IsDefined rejects codes outside
                    // SupportFrequencyBand before the cast. Without ExecuteClsNic the adapter
                    // index falls back to 0.
                    if (this.cnwidssWrapper.GetInfo(this.TargetClsPrinter.IPv4AddressStr, this.TargetClsPrinter.MacAddress, (uint)(this.ExecuteClsNic?.NicIndex ?? 0), out frequencyInfo) is var result && result == 0
                                 && Enum.IsDefined(typeof(SupportFrequencyBand), frequencyInfo.Dot11InfraSupportFrequencyBand))
                    {
                        // set class variable
                        this.frequencyOfPrinter = (SupportFrequencyBand)frequencyInfo.Dot11InfraSupportFrequencyBand;

                        return this.frequencyOfPrinter;
                    }
                }

                return this.frequencyOfPrinter;
            }
        }

        /// <summary>
        /// Gets or sets ApConnectedBeforeCls
        /// Access point connected before cableless setup
        /// </summary>
        public IAccessPoint ApConnectedBeforeCls { get; set; }

        /// <summary>
        /// Gets or sets NicIE used to ExecuteCLS
        /// </summary>
        private INic ExecuteClsNic { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether SupportApSearchWithParams
        /// </summary>
        private bool? IsSupportApSearchWithParams { get; set; }

        /// <summary>
        /// SearchClsAndAps
        /// </summary>
        /// <returns>true: success, fase: failed</returns>
        public bool SearchClsAndAps()
        {
            // GetAllNics also fires GetNicInfoCallBackAction for every adapter found, so callers
            // receive the adapter list even when this method returns false.
            var allNics = this.GetAllNics();

            // executeClsNic exist
            if (allNics.ToList().Exists(n => n.IsConnected))
            {
                // The scan runs only when at least one adapter reports IsConnected; for example,
                // two adapters that are both disconnected skip the scan, and the method returns
                // false without any access point or printer callback.
                this.SearchAllApAndClsPrinters(allNics);
                return true;
            }

            // executeClsNic not exist
            else
            {
                return false;
            }
        }

        /// <summary>
        /// GetAllNics
        /// </summary>
        /// <returns>return available NICIE list</returns>
        public IEnumerable<INic> GetAllNics()
        {
            // Returns an empty list, with no callback, when the interface wrapper is missing; a
            // null list from GetIfInfo gives the same empty result.
            var nicList = new List<INic>();

            // wrapper not exist
            if (this.cnwidifWrapper == null)
            {
                return nicList;
            }

            var nicInfoList = default(List<ICnwidifIfInfo>);
            this.cnwidifWrapper.GetIfInfo(out nicInfoList);

            if (nicInfoList != null)
            {
                var dataAdapterList = default(List<ICnwwapiNicInfo>);
                // Adapter data from this second query supplies the connection flag only for
                // non-WLAN interfaces; WLAN interfaces always pass false to NicFactory.
                this.cnwwapiWrapper.CnwwapiGetAdaptersInfo(out dataAdapterList);

                foreach (var nicInfo in nicInfoList)
                {
                    var isConnected = false;

                    // if nic is not WLAN, apply cnwwapibase.dll API
                    if (!nicInfo.IsWlan && dataAdapterList != null)
                    {
                        foreach (var dataAdapter in dataAdapterList)
                        {
                            // There is no break: if several entries share the index, the IsConnect
                            // of the last one is kept; with no match the flag stays false.
                            if (dataAdapter.NicIndex == nicInfo.IfIndex)
                            {
                                isConnected = dataAdapter.IsConnect;
                            }
                        }
                    }

                    // create Nic
                    var nic = NicFactory.CreateNic(nicInfo, isConnected);
                    // The callback runs before the null check, so it receives null when NicFactory
                    // cannot build an adapter; only non-null adapters are returned.
                    this.GetNicInfoCallBackAction.Invoke(nic);

                    if (nic != null)
                    {
                        nicList.Add(nic);
                    }
                }
            }

            return nicList;
        }

        /// <summary>
        /// Check mismatch between execute printer frequency band with detected access point
        /// </summary>
        /// <param name="apList">AP list</param>
        /// <returns>
        /// true: mismatch frequency band
        /// </returns>
        public bool IsMismatchFrequency(List<IAccessPoint> apList)
        {
            if (apList == null)
            {
                throw new ArgumentNullException(nameof(apList));
            }

            // True only when no access point is on a band the printer supports, so an empty list
            // yields true, and while FrequencyOfPrinter is still Empty every list yields true.
            // Example: a 2.4 GHz-only printer with two 5 GHz APs gives true; adding one 2.4 GHz AP
            // gives false.
            return apList.All(ap => !this.IsMatchFrequency(ap.Frequency));
        }

        /// <summary>
        /// connect CLS printer
        /// </summary>
        /// <returns>true: success, false: failed</returns>
        public bool ConnectClsPrinter()
        {
            // The printer's own SSID and MAC identify the network to join on the adapter stored by
            // InitializeCls, which must have run first because ExecuteClsNic is dereferenced.
            var accessPoint = this.TargetClsPrinter;

            if (accessPoint == null || this.cnwidssWrapper == null)
            {
                return false;
            }

            string ipv4Address;
            var error = this.cnwidssWrapper.ConnectCLS((int)this.ExecuteClsNic.NicIndex, accessPoint.Ssid, accessPoint.MacAddress, out ipv4Address);

            if (error != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            // The address returned by ConnectCLS is stored on the printer object, and every later
            // GetInfo, SetInfo and search call reaches the printer through it; on failure the
            // previous address is left untouched.
            this.TargetClsPrinter.IPv4AddressStr = ipv4Address;

            return true;
        }

        /// <summary>
        /// Initialize CLS setup
        /// </summary>
        /// <param name="executeClsNic">NIC used to ExecuteCLS</param>
        /// <param name="apConnectedBeforeCls">AccessPoint connected before CLS</param>
        /// <param name="clsPrinter">Printer</param>
        /// <returns>true: successed to initialize, false: failed to initialize</returns>
        public bool InitializeCls(INic executeClsNic, IAccessPoint apConnectedBeforeCls, IClsPrinter clsPrinter)
        {
            // A null adapter throws, whereas a missing setup wrapper only returns false and leaves
            // the stored adapter, access point and printer unchanged.
            if (executeClsNic == null)
            {
                throw new ArgumentNullException(nameof(executeClsNic));
            }

            if (this.cnwidssWrapper == null)
            {
                return false;
            }

            // Set value
            this.ExecuteClsNic = executeClsNic;
            // Both of these may be null: a null prior AP makes ConnectApForPasswordCheck skip its
            // restore step and makes DisconnectClsAndReconnectAp report DisconnectionSuccess, and
            // a null printer makes ConnectClsPrinter return false.
            this.ApConnectedBeforeCls = apConnectedBeforeCls;
            this.TargetClsPrinter = clsPrinter;

            return true;
        }

        /// <summary>
        /// Apply Designate AP search
        /// </summary>
        /// <param name="targetAp">search designated access point</param>
        /// <returns>AP search result</returns>
        public CLSApSearchResult DesignatedAPSearch(IAccessPoint targetAp)
        {
            if (targetAp == null)
            {
                throw new ArgumentNullException(nameof(targetAp));
            }

            // Only an explicit false, learned from an earlier ApSearchWithParams call,
            // short-circuits; null means support is not yet known, so the search is attempted.
            if (this.IsSupportApSearchWithParams == false)
            {
                return CLSApSearchResult.NotSupportSearchWithParams;
            }

            // The band check runs before any search traffic, so a 5 GHz target against a 2.4
            // GHz-only printer returns NotSupportFrequency at once; reading FrequencyOfPrinter
            // here may itself query the printer once.
            if (!this.IsMatchFrequency(targetAp.Frequency))
            {
                return CLSApSearchResult.NotSupportFrequency;
            }

            // A NotSupportSearchWithParams or Failed result from the search is returned as is;
            // only on Success are the printer's results read back and passed to
            // SearchApByPrinterCallBackAction.
            var searchResult = this.ApSearchWithParams(targetAp);

            if (searchResult != CLSApSearchResult.Success)
            {
                return searchResult;
            }

            return this.GetApSearchResult() ? CLSApSearchResult.Success : CLSApSearchResult.Failed;
        }

        /// <summary>
        /// Apply Full AP search
        /// </summary>
        /// <returns>
        /// true: Success
        /// false: Failed
        /// </returns>
        public bool FullApSearch()
        {
            // When support is already known to be false, the parameterised search is skipped and
            // the printer's existing results are read; otherwise a full search runs with no SSID
            // or channel. Only Failed stops here, so a NotSupportSearchWithParams answer still
            // goes on to read results.
            if (this.IsSupportApSearchWithParams != false && this.ApSearchWithParams(null) == CLSApSearchResult.Failed)
            {
                return false;
            }

            return this.GetApSearchResult();
        }

        /// <summary>
        /// Send Infra info to printer
        /// </summary>
        /// <param name="targetAp">targetAp</param>
        /// <param name="detectApByPrinter">apList detected by printer</param>
        /// <returns>CLSEventCode</returns>
        public CLSProcessResult SendInfraInfoToPrinter(IAccessPoint targetAp, IAccessPoint detectApByPrinter)
        {
            // Both access points are required: targetAp supplies the SSID and password, and
            // detectApByPrinter supplies the authentication, encryption and channel as the printer
            // saw them.
            if (targetAp == null)
            {
                throw new ArgumentNullException(nameof(targetAp));
            }

            if (detectApByPrinter == null)
            {
                throw new ArgumentNullException(nameof(detectApByPrinter));
            }

            if (this.cnwidssWrapper == null)
            {
                return CLSProcessResult.CommunicationFailed;
            }

            var cnwidssError = default(CnwidssError);
            var infraInfo = default(ICnwidssSetupInfraInfo);
            // The current infrastructure settings are read first through the infra-info overload
            // of GetInfo, so fields that SetSendInfraInfo does not touch are sent back by SetInfo
            // exactly as read.
            cnwidssError = this.cnwidssWrapper.GetInfo(this.TargetClsPrinter.IPv4AddressStr, this.TargetClsPrinter.MacAddress, (uint)(this.ExecuteClsNic?.NicIndex ?? 0), out infraInfo);
            if (cnwidssError != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS || infraInfo == null)
            {
                return CLSProcessResult.CommunicationFailed;
            }

            // SetSendInfraInfo edits the same infraInfo object in place before it is written.
            if (!this.SetSendInfraInfo(targetAp, detectApByPrinter, ref infraInfo))
            {
                return CLSProcessResult.CommunicationFailed;
            }

            // The third argument is passed as 0, and the adapter index falls back to 0 without
            // ExecuteClsNic; only a success code maps to SendApInfoSuccess, and every other code
            // maps to CommunicationFailed.
            cnwidssError = this.cnwidssWrapper.SetInfo(this.TargetClsPrinter.IPv4AddressStr, this.TargetClsPrinter.MacAddress, 0, infraInfo, (uint)(this.ExecuteClsNic?.NicIndex ?? 0));
            if (cnwidssError == CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                return CLSProcessResult.SendApInfoSuccess;
            }

            return CLSProcessResult.CommunicationFailed;
        }

        /// <summary>
        /// disconnect CLS printer and reconnect AP
        /// </summary>
        /// <returns>
        /// CLSDisconnectResult.DiconnectionFailed: disconnect CLS printer failed
        /// CLSDisconnectResult.ReconnectApFailed: reconnect AP failed
        /// CLSDisconnectResult.DisconnectionSuccess: disconnect CLS printer success and reconnect AP not required
        /// CLSDisconnectResult.ReconnectApSuccess: disconnect CLS printer success and reconnect AP success
        /// </returns>
        public CLSDisconnectResult DisconnectClsAndReconnectAp()
        {
            // Without the setup wrapper nothing can be disconnected, so the failure code is
            // returned before ApConnectedBeforeCls is examined.
            if (this.cnwidssWrapper == null)
            {
                return CLSDisconnectResult.DiconnectionFailed;
            }

            // With an access point recorded from before setup, a failed disconnect is reported as
            // ReconnectApFailed.
            if (this.cnwidssWrapper.DisConnectCLS() != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                if (this.ApConnectedBeforeCls != null)
                {
                    return CLSDisconnectResult.ReconnectApFailed;
                }

                return CLSDisconnectResult.DiconnectionFailed;
            }

            // With no earlier access point there is nothing to rejoin, so the plain disconnection
            // result is returned.
            if (this.ApConnectedBeforeCls == null)
            {
                return CLSDisconnectResult.DisconnectionSuccess;
            }

            return CLSDisconnectResult.ReconnectApSuccess;
        }

        /// <summary>
        /// search target AP from all NIC
        /// </summary>
        /// <param name="accessPoint">searchTarget</param>
        /// <returns>true: success, false: failed</returns>
        public bool SearchTargetAp(IAccessPoint accessPoint)
        {
            // Every adapter from GetAllNics is scanned, which also fires GetNicInfoCallBackAction
            // once for each adapter.
            if (accessPoint == null)
            {
                throw new ArgumentNullException(nameof(accessPoint));
            }

            foreach (var nic in this.GetAllNics())
            {
                var apInfoList = default(List<ICnwidifApInfo>);
                // Scans this adapter for the given SSID; the first result on a band the printer
                // supports returns true, so later adapters are not scanned. A factory result of
                // null passes null to IsMatchFrequency, which counts as no match.
                this.cnwidifWrapper.GetApInfo(nic.NicIndex, accessPoint.Ssid, out apInfoList);

                if (apInfoList != null)
                {
                    foreach (var apInfo in apInfoList)
                    {
                        var access = AccessPointFactory.CreateAccessPoint(apInfo, null, nic);
                        if (this.IsMatchFrequency(access?.Frequency))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// check CLS connection status
        /// </summary>
        /// <returns>
        /// true: Connected this CLS printer
        /// false: Not connected this CLS printer
        /// </returns>
        public bool ClsConnectionCheck()
        {
            // Only the SSID is compared: the printer counts as connected when the current SSID of
            // any adapter equals it, whatever the MAC; a null printer gives false.
            var accessPoint = this.TargetClsPrinter;

            if (accessPoint != null)
            {
                foreach (var nic in this.GetAllNics())
                {
                    if (nic.ConnectSsid == accessPoint.Ssid)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// check CLS existence
        /// </summary>
        /// <returns>
        /// true: Printer SSID found
        /// false: Printer SSID not found
        /// </returns>
        public bool ClsExistenceCheck()
        {
            // Scans the setup adapter for the printer's SSID and needs both a positive return code
            // and a list; the printer exists only if one result has exactly the stored MAC string,
            // so a difference in letter case counts as absent.
            var connectApResult = this.cnwidifWrapper.GetApInfo(this.ExecuteClsNic.NicIndex, this.TargetClsPrinter.Ssid, out var apInfoList);

            if (apInfoList != null && connectApResult > 0)
            {
                foreach (var ap in apInfoList)
                {
                    IAccessPoint accessPoint = AccessPointFactory.CreateAccessPoint(ap, null, this.ExecuteClsNic);
                    if (accessPoint.MacAddress == this.TargetClsPrinter.MacAddress)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Connect AP, Get IP address via DHCP, connect CLS for check password
        /// </summary>
        /// <param name="accessPoint">AP target</param>
        /// <param name="apPassword">AP password</param>
        /// <returns>
        /// True: Succeeded in AP connection, Succeeded in DHCP, Succeeded in CLS connection
        /// False: Otherwise
        /// </returns>
        /// <exception cref="ArgumentNullException">accessPoint is null</exception>
        /// <exception cref="ArgumentException">apPassword is empty</exception>
        public bool ConnectApForPasswordCheck(IAccessPoint accessPoint, string apPassword)
        {
            // A null access point or an empty password throws; a missing interface wrapper returns
            // false without touching the connection.
            if (accessPoint == null)
            {
                throw new ArgumentNullException(nameof(accessPoint));
            }

            if (string.IsNullOrEmpty(apPassword))
            {
                throw new ArgumentException($"IsNullOrEmpty({nameof(apPassword)})", nameof(apPassword));
            }

            if (this.cnwidifWrapper == null)
            {
                return false;
            }

            var nicIndex = this.ExecuteClsNic.NicIndex;
            var clsPrinter = this.TargetClsPrinter;
            // The adapter first joins the home access point with the password, and that result is
            // kept for the final return; it then rejoins the printer's network by SSID and MAC so
            // setup can continue. Example: a wrong password fails the first join, so even if the
            // rejoin and DHCP succeed the method returns false.
            var connectApResult = this.cnwidifWrapper.ConnectAp(nicIndex, accessPoint.Ssid, null, apPassword, true);
            if (this.cnwidifWrapper.ConnectAp(nicIndex, clsPrinter.Ssid, clsPrinter.MacAddress, null, true) != CnwidifError.CNWIDIF_ERROR_CODE_SUCCESS)
            {
                // If rejoining the printer fails, the adapter is pointed back at the access point
                // used before setup with its saved key, or null when it has no profile, and false
                // is returned whatever that attempt gives.
                if (this.ApConnectedBeforeCls != null)
                {
                    this.cnwidifWrapper.ConnectAp(nicIndex, this.ApConnectedBeforeCls.Ssid, null, this.ApConnectedBeforeCls.Profile?.Dot11Key, false);
                }

                return false;
            }

            // A DHCPv4 lease on the printer's network must be obtained before success can be
            // reported.
            var dhcpResult = this.cnwidifWrapper.DhcpV4LeaseObtain(nicIndex);
            if (dhcpResult != CnwidifError.CNWIDIF_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            return connectApResult == CnwidifError.CNWIDIF_ERROR_CODE_SUCCESS;
        }

        /// <summary>
        /// Connect the NIC used for CLS to an AP and get an IPv4 address via DHCP
        /// </summary>
        /// <param name="accessPoint">AP target</param>
        /// <param name="apPassword">AP password (null: the saved profile is used)</param>
        /// <param name="isTemporaryProfile">true: the profile is not kept by the OS</param>
        /// <returns>True: Succeeded in AP connection and DHCP</returns>
        public bool ConnectPCToAp(IAccessPoint accessPoint, string apPassword, bool isTemporaryProfile)
        {
            if (accessPoint == null)
            {
                throw new ArgumentNullException(nameof(accessPoint));
            }

            if (this.cnwidifWrapper == null || this.ExecuteClsNic == null)
            {
                return false;
            }

            var nicIndex = this.ExecuteClsNic.NicIndex;
            if (this.cnwidifWrapper.ConnectAp(nicIndex, accessPoint.Ssid, null, apPassword, isTemporaryProfile) != CnwidifError.CNWIDIF_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            return this.cnwidifWrapper.DhcpV4LeaseObtain(nicIndex) == CnwidifError.CNWIDIF_ERROR_CODE_SUCCESS;
        }

        /// <summary>
        /// Check password input by user
        /// </summary>
        /// <param name="authentication">authentication type of destination ap</param>
        /// <param name="apPassword">password input</param>
        /// <returns>password with correct format or not</returns>
        public bool CheckPasswordFormat(ApPassAuthentication authentication, string apPassword)
        {
            // Null or empty passwords fail for every authentication type, so the switch below
            // never sees an empty string.
            if (string.IsNullOrEmpty(apPassword))
            {
                return false;
            }

            switch (authentication)
            {
                case ApPassAuthentication.WpaEap:
                case ApPassAuthentication.WpaPsk:
                case ApPassAuthentication.Wpa2Eap:
                case ApPassAuthentication.Wpa2Psk:
                case ApPassAuthentication.WpaWpa2mixEap:
                case ApPassAuthentication.WpaWpa2mixPsk:
                    // All WPA, WPA2 and WPA/WPA2 mixed types, EAP variants included, share the
                    // rule of 8 to 64 characters.
                    return this.CheckWpaWpa2Wpa2Wpa3PasswordFormat(apPassword);

                case ApPassAuthentication.Wpa3Eap:
                case ApPassAuthentication.Wpa3192Eap:
                case ApPassAuthentication.Wpa3Sae:
                    // Pure WPA3 types use the looser rule of 1 to 127 characters.
                    return this.CheckWpa3PasswordFormat(apPassword);

                case ApPassAuthentication.Wpa2Wpa3mixEap:
                case ApPassAuthentication.Wpa2Wpa3mixPsk:
                    // The WPA2/WPA3 mixed types also use the WPA2 rule, so a 100-character
                    // passphrase accepted for Wpa3Sae is rejected here.
                    return this.CheckWpaWpa2Wpa2Wpa3PasswordFormat(apPassword);

                default:
                    // Any other value, None included, throws instead of returning false.
                    throw new ArgumentException("Invalid Authentication For [CheckPasswordFormat]", nameof(authentication));
            }
        }

        /// <summary>
        /// Check the Printer MAC address and DestinationAp MAC address.
        /// Called when the mode is CLS mode.
        /// </summary>
        /// <param name="printer">Target printer</param>
        /// <returns>True if match</returns>
        public bool CheckClsModeMacAddressMatch(IInfraPrinter printer)
        {
            // The printer here is reached by its own IP address rather than through the setup
            // connection, and a printer that is neither IPv4 nor IPv6 throws.
            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            CnwidssError cnwidssError;
            ICnwidssSetupUserDot11SetupBssid infraProfile;

            // Get printer's current connected info
            if (printer.IsIPv4Printer)
            {
                // The out type selects the BSSID overload of GetInfo, which takes no adapter
                // index; IPv6 printers use the separate IPv6 call with the same out type.
                cnwidssError = this.cnwidssWrapper.GetInfo(printer.IPAddressStr, printer.MacAddress, out infraProfile);
            }
            else if (printer.IsIPv6Printer)
            {
                cnwidssError = this.cnwidssWrapper.GetInfoByIpv6(printer.IPAddressStr, printer.MacAddress, out infraProfile);
            }
            else
            {
                throw new ArgumentException("IP種類が未定義の場合はエラー", nameof(printer));
            }

            if (cnwidssError != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            // True when the BSSID the printer reports equals the stored setup printer MAC after
            // both are upper-cased, so "aa:bb" matches "AA:BB"; if both sides are null, the
            // comparison is also true.
            if (infraProfile?.Dot11SetupBssidStr?.ToUpper(CultureInfo.CurrentCulture) == this.TargetClsPrinter?.MacAddress?.ToUpper(CultureInfo.CurrentCulture))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// check wpa,wpa2,wpa-wpa2mix,wpa2-wpa3mix password format
        /// Wpa/Wpa2: 8-64 chr
        /// </summary>
        /// <param name="apPassword">Check password</param>
        /// <returns>password with correct format or not</returns>
        private bool CheckWpaWpa2Wpa2Wpa3PasswordFormat(string apPassword)
        {
            // Length is counted in characters: 7 fails, 8 to 63 pass with any characters, and 65
            // or more fail.
            if (apPassword.Length < 8 || apPassword.Length > 64)
            {
                return false;
            }

            // A 64-character value passes only if every character is a hex digit, which
            // Uri.IsHexDigit accepts in either case; a single 'g' rejects it.
            if (apPassword.Length == 64)
            {
                foreach (var letter in apPassword)
                {
                    if (!Uri.IsHexDigit(letter))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// check wpa3, wpa3192, wpa3-sae
        /// </summary>
        /// <param name="apPassword">Check password</param>
        /// <returns>password with correct format or not</returns>
        private bool CheckWpa3PasswordFormat(string apPassword)
        {
            // Any length from 1 to 127 characters passes, and no character rules apply;
            // CheckPasswordFormat has already rejected empty input.
            if (apPassword.Length < 1 || apPassword.Length > 127)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// SearchALLApAndClsPrinters
        /// </summary>
        /// <param name="nicList">Nic list</param>
        private void SearchAllApAndClsPrinters(IEnumerable<INic> nicList)
        {
            // A null list throws, while missing wrappers end the search silently with no
            // callbacks.
            if (nicList == null)
            {
                throw new ArgumentNullException(nameof(nicList));
            }

            // wrapper not exist
            if (this.cnwidssWrapper == null || this.cnwidifWrapper == null)
            {
                return;
            }

            // allApList gathers every BSSID already reported across all adapters. The saved
            // profile list read next is matched to each AP by SSID, and the scan timeout is set to
            // 10000 milliseconds before any scan starts.
            var allApList = new List<IAccessPoint>();
            var infoExistSsidInProfileList = default(List<ICnwidssSetupProfileInfo>);

            // return profileInfoList
            this.cnwidssWrapper.EnumProfileInfo(out infoExistSsidInProfileList);

            // os specification
            // set timeout(milliseconds uint)
            this.cnwidifWrapper.SetTimeout(10000, CnwidifTimeoutCode.CNWIDIF_TIMEOUT_CODE_SCANAP);

            // in cls mode, search all access
            foreach (var nic in nicList)
            {
                // Only Wi-Fi adapters are scanned, and an empty SSID asks GetApInfo for every
                // visible network.
                if (nic.NicType == NicType.Wifi)
                {
                    var apInfoList = default(List<ICnwidifApInfo>);
                    this.cnwidifWrapper.GetApInfo(nic.NicIndex, string.Empty, out apInfoList);

                    if (apInfoList != null && apInfoList.Count > 0)
                    {
                        foreach (var apInfo in apInfoList)
                        {
                            // allApList not contain access
                            if (!allApList.Exists(a => a.MacAddress == apInfo.BssidStr))
                            {
                                // Duplicates are judged by BSSID, so an AP seen by two adapters is
                                // reported once, for the first adapter, while different BSSIDs
                                // sharing one SSID are each reported. The first saved profile with
                                // the same SSID is attached, or null if none matches.
                                var ap = AccessPointFactory.CreateAccessPoint(apInfo, infoExistSsidInProfileList?.FirstOrDefault(p => p.Dot11Ssid == apInfo.SsidStr), nic);

                                if (null != ap)
                                {
                                    // The AP is marked connected when the current SSID of any
                                    // adapter equals its SSID, so every BSSID of that SSID gets
                                    // the flag.
                                    ap.IsConnected = nicList.ToList().Exists(n => ap.Ssid == n.ConnectSsid);

                                    allApList.Add(ap);

                                    // A non-null result from PrinterFactory goes to
                                    // SearchClsCallBackAction; otherwise the AP itself goes to
                                    // SearchApCallBackAction, so each new BSSID triggers exactly
                                    // one of the two callbacks.
                                    var printer = PrinterFactory.CreateClsPrinter(ap);
                                    if (null == printer)
                                    {
                                        // invoke search AP callback
                                        this.SearchApCallBackAction.Invoke(ap);
                                    }
                                    else
                                    {
                                        // invoke search printer callback
                                        this.SearchClsCallBackAction.Invoke(printer);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Check frequency
        /// </summary>
        /// <param name="frequency">Check frequency</param>
        /// <returns>return frequency result</returns>
        private bool IsMatchFrequency(WifiFrequencyBand? frequency)
        {
            // A null band, such as the one passed when the factory could not build an AP, never
            // matches.
            if (frequency is null)
            {
                return false;
            }

            // Only printers reporting dual band, 2.4 GHz or 5 GHz can match, and Empty or any
            // other value gives false. Example: a _24GHz printer with a _5GHz AP gives false,
            // while a _24_5GHz printer accepts both bands.
            switch (this.FrequencyOfPrinter)
            {
                case SupportFrequencyBand._24_5GHz:
                    return frequency == WifiFrequencyBand._24GHz || frequency == WifiFrequencyBand._5GHz;
                case SupportFrequencyBand._24GHz:
                    return frequency == WifiFrequencyBand._24GHz;
                case SupportFrequencyBand._5GHz:
                    return frequency == WifiFrequencyBand._5GHz;
                default:
                    return false;
            }
        }

        /// <summary>
        /// SetSendInfraInfo
        /// </summary>
        /// <param name="targetAp">targetAP</param>
        /// <param name="detectApByPrinter">all apList</param>
        /// <param name="infraInfo">Send Infra Info</param>
        /// <returns>set result</returns>
        private bool SetSendInfraInfo(IAccessPoint targetAp, IAccessPoint detectApByPrinter, ref ICnwidssSetupInfraInfo infraInfo)
        {
            // Mode, DHCP and IPv6 are set from the constants; the SSID comes from the user's
            // target AP, while authentication, encryption and channel come from the AP as the
            // printer detected it.
            infraInfo.Dot11Mode = DOT11MODE_INFRA;
            infraInfo.DhcpState = DHCP_ON;
            infraInfo.Ipv6State = IPV6_ON;
            infraInfo.Dot11InfraSsid = targetAp.Ssid;
            infraInfo.Dot11InfraAuthentication = ConvertToInfraAuthentication(detectApByPrinter.Authentication);
            infraInfo.Dot11InfraEncryption = detectApByPrinter.Encryption;
            infraInfo.Dot11InfraChannel = (int)detectApByPrinter.Channel;

            // Authentication map to int failed
            if (infraInfo.Dot11InfraAuthentication == AUTH_UNKNOWN)
            {
                // An authentication that ConvertToInfraAuthentication cannot map stops here, after
                // the fields above have already been written into infraInfo.
                return false;
            }

            // get target ap's password
            string password = GetPassword(targetAp);
            // GetPassword returns null when neither a saved profile nor an entered password
            // exists; an open network (AUTH_NONE) needs none.
            if (string.IsNullOrEmpty(password) && infraInfo.Dot11InfraAuthentication != AUTH_NONE)
            {
                // there is no password for this ap
                return false;
            }

            switch (infraInfo.Dot11InfraAuthentication)
            {
                case AUTH_WPA2MIX_PSK:
                case AUTH_WPA2_WPA3MIX_PSK:
                    // WPA2-family passphrases go into the short field, which is capped at 65
                    // characters: a 70-character string keeps its first 65, and a 64-character hex
                    // key passes whole.
                    infraInfo.Dot11InfraWpaPasskey = password.Length < CNWIDSS_WPA2_PASS_SIZE ? password : password.Substring(0, CNWIDSS_WPA2_PASS_SIZE);
                    break;
                case AUTH_WPA3_SAE:
                    // WPA3-SAE passphrases go into the wide field, which is capped at 256
                    // characters, so the up to 127 characters allowed by CheckWpa3PasswordFormat
                    // pass unchanged.
                    infraInfo.Dot11InfraWpaPasskey255 = password.Length < CNWIDSS_WPA3_PASS_SIZE ? password : password.Substring(0, CNWIDSS_WPA3_PASS_SIZE);
                    break;
                case AUTH_NONE:
                    // Open networks need no passkey, so the passkey fields keep the values read by
                    // GetInfo.
                    break;
                default:
                    // Other settings are invalid
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Get target ap's password
        /// </summary>
        /// <param name="targetAp">target ap</param>
        /// <returns>saved password or inputted password</returns>
        private static string GetPassword(IAccessPoint targetAp)
        {
            // A saved profile takes precedence: when one exists, its Dot11Key is returned even if
            // the user also typed a password, and even if that key is null.
            if (targetAp.Profile == null)
            {
                // need input
                if (string.IsNullOrEmpty(targetAp.EnteredPassword))
                {
                    // An empty entered password becomes null, so callers need only one check.
                    return null;
                }

                // use inputted password
                return targetAp.EnteredPassword;
            }

            // use saved password
            return targetAp.Profile.Dot11Key;
        }

        /// <summary>
        /// ConvertToInfraAuthentication
        /// Convert expression of authentication method
        /// </summary>
        /// <param name="authentication">1.ApPassAuthentication</param>
        /// <returns>2.Int (CNWDLG.h)</returns>
        private static int ConvertToInfraAuthentication(ApPassAuthentication authentication)
        {
            // Every WPA, WPA2 and WPA/WPA2 type, EAP variants included, maps to the WPA2 mixed PSK
            // code; all pure WPA3 types map to the SAE code; both WPA2/WPA3 mixed types map to
            // their mixed code. For example, Wpa3192Eap yields AUTH_WPA3_SAE.
            if (authentication == ApPassAuthentication.None)
            {
                return AUTH_NONE;
            }

            switch (authentication)
            {
                // Authentication: None
                case ApPassAuthentication.None:
                    return AUTH_NONE;

                // WPA/WPA2
                case ApPassAuthentication.WpaEap:
                case ApPassAuthentication.WpaPsk:
                case ApPassAuthentication.Wpa2Eap:
                case ApPassAuthentication.Wpa2Psk:
                case ApPassAuthentication.WpaWpa2mixEap:
                case ApPassAuthentication.WpaWpa2mixPsk:
                    return AUTH_WPA2MIX_PSK;

                // WPA-3
                case ApPassAuthentication.Wpa3Eap:
                case ApPassAuthentication.Wpa3192Eap:
                case ApPassAuthentication.Wpa3Sae:
                    return AUTH_WPA3_SAE;

                // WPA2/WPA3
                case ApPassAuthentication.Wpa2Wpa3mixEap:
                case ApPassAuthentication.Wpa2Wpa3mixPsk:
                    return AUTH_WPA2_WPA3MIX_PSK;

                default:
                    // Unlisted values map to AUTH_UNKNOWN, which makes SetSendInfraInfo return
                    // false.
                    return AUTH_UNKNOWN;
            }
        }

        /// <summary>
        /// Apply AP search
        /// </summary>
        /// <param name="targetAp">search target access point</param>
        /// <returns>ap result</returns>
        private CLSApSearchResult ApSearchWithParams(IAccessPoint targetAp)
        {
            // A null target runs a full search with the SSID and channel passed as null; the band
            // is always the cached printer band, and the adapter index falls back to 0 without
            // ExecuteClsNic.
            if (this.cnwidssWrapper == null)
            {
                return CLSApSearchResult.Failed;
            }

            var cnwidssError = this.cnwidssWrapper.ApSearchExecuteWithParams(this.TargetClsPrinter.IPv4AddressStr, this.TargetClsPrinter.MacAddress, targetAp?.Ssid, null, (int?)targetAp?.Channel, this.FrequencyOfPrinter, (uint)(this.ExecuteClsNic?.NicIndex ?? 0));

            // NO_SUPPORT and NO_OID both mark the printer as unable to search with parameters,
            // which DesignatedAPSearch and FullApSearch read on later calls.
            if (cnwidssError == CnwidssError.CNWIDSS_ERROR_CODE_NO_SUPPORT ||
                cnwidssError == CnwidssError.CNWIDSS_ERROR_CODE_NO_OID)
            {
                this.IsSupportApSearchWithParams = false;
                return CLSApSearchResult.NotSupportSearchWithParams;
            }

            // Any other answer, even a failure, shows the command is supported, so the flag
            // becomes true before the error is checked.
            this.IsSupportApSearchWithParams = true;

            if (cnwidssError != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                return CLSApSearchResult.Failed;
            }

            return CLSApSearchResult.Success;
        }

        /// <summary>
        /// Apply GetApSearchInfoList
        /// </summary>
        /// <returns>
        /// true: Success
        /// false: Failed
        /// </returns>
        private bool GetApSearchResult()
        {
            // Reading results takes two steps: the AP-search overload of GetInfo gives the result
            // count, then GetApSearchInfoList fetches that many entries.
            if (this.cnwidssWrapper == null)
            {
                return false;
            }

            var cnwidssError = default(CnwidssError);
            var apSearchInfo = default(ICnwidssSetupApSearchInfo);
            cnwidssError = this.cnwidssWrapper.GetInfo(this.TargetClsPrinter.IPv4AddressStr, this.TargetClsPrinter.MacAddress, (uint)(this.ExecuteClsNic?.NicIndex ?? 0), out apSearchInfo);
            if (cnwidssError != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            var resultCount = apSearchInfo?.Dot11APSearchcanResultCount;
            // A missing or negative count fails; zero is allowed and requests an empty list, which
            // gives true with no callback when the list comes back non-null.
            if (resultCount == null || resultCount < 0)
            {
                return false;
            }

            var resultInfoList = default(List<ICnwidssSetupApSearchResultInfo>);
            cnwidssError = this.cnwidssWrapper.GetApSearchInfoList(this.TargetClsPrinter.IPv4AddressStr, this.TargetClsPrinter.MacAddress, (uint)resultCount, (uint)(this.ExecuteClsNic?.NicIndex ?? 0), out resultInfoList);
            if (cnwidssError != CnwidssError.CNWIDSS_ERROR_CODE_SUCCESS)
            {
                return false;
            }

            if (resultInfoList == null)
            {
                return false;
            }

            // As in the PC's own scan, each entry gets the first saved profile with its SSID.
            this.cnwidssWrapper.EnumProfileInfo(out var profileList);
            foreach (var info in resultInfoList)
            {
                // Each entry is converted and passed to SearchApByPrinterCallBackAction, which
                // must be assigned before either search method runs.
                var ap = AccessPointFactory.CreateAccessPoint(info, profileList?.FirstOrDefault(p => p.Dot11Ssid == info.Dot11Ssid));
                this.SearchApByPrinterCallBackAction.Invoke(ap);
            }

            return true;
        }
    }
}
