/*
 * Read-only shapes for four parsed XML documents: the Latest XML, the per-application XML, the
 * send-details (privacy) XML and the SmartGS contents XML. The types nest as trees. ILatestXMLInfo
 * holds an IMSetupInfo step list and an IDeviceInfo. IAppInfo reaches its supported OS entries
 * through IAppCoverLang, IAppInfoByLang and IAppCoverOS. IRecordInfo pairs target models and
 * covered OS entries with download entries. Every member is get-only, and values such as versions,
 * step numbers and architecture codes are strings, so any numeric comparison needs the caller to
 * parse them first.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos
{
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

    /// <summary>Latest XML の内容</summary>
    public interface ILatestXMLInfo
    {
        IMSetupInfo EvleBexInfo { get; }

        IDeviceInfo DeviceInfo { get; }
    }

    /// <summary>セットアップ手順の設定</summary>
    public interface IMSetupInfo
    {
        List<IStepInfo> StepList { get; }
    }

    /// <summary>セットアップ手順の1ステップ (番号とパラメータ)</summary>
    public interface IStepInfo
    {
        /// <summary>
        /// StepNumber is text, so ordering steps by it needs a numeric parse first: compared as
        /// strings, "10" sorts before "9".
        /// </summary>
        string StepNumber { get; }

        string Parameter { get; }
    }

    /// <summary>機種情報</summary>
    public interface IDeviceInfo
    {
        string PrinterDriverName { get; }
    }

    /// <summary>Latest XML のアプリケーション</summary>
    public interface IAppInfo
    {
        string AppID { get; }

        IAppCoverLang AppCoverLang { get; }
    }

    /// <summary>アプリケーションの対応言語</summary>
    public interface IAppCoverLang
    {
        /// <summary>
        /// Each language entry carries its own application XML URL and its own OS list, so OS
        /// support can differ between the languages of one AppID.
        /// </summary>
        List<IAppInfoByLang> AppInfoListByLang { get; }
    }

    /// <summary>言語ごとのアプリケーション情報</summary>
    public interface IAppInfoByLang
    {
        string LangID { get; }

        /// <summary>アプリケーションXMLのURL</summary>
        string AppUrl { get; }

        IAppCoverOS AppCoverOS { get; }
    }

    /// <summary>対応OS</summary>
    public interface IAppCoverOS
    {
        List<ISupportedOSInfo> SupportedOSInfo { get; }
    }

    /// <summary>対応OSの1件</summary>
    public interface ISupportedOSInfo
    {
        /// <summary>"0":x86, "1":x64</summary>
        string Architecture { get; }

        /// <summary>"メジャー.マイナー[.ビルド]"</summary>
        string OsVer { get; }

        /// <summary>サービスパック ("S"で終わる場合は提供停止)</summary>
        string SpVer { get; }
    }

    /// <summary>アプリケーションXMLのレコード</summary>
    public interface IRecordInfo
    {
        List<ITargetInfo> TargetInfoList { get; }

        /// <summary>
        /// Uses the same ISupportedOSInfo shape as IAppCoverOS.SupportedOSInfo, so one OS-matching
        /// routine can serve both the Latest XML and the application XML.
        /// </summary>
        List<ISupportedOSInfo> CoverOSInfoList { get; }

        List<IDownloadInfo> DownloadInfoList { get; }
    }

    /// <summary>対象機種</summary>
    public interface ITargetInfo
    {
        /// <summary>対象のデバイスID ("all" は全機種)</summary>
        List<string> TargetModel { get; }
    }

    /// <summary>ダウンロード先</summary>
    public interface IDownloadInfo
    {
        string ID { get; }

        string URL { get; }

        /// <summary>ダウンロードするモジュールのバージョン ("x.y[.z]")</summary>
        string Version { get; }
    }

    /// <summary>情報送信の詳細(プライバシー)XMLの内容</summary>
    public interface ISendDetailsXMLInfo
    {
        /// <summary>
        /// Each text comes as a _WW and a _CN member of the same kind, and a consumer picks one
        /// member of each pair.
        /// </summary>
        string ServiceDetail_WW { get; }

        string ServiceDetail_CN { get; }

        string AnalysisDetail_WW { get; }

        string AnalysisDetail_CN { get; }

        string PrivacyPolisy_WW { get; }

        string PrivacyPolisy_CN { get; }

        /// <summary>送信情報の同意のバージョン (数値)</summary>
        string Version { get; }

        /// <summary>送信情報の同意の前に年齢を確認する国 (ISO 3166 2文字)</summary>
        List<string> AskAgeCountryList { get; }
    }

    /// <summary>SmartGS コンテンツXMLの内容</summary>
    public interface ISmartGSContentsXMLInfo
    {
        /// <summary>プリンタの状態ごとの画面</summary>
        List<IScenesData> StatusDetail { get; }

        List<IInkColorData> InkColorList { get; }

        List<IInkStatusData> InkStatusList { get; }
    }
}
