/*
 * Finding and connecting the printer: USB search, SNMP search of network printers (all, Wi-Fi,
 * wired, by address or host name, a given printer), the NIC state, and the cableless setup (CLS):
 * the PC joins the printer's own network, the printer searches for access points, the chosen
 * access point's settings are sent to the printer, and the PC is moved to that access point or
 * back. Every printer found goes into DetectedAllPrinters (cleared when a list search starts);
 * access points seen by the PC and by the printer are kept for the CLS checks. A search bounded by
 * a cancel token ends with what was found when the token fires, and names the searches that had
 * not finished in InCompleteSearchProcessName.
 */
namespace Selnevel.IJ.Setup.UseCase.Connection
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.Win32;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.Utility.ICrossModel;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.IUseCases;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// 接続ユースケース
    /// </summary>
    public class ConnectionUseCase : UseCaseBase, IConnectionUseCase
    {
        /// <summary>
        /// 位置情報の利用が禁止されているときの値
        /// </summary>
        private const string LocationConsentDeny = "Deny";

        private readonly ICablelessSetupService cablelessSetupService;

        private readonly ISnmpLanSearchService snmpLanSearchService;

        private readonly IUsbSearchService usbSearchService;

        private readonly IWebManualService webManualService;

        /// <summary>
        /// Lock for DetectedAllPrinters. The USB, network and CLS searches run on separate tasks,
        /// and their callbacks add printers from those threads.
        /// </summary>
        private readonly object detectedPrintersSyncObject = new object();

        /// <summary>
        /// PCが検出したAP (プリンタのSSIDは除く)
        /// </summary>
        private readonly List<IAccessPoint> apsDetectedByPC = new List<IAccessPoint>();

        /// <summary>
        /// 最後に見つかったUSBプリンタ
        /// </summary>
        private IPrinter lastUsbPrinter;

        /// <summary>
        /// CLS前にPCが接続していたAP
        /// </summary>
        private IAccessPoint apConnectedBeforeCls;

        /// <summary>
        /// プリンタに設定を送ったAP
        /// </summary>
        private IAccessPoint apSelectedForCls;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionUseCase"/> class.
        /// </summary>
        /// <param name="serviceList">サービス一覧</param>
        public ConnectionUseCase(IEnumerable<object> serviceList)
            : base(serviceList)
        {
            this.cablelessSetupService = this.ExtractService(typeof(ICablelessSetupService)) as ICablelessSetupService;
            this.snmpLanSearchService = this.ExtractService(typeof(ISnmpLanSearchService)) as ISnmpLanSearchService;
            this.usbSearchService = this.ExtractService(typeof(IUsbSearchService)) as IUsbSearchService;
            this.webManualService = this.ExtractService(typeof(IWebManualService)) as IWebManualService;

            // The CLS service calls all four callbacks without a null check. The NIC callback is
            // not needed here: CheckNicState keeps the list GetAllNics returns.
            this.cablelessSetupService.SearchClsCallBackAction = this.AddDetectedPrinter;
            this.cablelessSetupService.GetNicInfoCallBackAction = nic => { };
            // apsDetectedByPC is cleared only by the two searches that start a CLS AP search.
            // CheckExecutableCLS and ConnectAndApSearchByPrinter read whatever it holds at that
            // point.
            this.cablelessSetupService.SearchApCallBackAction = ap => this.apsDetectedByPC.Add(ap);
            // ConnectAndApSearchByPrinter reads this list right after FullApSearch, and
            // SendApInfoToPrinter reads it right after DesignatedAPSearch. Both therefore depend
            // on those service calls filling it through this callback before they return.
            this.cablelessSetupService.SearchApByPrinterCallBackAction = ap => this.ApsDetectedByPrinter.Add(ap);
            this.snmpLanSearchService.SearchCallBackAction = this.AddDetectedPrinter;
            // The USB callback keeps the last printer it was given. SearchTargetUsbPrinter uses
            // that to hand back the printer object the USB search produced.
            this.usbSearchService.SearchCallBackAction = printer =>
            {
                this.lastUsbPrinter = printer;
                this.AddDetectedPrinter(printer);
            };
        }

        /// <summary>
        /// Add and Clear go through the lock. Because adds come from search tasks, the collection's
        /// change events are raised on those worker threads.
        /// </summary>
        public ObservableCollection<IPrinter> DetectedAllPrinters { get; } = new ObservableCollection<IPrinter>();

        /// <summary>
        /// CheckNicState replaces this list as a whole, and CheckExecutableCLS calls it every time,
        /// so the list reflects the last check.
        /// </summary>
        public List<INic> AllNics { get; private set; } = new List<INic>();

        public List<IAccessPoint> ApsDetectedByPrinter { get; } = new List<IAccessPoint>();

        /// <summary>
        /// Empty unless the last WaitSearches was cancelled. Then it holds the comma-joined keys of
        /// the searches still running, such as "network,cls".
        /// </summary>
        public string InCompleteSearchProcessName { get; private set; } = string.Empty;

        /// <summary>
        /// This flag and IsMismatchFrequency are reset by every ConnectAndApSearchByPrinter. They
        /// become true only when that call reaches the end with a pre-CLS access point.
        /// </summary>
        public bool HasDetectedTargetApByPrinter { get; private set; }

        public bool IsMismatchFrequency { get; private set; }

        /// <summary>
        /// CLS後のプリンタ再起動の要否 (どのサービスも返さないため不明のまま)
        /// </summary>
        public bool? IsNeedRebootClsPrinter { get; private set; }

        /// <summary>
        /// CLS接続したプリンタの初期設定状態 (どのサービスも返さないため不明のまま)
        /// </summary>
        public bool? IsInitSetupStateViaCLSConnection { get; private set; }

        public IUsageInfo IsGetSuccessfulPW { get; } = new UsageInfo(nameof(IsGetSuccessfulPW));

        public void CheckNicState()
        {
            // ToList takes a snapshot, so later changes the service makes do not show here until
            // the next check.
            this.AllNics = this.cablelessSetupService.GetAllNics().ToList();
        }

        /// <summary>
        /// USB・ネットワーク・CLSのプリンタとAPを同時に検索する
        /// </summary>
        public SearchResult SearchAllPrintersAndAps(CancellationTokenSource cancelToken)
        {
            // Both lists are cleared before any task starts, so results from an earlier search are
            // not mixed in with this one.
            this.ResetDetectedPrinters();
            this.apsDetectedByPC.Clear();
            // The keys are the names reported in InCompleteSearchProcessName. The USB and CLS
            // calls are wrapped in Task.Run so all three run at once. The network search is used
            // as the Task it returns.
            var searches = new Dictionary<string, Task>
            {
                { "usb", Task.Run(() => this.usbSearchService.SearchUsbPrinters()) },
                { "network", this.snmpLanSearchService.SearchInfraPrintersAsync() },
                { "cls", Task.Run(() => this.cablelessSetupService.SearchClsAndAps()) },
            };
            return this.WaitSearches(searches, cancelToken);
        }

        public SearchResult SearchClsPrintersAndAps(CancellationTokenSource cancelToken)
        {
            this.ResetDetectedPrinters();
            this.apsDetectedByPC.Clear();
            return this.WaitSearches(new Dictionary<string, Task> { { "cls", Task.Run(() => this.cablelessSetupService.SearchClsAndAps()) } }, cancelToken);
        }

        public SearchResult SearchWifiLanPrinters(CancellationTokenSource cancelToken)
        {
            this.ResetDetectedPrinters();
            // No access point search runs here, so apsDetectedByPC keeps its earlier contents.
            return this.WaitSearches(new Dictionary<string, Task> { { "network", this.snmpLanSearchService.SearchWifiInfraPrintersAsync() } }, cancelToken);
        }

        public SearchResult SearchWiredLanPrinters(CancellationTokenSource cancelToken)
        {
            this.ResetDetectedPrinters();
            return this.WaitSearches(new Dictionary<string, Task> { { "network", this.snmpLanSearchService.SearchWiredInfraPrintersAsync() } }, cancelToken);
        }

        public SearchResult SearchUsbPrinters()
        {
            this.ResetDetectedPrinters();
            // This search takes no cancel token and blocks until the service returns. The count
            // then holds whatever the callback added during the call.
            this.usbSearchService.SearchUsbPrinters();
            return this.DetectedAllPrinters.Count > 0 ? SearchResult.detected : SearchResult.notDetected;
        }

        /// <summary>
        /// 指定のプリンタをUSBで探す。見つかればUSBプリンタに置き換える
        /// </summary>
        public bool SearchTargetUsbPrinter(ref IPrinter printer)
        {
            // Cleared first so that a printer left from an earlier USB search can never be handed
            // back. This relies on the service firing the callback before it returns true.
            this.lastUsbPrinter = null;
            if (!this.usbSearchService.SearchTargetUsbPrinter(printer))
            {
                return false;
            }

            // The caller's printer object, which may be a network printer, is replaced by the USB
            // printer object.
            printer = this.lastUsbPrinter;
            return true;
        }

        public bool SearchTargetWifiLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter = null)
        {
            return this.snmpLanSearchService.SearchTargetWifiLanPrinter(ref printer, filter);
        }

        public bool SearchTargetWiredLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter = null)
        {
            return this.snmpLanSearchService.SearchTargetWiredLanPrinter(ref printer, filter);
        }

        /// <summary>
        /// CLSで設定したプリンタを無線LANで探す (プリンタがCLSで使ったMACアドレスを返すものに限る)
        /// </summary>
        public bool SearchTargetWifiLanPrinterAfterCLS(ref IPrinter printer)
        {
            // The method group CheckClsModeMacAddressMatch is passed as the
            // Predicate<IInfraPrinter> filter, so only printers it accepts count as found.
            return this.snmpLanSearchService.SearchTargetWifiLanPrinter(ref printer, this.cablelessSetupService.CheckClsModeMacAddressMatch);
        }

        public bool SearchPrinterByIpAddress(IPAddress ipAddress, out IPrinter printer)
        {
            // The list is cleared, but the result comes back through printer: null means no
            // printer answered at that address.
            this.ResetDetectedPrinters();
            printer = this.snmpLanSearchService.SearchInfraPrinterByIp(ipAddress);
            return printer != null;
        }

        public bool SearchPrinterByHostName(string hostName, out IPrinter printer)
        {
            this.ResetDetectedPrinters();
            printer = this.snmpLanSearchService.SearchInfraPrinterByHost(hostName);
            return printer != null;
        }

        /// <summary>
        /// 自動でCLSを実行できるか (APに接続中の無線NICが必要)
        /// </summary>
        public CLSInductionResult CheckExecutableAutoCLS(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls)
        {
            return this.CheckExecutableCLS(true, out executeClsNic, out apConnectedBeforeCls);
        }

        /// <summary>
        /// 手動でCLSを実行できるか (有効な無線NICが必要)
        /// </summary>
        public CLSInductionResult CheckExecutableManualCLS(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls)
        {
            return this.CheckExecutableCLS(false, out executeClsNic, out apConnectedBeforeCls);
        }

        /// <summary>
        /// CLSプリンタに接続し、プリンタにAPを検索させる
        /// </summary>
        public CLSProcessResult ConnectAndApSearchByPrinter(INic executeClsNic, IAccessPoint apConnectedBeforeCls, IClsPrinter clsPrinter)
        {
            // The CLS state is reset before any step can fail, so a failure return never leaves
            // results from an earlier run. The pre-CLS access point is stored even on failure,
            // because SendApInfoToPrinter and ReturnPCSsidToOriginalInCls read the field.
            this.ApsDetectedByPrinter.Clear();
            this.HasDetectedTargetApByPrinter = false;
            this.IsMismatchFrequency = false;
            this.apConnectedBeforeCls = apConnectedBeforeCls;
            // A null NIC or printer returns StartupFail without calling the service. The steps
            // that follow run only when the previous one succeeded, so the result names the first
            // step that failed.
            if (executeClsNic == null || clsPrinter == null || !this.cablelessSetupService.InitializeCls(executeClsNic, apConnectedBeforeCls, clsPrinter))
            {
                return CLSProcessResult.StartupFail;
            }

            if (!this.cablelessSetupService.ConnectClsPrinter())
            {
                return CLSProcessResult.ConnectionFail;
            }

            if (!this.cablelessSetupService.FullApSearch())
            {
                return CLSProcessResult.ApSsidSearchFail;
            }

            // Without a pre-CLS access point, as with manual CLS on an idle NIC, both flags stay
            // false.
            if (apConnectedBeforeCls != null)
            {
                // Matching is by SSID alone. For example, if the PC was on "HomeAP" and the
                // printer's search also saw "HomeAP", the flag is true.
                this.HasDetectedTargetApByPrinter = this.ApsDetectedByPrinter.Exists(ap => ap.Ssid == apConnectedBeforeCls.Ssid);
                // Every access point the PC saw with that SSID is handed over, which can be more
                // than one entry.
                this.IsMismatchFrequency = this.cablelessSetupService.IsMismatchFrequency(this.apsDetectedByPC.Where(ap => ap.Ssid == apConnectedBeforeCls.Ssid).ToList());
            }

            return CLSProcessResult.Success;
        }

        public bool ConnectApForPasswordCheck(IAccessPoint accessPoint, string apPassword)
        {
            return this.cablelessSetupService.ConnectApForPasswordCheck(accessPoint, apPassword);
        }

        /// <summary>
        /// OSに保存されたプロファイルのパスワードでAPへの接続を確かめる
        /// </summary>
        public bool ConnectApForAutoPasswordCheck(IAccessPoint accessPoint, out string apPassword)
        {
            // A missing profile or an empty saved key returns false without any connection
            // attempt. In that case apPassword is null or empty.
            apPassword = accessPoint?.Profile?.Dot11Key;
            if (string.IsNullOrEmpty(apPassword))
            {
                return false;
            }

            return this.cablelessSetupService.ConnectApForPasswordCheck(accessPoint, apPassword);
        }

        public bool ConnectApToCLSPrinter()
        {
            return this.cablelessSetupService.ConnectClsPrinter();
        }

        /// <summary>
        /// APの設定をプリンタに送る (APの指定がなければCLS前にPCが接続していたAP)。全AP検索で見えなかったSSIDはプリンタに個別に検索させる
        /// </summary>
        public CLSProcessResult SendApInfoToPrinter(IAccessPoint accessPoint)
        {
            // A null argument falls back to the access point the PC used before CLS. The result is
            // stored even when it is null, so the ChangePCSsid methods act on the same choice.
            accessPoint = accessPoint ?? this.apConnectedBeforeCls;
            this.apSelectedForCls = accessPoint;
            if (accessPoint == null)
            {
                return CLSProcessResult.ApSsidSearchFail;
            }

            var apDetectedByPrinter = this.ApsDetectedByPrinter.Find(ap => ap.Ssid == accessPoint.Ssid);
            // DesignatedAPSearch runs only when the full search did not see the SSID. On success
            // the list is searched again, because that search adds its results through the
            // callback.
            if (apDetectedByPrinter == null && this.cablelessSetupService.DesignatedAPSearch(accessPoint) == CLSApSearchResult.Success)
            {
                apDetectedByPrinter = this.ApsDetectedByPrinter.Find(ap => ap.Ssid == accessPoint.Ssid);
            }

            if (apDetectedByPrinter == null)
            {
                return CLSProcessResult.ApSsidSearchFail;
            }

            var result = this.cablelessSetupService.SendInfraInfoToPrinter(accessPoint, apDetectedByPrinter);
            // SendApInfoSuccess is mapped to Success so callers test a single success value. Every
            // other result passes through unchanged.
            return result == CLSProcessResult.SendApInfoSuccess ? CLSProcessResult.Success : result;
        }

        public CLSDisconnectResult DisconnectClsAndReconnectAp()
        {
            // Both the disconnection and the reconnection success are reported as Success. Any
            // other value becomes Error.
            switch (this.cablelessSetupService.DisconnectClsAndReconnectAp())
            {
                case CLSDisconnectResult.DisconnectionSuccess:
                case CLSDisconnectResult.ReconnectApSuccess:
                    return CLSDisconnectResult.Success;
                default:
                    return CLSDisconnectResult.Error;
            }
        }

        public bool SearchSelectedSsid(IAccessPoint accessPoint)
        {
            return this.cablelessSetupService.SearchTargetAp(accessPoint);
        }

        public bool ClsConnectionCheck()
        {
            return this.cablelessSetupService.ClsConnectionCheck();
        }

        public bool CheckPasswordFormat(ApPassAuthentication authentication, string apPassword)
        {
            return this.cablelessSetupService.CheckPasswordFormat(authentication, apPassword);
        }

        /// <summary>
        /// PCを、プリンタに設定したAPへ一時的に接続する (OSにプロファイルを残さない)
        /// </summary>
        public CLSChangePCSsidResult ChangePCSsidToSelectedTemporaryInCls()
        {
            // An open network may go ahead with a null password. A secured access point with
            // neither a saved key nor an entered password returns Profile_Fail without a
            // connection attempt.
            var password = GetPassword(this.apSelectedForCls);
            if (this.apSelectedForCls == null || (password == null && this.apSelectedForCls.Authentication != ApPassAuthentication.None))
            {
                return CLSChangePCSsidResult.Profile_Fail;
            }

            // The third argument is true here and false in ChangePCSsidToSelectedInCls and
            // ReturnPCSsidToOriginalInCls.
            return this.cablelessSetupService.ConnectPCToAp(this.apSelectedForCls, password, true) ? CLSChangePCSsidResult.Success : CLSChangePCSsidResult.Fail;
        }

        /// <summary>
        /// PCを、プリンタに設定したAPへ接続し、プロファイルをOSに残す
        /// </summary>
        public CLSReconnectPCSsidResult ChangePCSsidToSelectedInCls()
        {
            if (this.apSelectedForCls == null)
            {
                return CLSReconnectPCSsidResult.Fail;
            }

            // This method does not check the password the way the temporary change does, so a null
            // password is passed to the service as it is.
            return this.cablelessSetupService.ConnectPCToAp(this.apSelectedForCls, GetPassword(this.apSelectedForCls), false) ? CLSReconnectPCSsidResult.Success : CLSReconnectPCSsidResult.Fail;
        }

        /// <summary>
        /// PCをCLS前に接続していたAPへ戻す (戻る先がなければ何もしない)
        /// </summary>
        public CLSReconnectPCSsidResult ReturnPCSsidToOriginalInCls()
        {
            if (this.apConnectedBeforeCls == null)
            {
                return CLSReconnectPCSsidResult.Success;
            }

            // Only the saved profile key is used, not EnteredPassword, and it is null when the
            // access point has no profile.
            return this.cablelessSetupService.ConnectPCToAp(this.apConnectedBeforeCls, this.apConnectedBeforeCls.Profile?.Dot11Key, false) ? CLSReconnectPCSsidResult.Success : CLSReconnectPCSsidResult.Fail;
        }

        /// <summary>
        /// 接続先を変えたPCから、CLSで設定したプリンタとネットワークの利用可否を確かめる
        /// </summary>
        public CLSAfterChangePCSsidResult CheckConnectCLSPrinterAndInternetEnable(ref IPrinter printer)
        {
            // If the CLS printer is not found, the method returns without checking the network.
            if (!this.SearchTargetWifiLanPrinterAfterCLS(ref printer))
            {
                return CLSAfterChangePCSsidResult.NotDetectedCLSPrinter;
            }

            // GetIsNetworkAvailable is true when any interface other than loopback or tunnel is
            // up. It does not test reaching the internet.
            return NetworkInterface.GetIsNetworkAvailable() ? CLSAfterChangePCSsidResult.SuccessCLSPrinterAndOnlineChecked : CLSAfterChangePCSsidResult.SuccessCLSPrinterOnly;
        }

        public void OpenWebManual(string url)
        {
            this.webManualService.OpenWebManualViaBrowser(url);
        }

        public void OpenLocationService()
        {
            // The constant is handed to Process.Start as it is, which opens it as a file or URI.
            Process.Start(CoreConstants.LocationSettingsScheme);
        }

        /// <summary>
        /// 位置情報の利用がOSの設定で禁止されているか (無線のAP検索に必要)
        /// </summary>
        public bool IsDeniedLocationService()
        {
            // OpenSubKey returns null for a missing key, so the result is then false. A value that
            // is not a string, or any string other than exactly "Deny", also gives false.
            using (var key = Registry.CurrentUser.OpenSubKey(CoreConstants.LocationConsentStoreSubKey))
            {
                return key?.GetValue("Value") as string == LocationConsentDeny;
            }
        }

        /// <summary>
        /// APのパスワード (保存済みプロファイルを優先、なければ入力値、どちらもなければnull)
        /// </summary>
        private static string GetPassword(IAccessPoint accessPoint)
        {
            // When a profile exists, its key is used even if it is empty, and then the result is
            // null; EnteredPassword is not consulted.
            var password = accessPoint?.Profile != null ? accessPoint.Profile.Dot11Key : accessPoint?.EnteredPassword;
            // An empty string is turned into null, so callers need to test only for null.
            return string.IsNullOrEmpty(password) ? null : password;
        }

        private CLSInductionResult CheckExecutableCLS(bool isNeedConnectedAp, out INic executeClsNic, out IAccessPoint apConnectedBeforeCls)
        {
            executeClsNic = null;
            apConnectedBeforeCls = null;
            // The NIC list is refreshed on every call, so the choice below reflects the current
            // adapters.
            this.CheckNicState();
            // Among enabled Wi-Fi NICs, one connected to a WLAN sorts first, because true orders
            // above false when descending. Ties keep the GetAllNics order, so with two connected
            // adapters the first listed wins.
            var wifiNic = this.AllNics.Where(n => n.NicType == NicType.Wifi && n.IsEnabled).OrderByDescending(n => n.IsConnectedWlan).FirstOrDefault();
            if (wifiNic == null)
            {
                // With no enabled Wi-Fi NIC, both out values stay null.
                return CLSInductionResult.RECOMMEND;
            }

            if (isNeedConnectedAp && !wifiNic.IsConnectedWlan)
            {
                return CLSInductionResult.NOTICE;
            }

            executeClsNic = wifiNic;
            // This finds the access point only if a CLS access point search has filled
            // apsDetectedByPC since it was last cleared. Otherwise it is null, even when the NIC
            // is connected.
            apConnectedBeforeCls = this.apsDetectedByPC.FirstOrDefault(ap => ap.IsConnected && ap.Ssid == wifiNic.ConnectSsid);
            return CLSInductionResult.SUCCESS;
        }

        private SearchResult WaitSearches(Dictionary<string, Task> searches, CancellationTokenSource cancelToken)
        {
            // Reset first so names from an earlier cancellation are not reported after a search
            // that completes.
            this.InCompleteSearchProcessName = string.Empty;
            try
            {
                // A null token source waits without a limit. Cancelling the token ends only the
                // wait, not the searches. A search that throws reaches the caller as an
                // AggregateException, which is not caught here.
                Task.WaitAll(searches.Values.ToArray(), cancelToken?.Token ?? CancellationToken.None);
            }
            catch (OperationCanceledException)
            {
                // Only the searches still running are named. The ones that finished are left out.
                this.InCompleteSearchProcessName = string.Join(",", searches.Where(s => !s.Value.IsCompleted).Select(s => s.Key));
                // A cancel with nothing found returns cancelled. A cancel with at least one
                // printer falls through to detected. Because the searches keep running, their
                // callbacks can still add printers after this method returns.
                if (this.DetectedAllPrinters.Count == 0)
                {
                    return SearchResult.cancelled;
                }
            }

            return this.DetectedAllPrinters.Count > 0 ? SearchResult.detected : SearchResult.notDetected;
        }

        private void AddDetectedPrinter(IPrinter printer)
        {
            lock (this.detectedPrintersSyncObject)
            {
                this.DetectedAllPrinters.Add(printer);
            }
        }

        private void ResetDetectedPrinters()
        {
            lock (this.detectedPrintersSyncObject)
            {
                this.DetectedAllPrinters.Clear();
            }
        }
    }
}
