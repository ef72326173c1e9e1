/*
 * Contracts the setup core calls out through: building download URLs and paths, checking XML
 * targets, application-specific information, file download, named-pipe messaging, SNMP and DLL API
 * calls. DownloadHandler implements IDownloadHandler and takes its user agent from
 * IGetApplicationUniqueInfoHandler. SetPropertyChanged and RemovePropertyChanged take the caller's
 * event by ref because a delegate is immutable: += or -= on a copy would leave the caller's event
 * unchanged.
 */
namespace Selnevel.IJ.Setup.Core.ICoreHandlers
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// ダウンロード元URLと保存先パスを作る (アプリケーション側で実装)
    /// </summary>
    public interface IDLSrcDstMakeHandler
    {
        bool CreateLatestFolder();

        bool CreateSendDetailsFolder();

        bool CreateAppXMLDLFolder();

        bool CreateAppModuleDLFolder();

        bool CreateSmartGSDLFolder();

        /// <summary>zipの展開先フォルダを作成してパスを返す</summary>
        string CreateUnZipFolder(string targetFilePath);

        string GetLatestXMLUrl();

        string GetLatestXMLUrl(string deviceID);

        string GetSendDetailsXMLUrl();

        string GetSmartGSContentsUrl(string deviceID, string pdr);

        string GetLatestFilePath();

        string GetLatestFilePath(string deviceID);

        string GetSendDetailsFilePath();

        string GetAppXMLFilePath(string appID);

        string GetAppXMLFilePath(string deviceID, string appID);

        string GetAppModuleFilePath(string appID);

        string GetAppModuleFilePath(string deviceID, string appID);

        string GetSmartGSFilePath();
    }

    /// <summary>
    /// XMLの内容がこのアプリケーション・OSの対象か判定する (アプリケーション側で実装)
    /// </summary>
    public interface IXMLCheckHandler
    {
        bool IsTargetLangApp(string langID);

        bool IsRequiredApp(string appID);

        bool IsIgnoreApp(string appID);

        /// <summary>
        /// Receives the whole list of supported-OS entries and gives one answer for all of them.
        /// </summary>
        bool IsSupportOS(List<ISupportedOSInfo> supportedOSInfos);
    }

    /// <summary>
    /// アプリケーション固有の情報 (アプリケーション側で実装)
    /// </summary>
    public interface IGetApplicationUniqueInfoHandler
    {
        string GetApplicationProxyName();

        /// <summary>
        /// DownloadHandler sends this as the user agent of both the size query and the download; a
        /// null result, or no handler at all, becomes an empty string.
        /// </summary>
        string GetApplicationUserAgent();

        void GetProxyDialogMessages(out string title, out string description);

        IntPtr GetWindowHandle();
    }

    /// <summary>
    /// ファイルのダウンロード
    /// </summary>
    public interface IDownloadHandler
    {
        /// <summary>今回受信したサイズ</summary>
        ulong NewlyDownloadedSize { get; }

        /// <summary>ダウンロードするファイルのサイズ (取得できなければnull)</summary>
        ulong? DlTotalFileSize { get; }

        /// <summary>
        /// DownloadHandler returns Failure when its wrapper is missing or url or path is empty,
        /// ProxyAuthenticationRequired when the size query or the download reports proxy
        /// authentication, Canceled when a cancel request stops the transfer, and Failure for any
        /// other error.
        /// </summary>
        DownloadResult ExecuteDownload(string url, string path, IProxyInfo proxyInfo);

        /// <summary>呼び出し元の変更通知(IsCanceling)の購読を開始する</summary>
        void SetPropertyChanged(ref PropertyChangedEventHandler propertyChanged);

        /// <summary>呼び出し元の変更通知の購読をやめる</summary>
        void RemovePropertyChanged(ref PropertyChangedEventHandler propertyChanged);
    }

    /// <summary>
    /// 名前付きパイプの共通操作
    /// </summary>
    public interface INamedPipeHandler : IDisposable
    {
        bool WaitForConnection(int timeout);

        /// <summary>
        /// Messages go both ways as dictionaries of objects keyed by string.
        /// </summary>
        IReadOnlyDictionary<string, object> ReadFromStream();

        bool SendDataToStream(IReadOnlyDictionary<string, object> sendDataDictionary);
    }

    /// <summary>
    /// 名前付きパイプのサーバー
    /// </summary>
    public interface INamedPipeServerHandler : INamedPipeHandler
    {
        bool CreateServer(string pipeName);

        bool IsCommEndRequest(IReadOnlyDictionary<string, object> request);
    }

    /// <summary>
    /// 名前付きパイプのクライアント
    /// </summary>
    public interface INamedPipeClientHandler : INamedPipeHandler
    {
        bool CreateClient(string pipeName);
    }

    /// <summary>
    /// SNMPでプリンタの情報を取得する
    /// </summary>
    public interface ISnmpHandler
    {
        int? GetInitSetupStateOidInfoBySNMPV3();
    }

    /// <summary>
    /// 型名・API名で指定されたDLLラッパーのAPIを実行する
    /// </summary>
    public interface IApiHandler
    {
        /// <summary>
        /// The result comes back as object whatever TRet is, so callers cast it; args is passed by
        /// ref, so the callee can replace the array itself.
        /// </summary>
        object ExecuteAPI<TRet>(string typeName, string apiName, ref object[] args);

        object ExecuteAPI<TRet, T>(string typeName, string apiName, ref object[] args);
    }
}
