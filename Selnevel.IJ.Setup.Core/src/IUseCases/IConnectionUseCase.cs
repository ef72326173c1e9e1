/*
 * Declares printer discovery and connection over USB, wired LAN, wireless LAN and cableless setup
 * (CLS). Searches report into state read through the properties, such as DetectedAllPrinters, the
 * NIC list and the access points the CLS printer found. The CLS steps pass values along: each
 * CheckExecutable method hands out the NIC and the access point the PC used before CLS, and
 * ConnectAndApSearchByPrinter takes both together with the CLS printer.
 */
namespace Selnevel.IJ.Setup.Core.IUseCases
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Net;
    using System.Threading;
    using Selnevel.IJ.Common.Utility.ICrossModel;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// プリンタ検索・接続(USB、ネットワーク、ケーブルレスセットアップ)のユースケース
    /// </summary>
    public interface IConnectionUseCase
    {
        /// <summary>検索で見つかったプリンタ (検索開始時にクリアされる)</summary>
        ObservableCollection<IPrinter> DetectedAllPrinters { get; }

        /// <summary>PCのネットワークインターフェース (CheckNicState で更新)</summary>
        List<INic> AllNics { get; }

        /// <summary>CLSプリンタが検出したAP</summary>
        List<IAccessPoint> ApsDetectedByPrinter { get; }

        /// <summary>完了しなかった検索処理の名前 (なければ空)</summary>
        string InCompleteSearchProcessName { get; }

        /// <summary>CLS前に接続していたAPをプリンタが検出できたか</summary>
        bool HasDetectedTargetApByPrinter { get; }

        /// <summary>CLS前に接続していたAPの周波数帯にプリンタが対応していないか</summary>
        bool IsMismatchFrequency { get; }

        /// <summary>CLS後にプリンタの再起動が必要か (不明はnull)</summary>
        bool? IsNeedRebootClsPrinter { get; }

        /// <summary>CLS接続したプリンタが初期設定状態か (不明はnull)</summary>
        bool? IsInitSetupStateViaCLSConnection { get; }

        /// <summary>保存済みプロファイルからパスワードを取得できたか</summary>
        IUsageInfo IsGetSuccessfulPW { get; }

        void CheckNicState();

        /// <summary>
        /// The LAN and combined searches take a CancellationTokenSource and can report
        /// SearchResult.cancelled, while SearchUsbPrinters takes no token and cannot be cancelled
        /// through this interface.
        /// </summary>
        SearchResult SearchAllPrintersAndAps(CancellationTokenSource cancelToken);

        SearchResult SearchClsPrintersAndAps(CancellationTokenSource cancelToken);

        SearchResult SearchWifiLanPrinters(CancellationTokenSource cancelToken);

        SearchResult SearchWiredLanPrinters(CancellationTokenSource cancelToken);

        SearchResult SearchUsbPrinters();

        /// <summary>
        /// The printer is passed by ref, so the caller's variable can be replaced during the search
        /// and should be read again after the call.
        /// </summary>
        bool SearchTargetUsbPrinter(ref IPrinter printer);

        /// <summary>
        /// The optional filter defaults to null and narrows which infrastructure printers count as
        /// a match.
        /// </summary>
        bool SearchTargetWifiLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter = null);

        bool SearchTargetWiredLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter = null);

        bool SearchTargetWifiLanPrinterAfterCLS(ref IPrinter printer);

        /// <summary>
        /// Lookup by address or host name returns the printer through the out parameter instead of
        /// by ref, so no input printer is needed.
        /// </summary>
        bool SearchPrinterByIpAddress(IPAddress ipAddress, out IPrinter printer);

        bool SearchPrinterByHostName(string hostName, out IPrinter printer);

        CLSInductionResult CheckExecutableAutoCLS(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls);

        CLSInductionResult CheckExecutableManualCLS(out INic executeClsNic, out IAccessPoint apConnectedBeforeCls);

        CLSProcessResult ConnectAndApSearchByPrinter(INic executeClsNic, IAccessPoint apConnectedBeforeCls, IClsPrinter clsPrinter);

        bool ConnectApForPasswordCheck(IAccessPoint accessPoint, string apPassword);

        /// <summary>
        /// Unlike ConnectApForPasswordCheck, which takes the password, this variant hands the
        /// password back through the out parameter.
        /// </summary>
        bool ConnectApForAutoPasswordCheck(IAccessPoint accessPoint, out string apPassword);

        bool ConnectApToCLSPrinter();

        CLSProcessResult SendApInfoToPrinter(IAccessPoint accessPoint);

        CLSDisconnectResult DisconnectClsAndReconnectAp();

        bool SearchSelectedSsid(IAccessPoint accessPoint);

        bool ClsConnectionCheck();

        bool CheckPasswordFormat(ApPassAuthentication authentication, string apPassword);

        CLSChangePCSsidResult ChangePCSsidToSelectedTemporaryInCls();

        CLSReconnectPCSsidResult ChangePCSsidToSelectedInCls();

        CLSReconnectPCSsidResult ReturnPCSsidToOriginalInCls();

        CLSAfterChangePCSsidResult CheckConnectCLSPrinterAndInternetEnable(ref IPrinter printer);

        void OpenWebManual(string url);

        void OpenLocationService();

        bool IsDeniedLocationService();
    }
}
