using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel.ALM;
using Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexObjects;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexUseCases
{
    /// <summary>
    /// MSetup接続UseCase
    /// </summary>
    public sealed class EvleBexConnectionUseCase : AppUseCaseBase, IMSetupConnectionUseCase
    {
        /// <summary>
        /// 使用IF
        /// </summary>
        private ConnectAllIF selectedIF;

        /// <summary>
        /// 接続UseCase
        /// </summary>
        private readonly IConnectionUseCase connectionUseCase;

        /// <summary>
        /// 対象プリンター
        /// </summary>
        private IMSetupPrinter targetPrinter;

        /// <summary>
        /// CLS選択前に接続していたAP
        /// </summary>
        private IMSetupAccessPoint apConnectedBeforeCls;

        /// <summary>
        /// cls選択されたアクセスポイント
        /// </summary>
        private IMSetupAccessPoint apSelectedForCls;

        /// <summary>
        /// 既に検出されたプリンターリスト
        /// </summary>
        private readonly List<IMSetupPrinter> alreadyDetectedPrinterList = new List<IMSetupPrinter>();

        /// <summary>
        /// 誤作動を防ぐために除外設定するプリンターリスト
        /// </summary>
        private static readonly List<IMSetupPrinter> ignoreUnsupportPrinterList = new List<IMSetupPrinter>();

        /// <summary>
        /// UI重複回避ハッシュセット
        /// </summary>
        private readonly HashSet<IMSetupPrinter> hs_PrinterList = new HashSet<IMSetupPrinter>();

        /// <summary>
        /// CLS実施時に使用するプリンターのNIC
        /// </summary>
        private INic execNic;

        /// <summary>
        /// 接続変更が認められたPrinter
        /// </summary>
        private IPrinter tmpTargetPrinterAfterChangePCSsid;

        /// <summary>
        /// READナンバー
        /// </summary>
        public IUsageInfo TargetDeviceID
        {
            // Starts as a UsageInfo named after the property; the TargetPrinter setter updates it
            // with the DeviceID of each non-null printer assigned.
            get;
        } = new UsageInfo(nameof (TargetDeviceID));

        /// <summary>
        /// CLS起動後に実施された検索でCLSが検出されているか
        /// </summary>
        public IAlmUsageInfo SearchCountCls
        {
            // The delegate gets whatever object is passed to UpdateByFuncOnlyFirstTime;
            // SearchAllPrintersAndAps passes this instance, so the count is taken from this
            // instance's DetectedAllPrinters.
            get;
        } = EvleBexAlmUsageInfo.CreateInstance(EvleBexAlmTags.FirstSearchCLS, delegate (object mu)
        {
            // Any argument that is not an IMSetupConnectionUseCase yields null instead of a count.
            if (!(mu is IMSetupConnectionUseCase evlebexConnectionUseCase))
            {
                return null;
            }
            // Counts supported printers flagged as CLS printers. For example, one supported CLS
            // printer, one unsupported CLS printer and one USB printer give 1.
            return new int?(evlebexConnectionUseCase.DetectedAllPrinters.Where((IMSetupPrinter mp) => mp.IsDetectedAsClsPrinter && !mp.IsUnsupported).Count());
        });

        /// <summary>
        /// 最初の検索でWifi制御用プリンターが検出されている場合のカウント
        /// </summary>
        public IAlmUsageInfo SearchCountWifiInfra
        {
            // Filled in the same way as SearchCountCls, but counts supported printers that are
            // connected by Wi-Fi infrastructure.
            get;
        } = EvleBexAlmUsageInfo.CreateInstance(EvleBexAlmTags.FirstSearchWifiInfra, delegate (object mu)
        {
            if (!(mu is IMSetupConnectionUseCase evlebexConnectionUseCase))
            {
                return null;
            }
            // Unsupported printers are left out, so a list holding only unsupported Wi-Fi printers
            // gives 0.
            return new int?(evlebexConnectionUseCase.DetectedAllPrinters.Where((IMSetupPrinter mp) => mp.IsWifiInfraConnected && !mp.IsUnsupported).Count());
        });

        /// <summary>
        /// 最初の検索で有線制御用プリンターが検出されている場合のカウント
        /// </summary>
        public IAlmUsageInfo SearchCountWiredInfra
        {
            // Counts supported printers that are connected by wired LAN.
            get;
        } = EvleBexAlmUsageInfo.CreateInstance(EvleBexAlmTags.FirstSearchWiredInfra, delegate (object mu)
        {
            if (!(mu is IMSetupConnectionUseCase evlebexConnectionUseCase))
            {
                return null;
            }
            // A printer with several connection flags set is counted by each counter whose flag it
            // carries.
            return new int?(evlebexConnectionUseCase.DetectedAllPrinters.Where((IMSetupPrinter mp) => mp.IsWiredLanConnected && !mp.IsUnsupported).Count());
        });

        /// <summary>
        /// 最初の検索でUSB接続プリンターが検出されている場合のカウント
        /// </summary>
        public IAlmUsageInfo SearchCountUSB
        {
            // Counts supported printers reachable over USB.
            get;
        } = EvleBexAlmUsageInfo.CreateInstance(EvleBexAlmTags.FirstSearchUSB, delegate (object mu)
        {
            if (!(mu is IMSetupConnectionUseCase evlebexConnectionUseCase))
            {
                return null;
            }
            // Same filter shape as the other counters, using IsUsbConnected.
            return new int?(evlebexConnectionUseCase.DetectedAllPrinters.Where((IMSetupPrinter mp) => mp.IsUsbConnected && !mp.IsUnsupported).Count());
        });

        /// <summary>
        /// 最初の検索でDirect接続プリンターが検出されている場合のカウント
        /// </summary>
        public IAlmUsageInfo SearchCountDirect
        {
            // Counts supported printers that are directly connected.
            get;
        } = EvleBexAlmUsageInfo.CreateInstance(EvleBexAlmTags.FirstSearchDirect, delegate (object mu)
        {
            if (!(mu is IMSetupConnectionUseCase evlebexConnectionUseCase))
            {
                return null;
            }
            // Same filter shape as the other counters, using IsDirectConnected.
            return new int?(evlebexConnectionUseCase.DetectedAllPrinters.Where((IMSetupPrinter mp) => mp.IsDirectConnected && !mp.IsUnsupported).Count());
        });

        /// <summary>
        /// 最初の検索で検出した対応機器の数
        /// </summary>
        public IAlmUsageInfo SearchCountAll
        {
            // Counts every supported printer, whatever its connection type.
            get;
        } = EvleBexAlmUsageInfo.CreateInstance(EvleBexAlmTags.FirstSearchResultsList, delegate (object mu)
        {
            if (!(mu is IMSetupConnectionUseCase evlebexConnectionUseCase))
            {
                return null;
            }
            // Because this counter filters only on IsUnsupported, it is never smaller than any of
            // the per-interface counters above.
            return new int?(evlebexConnectionUseCase.DetectedAllPrinters.Where((IMSetupPrinter mp) => !mp.IsUnsupported).Count());
        });

        /// <summary>
        /// CLS(制御中継機能)処理の失敗結果
        /// </summary>
        public IUsageInfo ClsFailResult
        {
            // Receives the raw lower-level result from the CLS conversion overloads before they
            // reduce it to a ViewProcessResult. The disconnect overload writes to it only for its
            // error values.
            get;
        } = new UsageInfo(nameof (ClsFailResult));

        /// <summary>
        /// 選択されたIFの文字列
        /// </summary>
        public IUsageInfo SelectedIFStr
        {
            // Written by the SelectedIF setter with the lowercase string that GetIFStr returns.
            get;
        } = new UsageInfo(nameof (SelectedIFStr));

        /// <summary>
        /// CLS後の検索で検出できたIPの種別
        /// </summary>
        public IAlmUsageInfo ClsSearchSuccessIP
        {
            // Created without a count function. SearchTargetWifiLanPrinterAfterCLS sets it
            // directly to "IPv4" or "IPv6".
            get;
        } = EvleBexAlmUsageInfo.CreateInstance(EvleBexAlmTags.CablelessSuccessSearchIP);

        /// <summary>
        /// 検索で中断になった時のインタフェース
        /// </summary>
        public IUsageInfo SearchTimeoutIFStr
        {
            // Set only when the wrapped search reports a non-empty InCompleteSearchProcessName.
            get;
        } = new UsageInfo(nameof (SearchTimeoutIFStr));

        /// <summary>
        /// 検出した全てのプリンター
        /// </summary>
        public ObservableCollection<IMSetupPrinter> DetectedAllPrinters
        {
            // Within this class, items are added only by the CollectionChanged handler after
            // filtering. It is cleared by a Reset event and by SearchTargetPrinterByIpAddress.
            get;
        } = new ObservableCollection<IMSetupPrinter>();

        /// <summary>
        /// IP検索用
        /// </summary>
        public IMSetupIPSearchInfo IPSearchInfo
        {
            // Initialized once with an EvleBexIPSearchInfo instance and never replaced.
            get;
        } = new EvleBexIPSearchInfo();

        /// <summary>
        /// 拡張子コントローラーから渡す静的プロパティ判定用
        /// </summary>
        public IUsageInfo IsDetectEPPrinter
        {
            get;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="useCase">UseCaseインスタンス</param>
        public EvleBexConnectionUseCase(object useCase) : base(useCase)
        {
            // The as-cast yields null when the base UseCase is not an IConnectionUseCase, and in
            // that case no collection subscription is made.
            connectionUseCase = base.UseCase as IConnectionUseCase;
            if (connectionUseCase != null)
            {
                // The field is replaced by the logging wrapper before subscribing, so the
                // subscription and every later call go through the wrapper's DetectedAllPrinters
                // and methods.
                connectionUseCase = LoggerFactory.CreateAutoLogger(connectionUseCase);
                // The lambda reads ActionDetectedAllPrinters each time an event fires. Assigning a
                // different action to that property therefore redirects events without
                // resubscribing.
                connectionUseCase.DetectedAllPrinters.CollectionChanged += delegate (object sender, NotifyCollectionChangedEventArgs e)
                {
                    ActionDetectedAllPrinters(sender, e);
                };
            }
            // Default action that sends each change to this class's filtering handler.
            ActionDetectedAllPrinters = delegate (object sender, NotifyCollectionChangedEventArgs e)
            {
                DetectedAllPrinters_CollectionChanged(sender, e);
            };
        }

        /// <summary>
        /// プリンター検出Action
        /// </summary>
        public Action<object, NotifyCollectionChangedEventArgs> ActionDetectedAllPrinters { get; set; }

        /// <summary>
        /// パスワード取得に成功したか
        /// </summary>
        public IUsageInfo IsGetSuccessfulPW => connectionUseCase.IsGetSuccessfulPW;

        /// <summary>
        /// 接続が認められたPrinter
        /// </summary>
        public IPrinter TmpTargetPrinterAfterChangePCSsid => tmpTargetPrinterAfterChangePCSsid;

        /// <summary>
        /// 対象プリンター
        /// </summary>
        public IMSetupPrinter TargetPrinter
        {
            get
            {
                // Returns the stored field as is; nothing here checks or refreshes it.
                return targetPrinter;
            }
            set
            {
                // Assigning null clears the field only: the shared storage and TargetDeviceID keep
                // their previous contents.
                targetPrinter = value;
                if (targetPrinter != null)
                {
                    // Empties the shared printer storage first so it holds exactly the new target
                    // afterwards.
                    StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
                    StorageFactory.GetSharedInstance<IPrinter>().Add(targetPrinter as IPrinter);
                    // Records the target's DeviceID for usage reporting.
                    TargetDeviceID.UpdateByValue(targetPrinter.DeviceID);
                }
            }
        }

        /// <summary>
        /// CLS選択前に接続していたAP
        /// </summary>
        public IMSetupAccessPoint ApConnectedBeforeCls
        {
            get
            {
                return apConnectedBeforeCls;
            }
            set
            {
                apConnectedBeforeCls = value;
            }
        }

        /// <summary>
        /// cls選択されたアクセスポイント
        /// </summary>
        public IMSetupAccessPoint ApSelectedForCls
        {
            get
            {
                return apSelectedForCls;
            }
            set
            {
                apSelectedForCls = value;
            }
        }

        /// <summary>
        /// 今まで検出されたプリンターリスト
        /// プリンター検索の際リストに引っかかるとスキップされる
        /// </summary>
        public IReadOnlyList<IMSetupPrinter> IgnorePrinters => ignoreUnsupportPrinterList.Concat(alreadyDetectedPrinterList).ToList().AsReadOnly();

        /// <summary>
        /// CLS実施時に使用するプリンターのNIC
        /// </summary>
        public INic ExecuteClsNic
        {
            get
            {
                return execNic;
            }
            set
            {
                execNic = value;
            }
        }

        /// <summary>
        /// 対象プリンターのアクセスポイントリスト
        /// </summary>
        public List<IMSetupAccessPoint> ApsDetectedByPrinter => connectionUseCase.ApsDetectedByPrinter.ConvertAll<IMSetupAccessPoint>((IAccessPoint ap) => new EvleBexAccessPoint(ap));

        /// <summary>
        /// 接続しているタイプのWifiのNICカウント
        /// </summary>
        public int CountConnectedWifiNic => connectionUseCase.AllNics.Count((INic n) => n.IsEnabled && n.IsConnected && n.IsConnectedWlan);

        /// <summary>
        /// 使用IF
        /// </summary>
        public ConnectAllIF SelectedIF
        {
            get
            {
                return selectedIF;
            }
            set
            {
                // The interface is stored first, so the string and the event below both reflect
                // the new value.
                selectedIF = value;
                // For example, ConnectAllIF.DIRECT is stored as "direct". Values with no case in
                // GetIFStr are stored as an empty string.
                SelectedIFStr.UpdateByValue(GetIFStr(selectedIF));
                // The setup-begin event is sent on every assignment, including one that repeats
                // the current value.
                CrossModelHandler.CollectAndSendGaEvent(ViewModel.Properties.ViewModelConstants.Eventname_setupbegin);
            }
        }

        /// <summary>
        /// 最新のWifiNic状態
        /// </summary>
        public WifiNicState LatestWifiNicState
        {
            get
            {
                // A connected wireless NIC takes priority, whether or not other wireless NICs are
                // enabled.
                if (connectionUseCase.AllNics.Exists((INic n) => n.NicType == NicType.Wireless && n.IsConnected))
                {
                    return WifiNicState.enable_and_connected;
                }
                // Reached only when no wireless NIC is connected. For example, one enabled but
                // unconnected adapter plus one disabled adapter gives enable_not_connected.
                if (connectionUseCase.AllNics.Exists((INic n) => n.NicType == NicType.Wireless && n.IsEnabled))
                {
                    return WifiNicState.enable_not_connected;
                }
                // No wireless NIC at all gives not_exist_disable. Wireless NICs that exist but are
                // neither enabled nor connected fall through to exist_disable.
                if (!connectionUseCase.AllNics.Exists((INic n) => n.NicType == NicType.Wireless))
                {
                    return WifiNicState.not_exist_disable;
                }
                return WifiNicState.exist_disable;
            }
        }

        /// <summary>
        /// 最新の有線NIC状態
        /// </summary>
        public WiredNicState LatestWiredNicState
        {
            get
            {
                // Same priority as the Wi-Fi state: connected first, then enabled, then absent,
                // then present but disabled.
                if (connectionUseCase.AllNics.Exists((INic n) => n.NicType == NicType.Wired && n.IsConnected))
                {
                    return WiredNicState.enable_and_connected;
                }
                // An enabled wired NIC that is not connected reaches this check only when no wired
                // NIC is connected.
                if (connectionUseCase.AllNics.Exists((INic n) => n.NicType == NicType.Wired && n.IsEnabled))
                {
                    return WiredNicState.enable_not_connected;
                }
                // When the list holds no wired NIC, the result is not_exist_disable. Otherwise
                // every wired NIC is disabled and unconnected, and the result is exist_disable.
                if (!connectionUseCase.AllNics.Exists((INic n) => n.NicType == NicType.Wired))
                {
                    return WiredNicState.not_exist_disable;
                }
                return WiredNicState.exist_disable;
            }
        }

        /// <summary>
        /// Networkで接続するプリンターに紐づくアクセスポイントを認識できているか
        /// </summary>
        public bool HasDetectedTargetApByPrinter => connectionUseCase.HasDetectedTargetApByPrinter;

        /// <summary>
        /// AccessPointと選択した周波数帯が異なるか
        /// </summary>
        public bool IsMismatchFrequency => connectionUseCase.IsMismatchFrequency;

        /// <summary>
        /// プリンタ再起動が必要かどうかを示す
        /// </summary>
        public bool IsNeedRebootClsPrinter => connectionUseCase.IsNeedRebootClsPrinter.GetValueOrDefault();

        /// <summary>
        /// 初回セットアップかどうかを示す
        /// </summary>
        public bool IsInitSetupStateViaCLSConnection => connectionUseCase.IsInitSetupStateViaCLSConnection.GetValueOrDefault();

        /// <summary>
        /// NIC状態挙動
        /// </summary>
        public void CheckNicState()
        {
            connectionUseCase.CheckNicState();
        }

        /// <summary>
        /// パスワード形式チェック
        /// </summary>
        /// <param name="evlebexAp">A ImsetupAccessPoint object.</param>
        /// <param name="apPassword">An ApPassword.</param>
        /// <returns>result</returns>
        public bool CheckPasswordFormat(IMSetupAccessPoint evlebexAp, string apPassword)
        {
            // With a null evlebexAp, the conditional access yields null and reading Authentication
            // then throws NullReferenceException. The wrapped check receives only the
            // authentication type, not the whole access point.
            var apPassAuthentication = ((evlebexAp?.GetAccessPoint()) as IAccessPoint).Authentication;
            return connectionUseCase.CheckPasswordFormat(apPassAuthentication, apPassword);
        }

        /// <summary>
        /// プリンター経由のAP接続、プリンター検索
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult ConnectAndApSearchByPrinter()
        {
            // Fails early, with a trace entry, when there is no target or the target was not
            // detected as a CLS printer.
            if (TargetPrinter == null || TargetPrinter?.IsDetectedAsClsPrinter == false)
            {
                CrossModelHandler.TraceLog("TargetPrinter is null or not ClsMode");
                return ViewProcessResult.Failed;
            }
            var clsPrinter = TargetPrinter.ClsPrinter as IClsPrinter;
            // Uses the NIC and pre-CLS access point stored by IsInductionToCLSBeforeSelectIF or
            // IsInductionToCLSAfterSelectIF, so one of them needs to have succeeded first. A null
            // ApConnectedBeforeCls is passed on as null.
            var result = ConvertToViewProcessResult(connectionUseCase.ConnectAndApSearchByPrinter(ExecuteClsNic, ApConnectedBeforeCls?.GetAccessPoint() as IAccessPoint, clsPrinter));
            // The event is sent whatever the search result was, and so is the profile-password
            // event that follows.
            CrossModelHandler.CollectAndSendGaEvent(ViewModel.Properties.ViewModelConstants.Eventname_cls_ap_search_by_printer);
            SendAppAnalyzeGetProfilePWEvent();
            return result;
        }

        /// <summary>
        /// パスワード検査用AP接続
        /// </summary>
        /// <param name="evlebexAp">AP情報</param>
        /// <param name="apPassword">AP接続パスワード</param>
        /// <returns>処理結果</returns>
        /// <exception cref="System.ArgumentNullException">evlebexApがnull</exception> 
        /// <exception cref="System.ArgumentException">apPasswordが空白</exception> 
        public ViewProcessResult ConnectApForPasswordCheck(IMSetupAccessPoint evlebexAp, string apPassword)
        {
            if (evlebexAp == null)
            {
                // Explicit null checks here give callers ArgumentNullException instead of a
                // failure deeper in the wrapped use case.
                throw new ArgumentNullException("evlebexAp");
            }
            if (string.IsNullOrEmpty(apPassword))
            {
                // An empty password is rejected as well as null.
                throw new ArgumentException("IsNullOrEmpty(apPassword)", "apPassword");
            }
            var accessPoint = evlebexAp.GetAccessPoint() as IAccessPoint;
            var result = ConvertToViewProcessResult(connectionUseCase.ConnectApForPasswordCheck(accessPoint, apPassword));
            return result;
        }

        /// <summary>
        /// 自動パスワード判断用AP接続
        /// </summary>
        /// <param name="evlebexAp">AP情報</param>
        /// <param name="apPassword">AP接続パスワード</param>
        /// <returns>処理結果</returns>
        public ViewProcessResult ConnectApForAutoPasswordCheck(IMSetupAccessPoint evlebexAp, out string apPassword)
        {
            // Unlike the manual check, no password is supplied; the out value comes straight from
            // the wrapped use case.
            if (evlebexAp == null)
            {
                throw new ArgumentNullException("evlebexAp");
            }
            var accessPoint = evlebexAp.GetAccessPoint() as IAccessPoint;
            var result = ConvertToViewProcessResult(connectionUseCase.ConnectApForAutoPasswordCheck(accessPoint, out apPassword));
            return result;
        }

        /// <summary>
        /// CLSプリンタに対象プリンターベースでAP接続
        /// </summary>
        /// <returns>処理結果</returns>
        public bool ConnectApToCLSPrinter()
        {
            // Passes the wrapped use case's bool through without conversion or usage recording.
            return connectionUseCase.ConnectApToCLSPrinter();
        }

        /// <summary>
        /// CLSプリンタから切断し、対象プリンター（AP）に再接続
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult DisconnectClsAndReconnectAp()
        {
            // Result conversion goes through the overload that matches the wrapped method's return
            // type.
            var result = ConvertToViewProcessResult(connectionUseCase.DisconnectClsAndReconnectAp());

            return result;
        }

        /// <summary>
        /// 検索(フローに依存しないシンプルな全機種検索)
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult SearchAllPrintersAndAps(CancellationTokenSource cancelToken)
        {
            // The conversion maps cancelled to Cancelled and any unknown value to Failed.
            var result = ConvertToViewProcessResult(connectionUseCase.SearchAllPrintersAndAps(cancelToken));
            CrossModelHandler.TraceLog($"Detected Printer Count is {DetectedAllPrinters.Count}");
            // Each counter is computed only on its first update, so later searches leave the
            // counts taken after the first search.
            SearchCountCls.UpdateByFuncOnlyFirstTime(this);
            SearchCountWifiInfra.UpdateByFuncOnlyFirstTime(this);
            SearchCountWiredInfra.UpdateByFuncOnlyFirstTime(this);
            SearchCountUSB.UpdateByFuncOnlyFirstTime(this);
            SearchCountDirect.UpdateByFuncOnlyFirstTime(this);
            SearchCountAll.UpdateByFuncOnlyFirstTime(this);
            // A non-empty process name means the search did not complete; its name is recorded and
            // an error-log event is sent, while the result above is still returned.
            if (!string.IsNullOrEmpty(connectionUseCase.InCompleteSearchProcessName))
            {
                SearchTimeoutIFStr.UpdateByValue(connectionUseCase.InCompleteSearchProcessName);
                CrossModelHandler.CollectAndSendGaEvent(Selnevel.IJ.EvleBex.WPF.ViewModel.Properties.ViewModelConstants.Eventname_error_log1);
            }
            return result;
        }

        /// <summary>
        /// CLS検索(CLS対象プリンター、APを検出)
        /// </summary>
        /// <param name="cancelToken">An aCancellationTokenSource.</param>
        /// <returns>result</returns>
        public ViewProcessResult SearchClsPrintersAndAps(CancellationTokenSource cancelToken)
        {
            // Unlike SearchAllPrintersAndAps, this search does not update the search counters.
            return ConvertToViewProcessResult(connectionUseCase.SearchClsPrintersAndAps(cancelToken));
        }

        /// <summary>
        /// SSID検索
        /// </summary>
        /// <param name="evlebexAp">Ssid検索対象のAP情報</param>
        /// <returns>処理結果</returns>
        /// <exception cref="System.ArgumentNullException">evlebexApがnull</exception> 
        public ViewProcessResult SearchSelectedSsid(IMSetupAccessPoint evlebexAp)
        {
            if (evlebexAp == null)
            {
                // Rejected here so the cast below always has an object to work on.
                throw new ArgumentNullException("evlebexAp");
            }
            var accessPoint = evlebexAp.GetAccessPoint() as IAccessPoint;
            var result = ConvertToViewProcessResult(connectionUseCase.SearchSelectedSsid(accessPoint));
            return result;
        }

        /// <summary>
        /// USBプリンターターゲットプリンタのプリンター検索を検索
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult SearchTargetUsbPrinter()
        {
            // With no target, any USB printer found counts as success. With a target, the wrapped
            // search may replace the local printer reference through ref. Neither path updates the
            // shared storage.
            var printer = TargetPrinter as IPrinter;
            if (!(printer != null))
            {
                if (connectionUseCase.SearchUsbPrinters() == SearchResult.detected)
                {
                    return ViewProcessResult.Succeeded;
                }
            }
            else if (connectionUseCase.SearchTargetUsbPrinter(ref printer))
            {
                return ViewProcessResult.Succeeded;
            }
            return ViewProcessResult.Failed;
        }

        /// <summary>
        /// 該当プリンター(無線LAN)検索
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult SearchTargetWifiLanPrinter()
        {
            // The wrapped method is passed as a SearchTargetFunc, so its filter parameter takes
            // the delegate's default of null.
            return ConvertToViewProcessResult(SearchTargetNWPrinter(connectionUseCase.SearchTargetWifiLanPrinter));
        }

        /// <summary>
        /// 該当プリンター(有線LAN)検索
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult SearchTargetWiredLanPrinter()
        {
            // Same path as the Wi-Fi search, using the wired search method.
            return ConvertToViewProcessResult(SearchTargetNWPrinter(connectionUseCase.SearchTargetWiredLanPrinter));
        }

        /// <summary>
        /// CLS後にターゲットプリンターを検出する
        /// </summary>
        /// <returns>結果</returns>
        public ViewProcessResult SearchTargetWifiLanPrinterAfterCLS()
        {
            // Reads TargetPrinter without a null check, so a target needs to be set before this
            // call.
            var output = TargetPrinter.ClsPrinter as IPrinter;
            var result = connectionUseCase.SearchTargetWifiLanPrinterAfterCLS(ref output);
            if (result)
            {
                // On success the shared storage holds only the printer returned through ref.
                StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
                StorageFactory.GetSharedInstance<IPrinter>().Add(output);

                var printer = output as IInfraPrinter;
                // A printer with both address types is recorded as "IPv4". "IPv6" is recorded only
                // for an IPv6-only printer, and a printer with neither records nothing.
                if (printer.IsIPv4Printer)
                {
                    ClsSearchSuccessIP?.UpdateByValue("IPv4");
                }
                else if (printer.IsIPv6Printer && !printer.IsIPv4Printer)
                {
                    ClsSearchSuccessIP?.UpdateByValue("IPv6");
                }
            }
            return ConvertToViewProcessResult(result);
        }

        /// <summary>
        /// CLSPCの接続先を一時的に変更
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult ChangePCSsidToSelectedTemporaryInCls()
        {
            // Throws when the wrapped use case is absent; the message names the field, not a
            // parameter.
            if (connectionUseCase == null)
            {
                throw new ArgumentNullException("connectionUseCase");
            }
            return ConvertToViewProcessResult(connectionUseCase.ChangePCSsidToSelectedTemporaryInCls());
        }

        /// <summary>
        /// CLSPCの接続をプロファイル情報で再接続する
        /// プリンターストレージを更新
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult ReConnectWithWifiProfileInCls()
        {
            if (connectionUseCase == null)
            {
                throw new ArgumentNullException("connectionUseCase");
            }
            // This step calls ChangePCSsidToSelectedInCls, not the temporary variant used by
            // ChangePCSsidToSelectedTemporaryInCls.
            var clsResult = connectionUseCase.ChangePCSsidToSelectedInCls();
            var result = ConvertToViewProcessResult(clsResult);
            if (result == ViewProcessResult.Succeeded)
            {
                // The printer stored here is set only when SearchTargetCLSPrinterAndCheckInternet
                // ended in full success. Without that earlier call, a successful reconnect still
                // returns Failed.
                if (tmpTargetPrinterAfterChangePCSsid == null)
                {
                    return ViewProcessResult.Failed;
                }
                // Replaces the shared storage with the printer found after the SSID change.
                StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
                StorageFactory.GetSharedInstance<IPrinter>().Add(tmpTargetPrinterAfterChangePCSsid);
                
            }
            return result;
        }

        /// <summary>
        /// CLSPCのSSIDを元に戻す
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult ReturnPCSsidToOriginalInCls()
        {
            if (connectionUseCase == null)
            {
                throw new ArgumentNullException("connectionUseCase");
            }
            return ConvertToViewProcessResult(connectionUseCase.ReturnPCSsidToOriginalInCls());
        }

        /// <summary>
        /// CLS手順後のターゲットプリンター検索とインターネット疎通確認
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult SearchTargetCLSPrinterAndCheckInternet()
        {
            if (connectionUseCase == null)
            {
                throw new ArgumentNullException("connectionUseCase");
            }
            // Reads TargetPrinter without a null check; the CLS printer is passed by ref and may
            // be replaced by the printer found.
            var output = TargetPrinter.ClsPrinter as IPrinter;
            var result = connectionUseCase.CheckConnectCLSPrinterAndInternetEnable(ref output);
            // Only the online-checked success keeps the printer. SuccessCLSPrinterOnly maps to
            // Maybe but stores nothing, so a later ReConnectWithWifiProfileInCls would fail.
            if (result == CLSAfterChangePCSsidResult.SuccessCLSPrinterAndOnlineChecked)
            {
                tmpTargetPrinterAfterChangePCSsid = output;
            }
            return ConvertToViewProcessResult(result);
        }

        /// <summary>
        /// ターゲットプリンター接続チェック
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult CheckTargetNetworkPrinterConnection()
        {
            // Picks the target's sub-printer that matches SelectedIF; a missing target,
            // sub-printer or supported interface gives Failed.
            var ipAddressPrinter = ExtractTargetPrinterForConnectionCheckByIF();
            if (ipAddressPrinter == null)
            {
                return ViewProcessResult.Failed;
            }

            // Searches again by the stored IP address of that sub-printer and receives a new
            // printer object through out.
            bool flag = connectionUseCase.SearchPrinterByIpAddress((ipAddressPrinter as IInfraPrinter).IPAddress, out IPrinter output);
            if (flag)
            {
                // On success the shared storage holds only the newly found printer.
                StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
                StorageFactory.GetSharedInstance<IPrinter>().Add(output);
            }
            return ConvertToViewProcessResult(flag);
        }

        /// <summary>
        /// 入力されたIPまたはホスト名でプリンター検索
        /// </summary>
        /// <param name="iPSearchInfo">IP検索情報</param>
        /// <returns>処理結果</returns>
        public ViewProcessResult SearchTargetPrinterByIpAddress(IMSetupIPSearchInfo iPSearchInfo)
        {
            // The list is emptied before the arguments are checked, so it is empty even when this
            // call throws or fails.
            DetectedAllPrinters.Clear();
            bool searchResult;
            IPrinter detectedPrinter;
            // A search type of none is treated the same as a missing argument.
            if (iPSearchInfo == null || (iPSearchInfo != null && iPSearchInfo.IpSearchType == IPSearchType.none))
            {
                throw new ArgumentNullException("iPSearchInfo");
            }
            if (iPSearchInfo.IpSearchType != IPSearchType.hostname)
            {
                // For ipv4 and ipv6 searches the text must parse as an address. A host name given
                // with type ipv4 fails here.
                if (!(IPAddress.TryParse(iPSearchInfo.Address, out var ipAddress)))
                {
                    return ViewProcessResult.Failed;
                }
                // The family must match the requested type. For example, an IPv4 literal given
                // with type ipv6 returns Failed at the next check.
                if (ipAddress.AddressFamily == AddressFamily.InterNetwork && iPSearchInfo.IpSearchType != IPSearchType.ipv4)
                {
                    return ViewProcessResult.Failed;
                }
                if (ipAddress.AddressFamily == AddressFamily.InterNetworkV6 && iPSearchInfo.IpSearchType != IPSearchType.ipv6)
                {
                    return ViewProcessResult.Failed;
                }
            }
            if (iPSearchInfo.IpSearchType == IPSearchType.hostname)
            {
                // Host-name searches skip address parsing and go straight to the wrapped lookup.
                searchResult = connectionUseCase.SearchPrinterByHostName(iPSearchInfo.Address, out detectedPrinter);

            }
            else
            {
                // Parse cannot throw here because TryParse succeeded above for every non-hostname
                // type.
                searchResult = connectionUseCase.SearchPrinterByIpAddress(IPAddress.Parse(iPSearchInfo.Address), out detectedPrinter);
            }
            if (!searchResult)
            {
                return ViewProcessResult.Failed;
            }
            IPrinter printer = TargetPrinter as IPrinter;
            // With a target set, a found printer that is a different device fails. With no target,
            // any printer found succeeds. The shared storage is not updated on either path.
            if (printer != null && !printer.IsSamePrinter(detectedPrinter))
            {
                return ViewProcessResult.Failed;
            }
            return ViewProcessResult.Succeeded;
        }

        /// <summary>
        /// USB接続で使用できるプリンター検索
        /// </summary>
        /// <returns>結果</returns>
        public ViewProcessResult SearchUsbPrinters()
        {
            // The conversion maps detected to Succeeded, cancelled to Cancelled, and everything
            // else to Failed.
            return ConvertToViewProcessResult(connectionUseCase.SearchUsbPrinters());
        }

        /// <summary>
        /// Wifi接続で使用できるプリンター検索
        /// </summary>
        /// <param name="cancelToken">An aCancellationTokenSource.</param>
        /// <returns>結果</returns>
        public ViewProcessResult SearchWifiLanPrinters(CancellationTokenSource cancelToken)
        {
            return ConvertToViewProcessResult(connectionUseCase.SearchWifiLanPrinters(cancelToken));
        }

        /// <summary>
        /// 有線LAN接続で使用できるプリンター検索
        /// </summary>
        /// <param name="cancelToken">An aCancellationTokenSource.</param>
        /// <returns>結果</returns>
        public ViewProcessResult SearchWiredLanPrinters(CancellationTokenSource cancelToken)
        {
            return ConvertToViewProcessResult(connectionUseCase.SearchWiredLanPrinters(cancelToken));
        }

        /// <summary>
        /// CLSプリンターにAPに関する情報を送信する
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult SendApInfoToPrinter()
        {
            // A null ApSelectedForCls passes null to the wrapped send.
            var clsResult = connectionUseCase.SendApInfoToPrinter(ApSelectedForCls?.GetAccessPoint() as IAccessPoint);
            // Disconnecting and reconnecting runs whether or not the send succeeded, and its own
            // result is discarded.
            connectionUseCase.DisconnectClsAndReconnectAp();
            // The returned result reflects only the send, and its conversion records the send
            // result in ClsFailResult.
            return ConvertToViewProcessResult(clsResult);
        }

        /// <summary>
        /// CLSコネクション検証
        /// </summary>
        /// <returns>結果</returns>
        public bool ClsConnectionCheck()
        {
            return connectionUseCase.ClsConnectionCheck();
        }

        /// <summary>
        /// ターゲットプリンター へ CLS成功／失敗 を設定
        /// </summary>
        /// <param name="isClsSuccess">CLSに出来たかどうか</param>
        public void SetClsSuccessOrFailureToTarget(bool isClsSuccess)
        {
            if (targetPrinter == null)
            {
                return;
            }
            // The flag is written on the target object itself, so anything else holding the same
            // printer sees it.
            targetPrinter.IsClsSuccess = isClsSuccess;
        }

        /// <summary>
        /// WebManual URLを作成
        /// </summary>
        /// <param name="webManualType">WebManualType</param>
        /// <param name="isNeedDeviceID">DeviceIDが使われているURLかどうか</param>
        public void OpenWebViaBrowser(WebManualType webManualType, bool isNeedDeviceID = true)
        {
            string url;
            if (isNeedDeviceID)
            {
                // The device ID comes from the last printer in the shared storage, not from
                // TargetPrinter. An empty storage gives an empty ID.
                string deviceID = GetDeviceID();
                url = EvleBexWebManualProcessor.CreateWebManualUrl(webManualType, deviceID);
            }
            else
            {
                url = EvleBexWebManualProcessor.CreateWebManualUrl(webManualType);
            }
            // The URL is built here in both branches; the wrapped use case only opens it.
            connectionUseCase.OpenWebManual(url);
        }

        /// <summary>
        /// 一時的に検出したプリンターリストに挿入する
        /// 誤作動を防ぐために除外設定するプリンターリスト
        /// 今まで検出されたプリンターリスト
        /// </summary>
        /// <param name="printer">挿入するプリンター</param>
        public void SetIgnorePrinters(IMSetupPrinter printer)
        {
            // A null printer is ignored without error.
            if (printer == null)
            {
                return;
            }

            // Unsupported printers go into the static list, which is shared by every instance and
            // is never cleared in this class. Duplicates are not checked in either list.
            if (printer.IsUnsupported)
            {
                ignoreUnsupportPrinterList.Add(printer);
                return;
            }
            // Supported printers are ignored only by this instance. IsIgnorePrinter consults both
            // lists for every newly detected printer.
            alreadyDetectedPrinterList.Add(printer);
        }

        /// <summary>
        /// アクセスポイントのIF情報をセットする
        /// </summary>
        /// <returns>処理結果</returns>
        public ViewProcessResult SetIFSupportInfoOfTargetPrinter()
        {
            // The list is cleared before the XML info is read, so a missing info leaves it empty
            // and the method returns Failed.
            targetPrinter.SupportIFPriorityList.Clear();
            // Only the first ILatestXMLInfo entry in storage is read.
            IMSetupInfo iEvleBexInfo = StorageFactory.GetSharedInstanceAsReadOnly<ILatestXMLInfo>().ListAllAsReadOnly().FirstOrDefault()?.EvleBexInfo;
            if (targetPrinter != null && iEvleBexInfo != null)
            {
                // One slot per order position. A later step that names the same position
                // overwrites the earlier one, so the last match in StepList wins.
                SupportIF supportIF = SupportIF.NONE;
                SupportIF supportIF2 = SupportIF.NONE;
                SupportIF supportIF3 = SupportIF.NONE;
                foreach (IStepInfo step in iEvleBexInfo.StepList)
                {
                    // Step "1003" places USB at the position named by its parameter; parameters
                    // other than the three order values are ignored.
                    if (step.StepNumber == "1003")
                    {
                        switch (step.Parameter)
                        {
                            case "ORDER1":
                                supportIF = SupportIF.USB;
                                break;
                            case "ORDER2":
                                supportIF2 = SupportIF.USB;
                                break;
                            case "ORDER3":
                                supportIF3 = SupportIF.USB;
                                break;
                        }
                    }
                    // Step "1004" places Wi-Fi at the named position.
                    if (step.StepNumber == "1004")
                    {
                        switch (step.Parameter)
                        {
                            case "ORDER1":
                                supportIF = SupportIF.WiFi;
                                break;
                            case "ORDER2":
                                supportIF2 = SupportIF.WiFi;
                                break;
                            case "ORDER3":
                                supportIF3 = SupportIF.WiFi;
                                break;
                        }
                    }
                    // Step "1005" places wired LAN at the named position.
                    if (step.StepNumber == "1005")
                    {
                        switch (step.Parameter)
                        {
                            case "ORDER1":
                                supportIF = SupportIF.Wired;
                                break;
                            case "ORDER2":
                                supportIF2 = SupportIF.Wired;
                                break;
                            case "ORDER3":
                                supportIF3 = SupportIF.Wired;
                                break;
                        }
                    }
                }
                // Empty slots are skipped, so gaps close up. For example, Wi-Fi at ORDER1 and USB
                // at ORDER3 give the list [WiFi, USB].
                if (supportIF != SupportIF.NONE)
                {
                    targetPrinter.SupportIFPriorityList.Add(supportIF);
                }
                if (supportIF2 != SupportIF.NONE)
                {
                    targetPrinter.SupportIFPriorityList.Add(supportIF2);
                }
                if (supportIF3 != SupportIF.NONE)
                {
                    targetPrinter.SupportIFPriorityList.Add(supportIF3);
                }
            }
            // Fails when no step set any position, whether because of missing XML info or because
            // no step matched.
            if (targetPrinter.SupportIFPriorityList.Count <= 0)
            {
                return ViewProcessResult.Failed;
            }
            return ViewProcessResult.Succeeded;
        }

        /// <summary>
        /// WiFi接続の中でWifi直接接続情報か有線LAN情報のどちらを使用するのかを決める
        /// </summary>
        public void SetWifiIFSupportInfoOfTargetPrinter()
        {
            // The list is cleared first, so any early return leaves it empty.
            targetPrinter.SupportWifiPriorityList.Clear();
            IMSetupInfo iEvleBexInfo = StorageFactory.GetSharedInstanceAsReadOnly<ILatestXMLInfo>().ListAllAsReadOnly().FirstOrDefault()?.EvleBexInfo;
            if (targetPrinter != null && iEvleBexInfo != null)
            {
                bool flag = false;
                bool flag2 = false;
                bool flag3 = false;
                foreach (IStepInfo step in iEvleBexInfo.StepList)
                {
                    // Any of the three order values for step "1004" marks Wi-Fi as offered at all.
                    if (step.StepNumber == "1004")
                    {
                        switch (step.Parameter)
                        {
                            case "ORDER1":
                            case "ORDER2":
                            case "ORDER3":
                                flag = true;
                                break;
                        }
                    }
                    // For step "1006", SUPPORT_MAIN sets both flags and SUPPORT sets only the
                    // first. Flags are never reset, so a later SUPPORT does not undo an earlier
                    // SUPPORT_MAIN.
                    if (step.StepNumber == "1006")
                    {
                        switch (step.Parameter)
                        {
                            case "SUPPORT_MAIN":
                                flag2 = true;
                                flag3 = true;
                                break;
                            case "SUPPORT":
                                flag2 = true;
                                break;
                        }
                    }
                }
                // Without Wi-Fi in the interface order, no Wi-Fi variant is listed.
                if (!flag)
                {
                    return;
                }
                if (flag2)
                {
                    // SUPPORT_MAIN puts Direct first, giving [WifiDirect, WifiLan]. SUPPORT alone
                    // gives [WifiLan, WifiDirect].
                    if (flag3)
                    {
                        targetPrinter.SupportWifiPriorityList.Add(SupportWifiIF.WifiDirect);
                        targetPrinter.SupportWifiPriorityList.Add(SupportWifiIF.WifiLan);
                    }
                    else
                    {
                        targetPrinter.SupportWifiPriorityList.Add(SupportWifiIF.WifiLan);
                        targetPrinter.SupportWifiPriorityList.Add(SupportWifiIF.WifiDirect);
                    }
                }
                else
                {
                    // Without any "1006" support step, only Wi-Fi LAN is listed.
                    targetPrinter.SupportWifiPriorityList.Add(SupportWifiIF.WifiLan);
                }
            }
        }

        /// <summary>
        /// CLSプリンター検出を行い、ターゲットプリンターと一致するプリンターを検出する
        /// 見つからない場合ターゲットプリンターが非対応扱いのものを検出する
        /// 非対応プリンターの誤検知を避けるため、早期に終了するためTargetPrinterナシで使うのは厳禁
        /// </summary>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>見つかったプリンター</returns>
        public IMSetupPrinter DetectSpecificClsPrinter(CancellationTokenSource cancelToken)
        {
            // Cancelled and not-detected results both return null. A detected result triggers
            // filtering of DetectedAllPrinters, which the handler has filled during the search.
            if (connectionUseCase.SearchClsPrintersAndAps(cancelToken) != SearchResult.detected)
            {
                return null;
            }
            if (targetPrinter == null)
            {
                // With no target, the first supported CLS printer in detection order is returned.
                return DetectedAllPrinters.FirstOrDefault((IMSetupPrinter mp) => mp.IsDetectedAsClsPrinter && !mp.IsUnsupported);
            }
            // With a target, the printer must be a supported CLS printer and also match the
            // target. Returns null when none does.
            return DetectedAllPrinters.FirstOrDefault((IMSetupPrinter mp) => mp.IsDetectedAsClsPrinter && !mp.IsUnsupported && mp.IsSamePrinter(targetPrinter));
        }

        /// <summary>
        /// DetectSpecificClsPrinter(非対応ありメソッド)を実施し、一致するプリンターが無い場合、非対応かどうかを無視して一致するプリンターを検出する
        /// </summary>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>見つかったプリンター</returns>
        public IMSetupPrinter DetectSpecificClsPrinterWithUnsupport(CancellationTokenSource cancelToken)
        {
            // Tries the supported-only detection first, which runs the CLS search.
            IMSetupPrinter iEvleBexPrinter = DetectSpecificClsPrinter(cancelToken);
            if (iEvleBexPrinter != null)
            {
                return iEvleBexPrinter;
            }
            // The fallback is the first unsupported CLS printer and is not compared with the
            // target, so it can return a different device.
            return DetectedAllPrinters.FirstOrDefault((IMSetupPrinter mp) => mp.IsDetectedAsClsPrinter && mp.IsUnsupported);
        }

        /// <summary>
        /// 使用するプリンターをUSBに設定する
        /// </summary>
        /// <returns>処理結果</returns>
        public bool SetTargetPrinterAsUsb()
        {
            // Reads TargetPrinter without a null check. Returns false, leaving storage as it was,
            // when the target has no USB printer.
            if (TargetPrinter.UsbPrinter is IUsbPrinter usbPrinter)
            {
                StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
                StorageFactory.GetSharedInstance<IPrinter>().Add(usbPrinter);
                return true;
            }
            return false;
        }

        /// <summary>
        /// CLS誘導が必要かどうか確認する(IFが未選択の状態で実行)
        /// なんならCLS守備範囲ではないアダプタはここで弾く
        /// </summary>
        /// <returns>誘導要求結果</returns>
        public AppCLSInductionResult IsInductionToCLSBeforeSelectIF()
        {
            INic execNic;
            IAccessPoint apConnectedBeforeCls;
            // The automatic check returns the NIC and pre-CLS access point through out parameters.
            CLSInductionResult data = connectionUseCase.CheckExecutableAutoCLS(out execNic, out apConnectedBeforeCls);
            // Stored only on SUCCESS; other results leave the previously stored NIC and access
            // point in place.
            if (data == CLSInductionResult.SUCCESS)
            {
                ExecuteClsNic = execNic;
                // The access point is wrapped so later CLS steps can call GetAccessPoint on it.
                ApConnectedBeforeCls = ((apConnectedBeforeCls != null) ? new EvleBexAccessPoint(apConnectedBeforeCls) : null);
            }
            // NOTICE and RECOMMEND both become NotExecutable; any unlisted value becomes
            // ERROR_SETUPXML.
            return ConvertToMsCLSInductionResult(data);
        }

        /// <summary>
        /// CLS誘導が必要かどうか確認する(IFが選択済みの状態で実行)
        /// </summary>
        /// <returns>誘導要求結果</returns>
        public AppCLSInductionResult IsInductionToCLSAfterSelectIF()
        {
            INic execNic;
            IAccessPoint apConnectedBeforeCls;
            // Same as the before-selection check, but calls the manual CLS check.
            CLSInductionResult data = connectionUseCase.CheckExecutableManualCLS(out execNic, out apConnectedBeforeCls);
            if (data == CLSInductionResult.SUCCESS)
            {
                ExecuteClsNic = execNic;
                ApConnectedBeforeCls = ((apConnectedBeforeCls != null) ? new EvleBexAccessPoint(apConnectedBeforeCls) : null);
            }
            return ConvertToMsCLSInductionResult(data);
        }

        /// <summary>
        /// プリンター検出で使用する位置情報サービスを開く
        /// </summary>
        public void OpenLocationService()
        {
            // Does nothing when the wrapped use case is absent.
            connectionUseCase?.OpenLocationService();
        }

        /// <summary>
        /// プリンター検出で使用する位置情報サービスは禁止されているか
        /// </summary>
        public bool IsDeniedLocationService()
        {
            // A missing wrapped use case counts as not denied. The denied event is sent only when
            // the result is true.
            bool flag = connectionUseCase?.IsDeniedLocationService() ?? false;
            if (flag)
            {
                CrossModelHandler.CollectAndSendGaEvent(ViewModel.Properties.ViewModelConstants.Eventname_location_access_denied);
            }
            return flag;
        }

        /// <summary>
        /// 対象アカウントがAdminか
        /// </summary>
        public bool IsAdminAccount()
        {

            // Reads the static login account setting; any other account type returns false.
            if (AppModelSettings.LoginUserAccount == AccountType.Admin)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Step.3OD情報取得用
        /// USB検索　再検索以外で使用試
        /// </summary>
        public void SaveStorageUsbPrinterForStep3()
        {
            // Reads TargetPrinter without a null check; the storage ends with only the target's
            // USB printer.
            StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
            StorageFactory.GetSharedInstance<IPrinter>().Add(TargetPrinter.UsbPrinter as IPrinter);
        }

        /// <summary>
        /// Ipアドレス検索用
        /// </summary>
        public void SaveStorageIPSearchPrinterForStep3()
        {
            // When both infrastructure printers exist, the wired block runs second and its printer
            // replaces the Wi-Fi one. When neither exists, storage is unchanged.
            if (TargetPrinter.WifiInfraPrinter != null)
            {
                StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
                StorageFactory.GetSharedInstance<IPrinter>().Add(TargetPrinter.WifiInfraPrinter as IPrinter);
            }
            if (TargetPrinter.WiredInfraPrinter != null)
            {
                StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
                StorageFactory.GetSharedInstance<IPrinter>().Add(TargetPrinter.WiredInfraPrinter as IPrinter);
            }
        }

        /// <summary>
        /// Appanalyzeの
        /// [1760耐性進捗調査(プロファイルのパスワード取得成否)]送信処理
        /// </summary>
        private void SendAppAnalyzeGetProfilePWEvent()
        {
            // No event is sent when there was no pre-CLS access point, when it is open, or when it
            // has no profile.
            if (ApConnectedBeforeCls == null)
            {
                return;
            }
            if (ApConnectedBeforeCls.Authentication == ApPassAuth.Open)
            {
                return;
            }
            var profile = (ApConnectedBeforeCls.GetAccessPoint() as IAccessPoint).Profile;
            if (profile == null)
            {
                return;
            }
            // An empty or missing key in the profile is reported as a failed password retrieval;
            // any key counts as success.
            if (string.IsNullOrEmpty(profile.Dot11Key))
            {
                this.IsGetSuccessfulPW.UpdateByValue(false);
            }
            else
            {
                this.IsGetSuccessfulPW.UpdateByValue(true);
            }
            // The event is sent only after IsGetSuccessfulPW has been updated above.
            CrossModelHandler.CollectAndSendGaEvent(ViewModel.Properties.ViewModelConstants.Eventname_cls_get_password_from_profile);
        }

        /// <summary>
        /// ReadナンバーGA用
        /// </summary>
        /// <returns>DeviceID</returns>
        private string GetDeviceID()
        {
            string result = string.Empty;

            // Uses the last printer in the shared storage. Most storage writes in this class leave
            // exactly one printer there.
            if (Selnevel.IJ.Common.Core.Storage.StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault() is IPrinter printer)
            {
                result = printer.DeviceID;
            }
            // Returns an empty string when storage holds no printer.
            return result;
        }

        /// <summary>
        /// 検索結果ビューモデルの結果に変換する
        /// </summary>
        /// <param name="searchResult">検索結果</param>
        private static ViewProcessResult ConvertToViewProcessResult(SearchResult searchResult)
        {
            // Search results are not recorded in ClsFailResult, unlike the CLS result overloads.
            switch (searchResult)
            {
                case SearchResult.detected:
                    return ViewProcessResult.Succeeded;
                case SearchResult.notDetected:
                    return ViewProcessResult.Failed;
                case SearchResult.cancelled:
                    return ViewProcessResult.Cancelled;
                default:
                    return ViewProcessResult.Failed;
            }
        }

        /// <summary>
        /// CLS処理結果ビューモデルの結果に変換する
        /// </summary>
        /// <param name="clsResult">ClS処理結果</param>
        private ViewProcessResult ConvertToViewProcessResult(CLSProcessResult clsResult)
        {
            // Records every CLS process result, successful ones included, before mapping.
            ClsFailResult.UpdateByValue(clsResult);
            switch (clsResult)
            {
                // A result that needs a reboot still counts as success here.
                case CLSProcessResult.Success:
                case CLSProcessResult.SuccessNeedReboot:
                    return ViewProcessResult.Succeeded;
            }
            return ViewProcessResult.Failed;
        }

        /// <summary>
        /// CLS処理結果ビューモデルの結果に変換する
        /// </summary>
        /// <param name="clsResult">ClS処理結果</param>
        private ViewProcessResult ConvertToViewProcessResult(CLSChangePCSsidResult clsResult)
        {
            // Records the raw SSID-change result. Only Success maps to Succeeded; the retry-limit
            // value and all others give Failed.
            ClsFailResult.UpdateByValue(clsResult);
            switch (clsResult)
            {
                case CLSChangePCSsidResult.SSIDNotChengedRetryLimitReached:
                    return ViewProcessResult.Failed;
                case CLSChangePCSsidResult.Success:
                    return ViewProcessResult.Succeeded;
            }
            return ViewProcessResult.Failed;
        }

        /// <summary>
        /// CLS処理結果ビューモデルの結果に変換する
        /// </summary>
        /// <param name="clsResult">ClS処理結果</param>
        private ViewProcessResult ConvertToViewProcessResult(CLSReconnectPCSsidResult clsResult)
        {
            // Records the raw reconnect result. Only Success maps to Succeeded.
            ClsFailResult.UpdateByValue(clsResult);
            switch (clsResult)
            {
                case CLSReconnectPCSsidResult.ReconnectRetryLimitReached:
                    return ViewProcessResult.Failed;
                case CLSReconnectPCSsidResult.Success:
                    return ViewProcessResult.Succeeded;
            }
            return ViewProcessResult.Failed;
        }

        /// <summary>
        /// CLS処理結果ビューモデルの結果に変換する
        /// </summary>
        /// <param name="clsResult">ClS処理結果</param>
        private ViewProcessResult ConvertToViewProcessResult(CLSAfterChangePCSsidResult clsResult)
        {
            // Records the raw post-change result before mapping.
            ClsFailResult.UpdateByValue(clsResult);
            switch (clsResult)
            {
                case CLSAfterChangePCSsidResult.SuccessCLSPrinterAndOnlineChecked:
                    return ViewProcessResult.Succeeded;
                case CLSAfterChangePCSsidResult.SuccessCLSPrinterOnly:
                    // Finding the CLS printer without the online check gives the distinct Maybe
                    // result instead of success or failure.
                    return ViewProcessResult.Maybe;
                case CLSAfterChangePCSsidResult.NotDetectedCLSPrinter:
                    return ViewProcessResult.Failed;
                default:
                    return ViewProcessResult.Failed;
            }
        }

        /// <summary>
        /// CLS処理結果ビューモデルの結果に変換する
        /// </summary>
        /// <param name="disconnectResult">ClS切断結果</param>
        private ViewProcessResult ConvertToViewProcessResult(CLSDisconnectResult disconnectResult)
        {
            // Only NoAdapterOrNic and Error are written to ClsFailResult, so successful
            // disconnects leave the previous failure value in place.
            switch (disconnectResult)
            {
                case CLSDisconnectResult.NoAdapterOrNic:
                case CLSDisconnectResult.Error:
                    ClsFailResult.UpdateByValue(disconnectResult);
                    return ViewProcessResult.Failed;
                // No connected adapter counts as success, as there is nothing to disconnect.
                case CLSDisconnectResult.NoConnectAdapter:
                case CLSDisconnectResult.Success:
                    return ViewProcessResult.Succeeded;
                default:
                    return ViewProcessResult.Failed;
            }
        }

        /// <summary>
        /// CLS処理結果ビューモデルの結果に変換する
        /// </summary>
        /// <param name="isSuccess">処理が成功したか</param>
        private static ViewProcessResult ConvertToViewProcessResult(bool isSuccess)
        {
            // Maps true and false directly, with no usage recording.
            if (isSuccess)
            {
                return ViewProcessResult.Succeeded;
            }
            return ViewProcessResult.Failed;
        }

        /// <summary>
        /// CLS誘導結果ビューモデルの結果に変換する
        /// </summary>
        /// <param name="inductionResult">ClS誘導処理結果</param>
        private static AppCLSInductionResult ConvertToMsCLSInductionResult(CLSInductionResult inductionResult)
        {
            // Maps the lower-level induction result onto the view-side enum; only SUCCESS maps to
            // SUCCESS.
            switch (inductionResult)
            {
                case CLSInductionResult.SUCCESS:
                    return AppCLSInductionResult.SUCCESS;
                case CLSInductionResult.NOTICE:
                    return AppCLSInductionResult.NotExecutable;
                case CLSInductionResult.RECOMMEND:
                    return AppCLSInductionResult.NotExecutable;
                default:
                    return AppCLSInductionResult.ERROR_SETUPXML;
            }
        }

        /// <summary>
        /// NW検索を行う
        /// プリンターストレージを更新する
        /// </summary>
        /// <param name="searchFunc">Func</param>
        /// <returns>成功か</returns>
        private bool SearchTargetNWPrinter(SearchTargetFunc searchFunc)
        {
            // Searches with the target when one is set; otherwise it uses the first stored printer
            // and throws NullReferenceException when storage is empty.
            IPrinter printer = ((TargetPrinter == null) ? (StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault() ?? throw new NullReferenceException("Storage<IPrinter>が空です")) : (TargetPrinter as IPrinter));
            // The search may replace the printer through ref; on success that replacement becomes
            // the only stored printer.
            bool flag = searchFunc(ref printer);
            if (flag)
            {
                StorageFactory.GetSharedInstance<IPrinter>().RemoveAll();
                StorageFactory.GetSharedInstance<IPrinter>().Add(printer);
            }
            return flag;
        }

        /// <summary>
        /// IP直接接続検出を行うための対象プリンターを取得する
        /// </summary>
        /// <returns>対象プリンター</returns>
        private IPrinter ExtractTargetPrinterForConnectionCheckByIF()
        {
            // Checks the field before reading the property for each interface.
            if (targetPrinter == null)
            {
                return null;
            }
            // USB and any other interface fall through to null, so the connection check fails for
            // them.
            switch (SelectedIF)
            {
                case ConnectAllIF.WiFi:
                    if (TargetPrinter.WifiInfraPrinter != null)
                    {
                        return TargetPrinter.WifiInfraPrinter as IPrinter;
                    }
                    break;
                case ConnectAllIF.WIRED:
                    if (TargetPrinter.WiredInfraPrinter != null)
                    {
                        return TargetPrinter.WiredInfraPrinter as IPrinter;
                    }
                    break;
                case ConnectAllIF.DIRECT:
                    if (TargetPrinter.DirectPrinter != null)
                    {
                        return TargetPrinter.DirectPrinter as IPrinter;
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// UI重複回避イベント
        /// </summary>
        /// <param name="sender">View側</param>
        /// <param name="e">スレッドセーフなコレクションインスタンス</param>
        private void DetectedAllPrinters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Reset are handled; Remove, Replace and Move events change nothing here.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object newItem in e.NewItems)
                {
                    // Items that are not IPrinter are skipped.
                    IPrinter printer = newItem as IPrinter;
                    if (printer == null)
                    {
                        continue;
                    }
                    // Printers matching either ignore list are dropped before any wrapper is made.
                    if (IsIgnorePrinter(printer))
                    {
                        continue;
                    }
                    // The returned IMSetupPrinter is what is compared with the target, placed in
                    // the hash set and listed.
                    IMSetupPrinter item = EvleBexPrinter.CreateOrUpdate(printer);
                    // While a target is set, printers that are a different device are kept out of
                    // the list.
                    if (TargetPrinter != null && !TargetPrinter.IsSamePrinter(item))
                    {
                        continue;
                    }
                    // The hash set stops an item already listed from being added twice to
                    // DetectedAllPrinters.
                    if (hs_PrinterList.Add(item))
                    {
                        DetectedAllPrinters.Add(item);
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A reset of the source collection clears the hash set, the list and the stored
                // inner printers together so they stay in step.
                hs_PrinterList.Clear();
                DetectedAllPrinters.Clear();
                EvleBexPrinter.ClearInnerPrinters();
            }
        }

        /// <summary>
        /// 無視プリンターリストと一致するか
        /// </summary>
        /// <param name="printer">比較用プリンター</param>
        /// <returns>無視プリンターリストと一致するか</returns>
        private bool IsIgnorePrinter(IPrinter printer)
        {
            // Each read of IgnorePrinters builds a new combined list, so the count check and the
            // loop each build one.
            if (IgnorePrinters.Count == 0)
            {
                return false;
            }
            {
                foreach (IMSetupPrinter ignorePrinter in IgnorePrinters)
                {
                    // Each ignore entry is compared as an IPrinter using IsSamePrinter; the first
                    // match ends the scan.
                    if ((ignorePrinter as IPrinter).IsSamePrinter(printer))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// ConnectIF→IF文字列に変換する
        /// </summary>
        /// <param name="connectIF">IF情報</param>
        /// <returns>IF文字列</returns>
        private string GetIFStr(ConnectAllIF connectIF)
        {
            // Any value without a case below returns this empty string.
            string iFStr = string.Empty;
            switch (connectIF)
            {
                case ConnectAllIF.USB:
                    iFStr = "usb";
                    break;
                case ConnectAllIF.WiFi:
                    iFStr = "wifi";
                    break;
                case ConnectAllIF.WIRED:
                    iFStr = "wired";
                    break;
                case ConnectAllIF.DIRECT:
                    iFStr = "direct";
                    break;
            }

            return iFStr;
        }

        /// <summary>
        /// ネットワーク検索を行うFunc
        /// </summary>
        /// <param name="printer">見つかったプリンター</param>
        /// <param name="filter">フィルター</param>
        /// <returns>成功か</returns>
        private delegate bool SearchTargetFunc(ref IPrinter printer, Predicate<IInfraPrinter> filter = null);
    }
}
