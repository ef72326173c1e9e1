/*
 * Declares how the setup core reads and changes printer settings over IVEC, and the retry settings
 * and ink records that go with it. Each Get method takes a list of tags and fills a dictionary
 * that maps each tag to every value read for it. The optional filter lets a caller refuse a reply
 * so that it is read again. IIvecSettingInfo keeps one set of retry settings for the network path
 * and another for the USB path.
 */
namespace Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// IVEC通信ハンドラ
    /// </summary>
    public interface IIvecHandler
    {
        /// <summary>
        /// デバイスサービスのステータスを取得する。応答にあったタグだけが結果に入る。
        /// filter が指定された場合、filter を満たさない応答は失敗として再試行する。
        /// </summary>
        bool GetDeviceServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, Predicate<Dictionary<string, List<string>>> filter = null);

        /// <summary>プリントサービスのステータスを取得する</summary>
        bool GetPrintServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, Predicate<Dictionary<string, List<string>>> filter = null);

        /// <summary>デバイスサービスの設定値を取得する</summary>
        bool GetDeviceServiceConfiguration(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, Predicate<Dictionary<string, List<string>>> filter = null);

        /// <summary>デバイスサービスの設定値を変更する</summary>
        bool SetDeviceServiceConfiguration(string ivecTag, string value);

        /// <summary>デバイスサービスが各タグに対応しているかを取得する</summary>
        bool GetDeviceServiceCapability(List<string> ivecTagList, out Dictionary<string, bool> capabilityWithIvecTag);

        /// <summary>
        /// SmartGSの応答をプリンタに送る。filter は応答(ijoperation/ijresponse)に対する追加の成功条件。
        /// </summary>
        bool SetConfigurationWithoutStartJob(string printerStatusName, string sendParam, string currentSupportCode, Predicate<Dictionary<string, List<string>>> filter);
    }

    /// <summary>
    /// IVEC通信の設定 (PU2:ネットワーク, PU3:USB)
    /// </summary>
    public interface IIvecSettingInfo
    {
        /// <summary>
        /// Retry settings for the network path (PU2), kept apart from the USB set so each can be
        /// tuned alone.
        /// </summary>
        IPrinterCommInfo PU2IvecSettingInfo { get; set; }

        /// <summary>
        /// Retry settings for the USB path (PU3).
        /// </summary>
        IPrinterCommInfo PU3IvecSettingInfo { get; set; }
    }

    /// <summary>
    /// プリンタ通信の設定
    /// </summary>
    public interface IPrinterCommInfo
    {
        /// <summary>読み込み内容が空の場合に読み直す時間(ms)</summary>
        int PuConnectionTimeout { get; set; }

        /// <summary>試行回数</summary>
        int PuConnectionTryCount { get; set; }

        /// <summary>リトライ待ち時間(ms)</summary>
        int PuConnectionRetryWaitTime { get; set; }
    }

    /// <summary>
    /// インク情報
    /// </summary>
    public interface IInkInfoData
    {
        /// <summary>
        /// Color name of one ink as the printer reports it.
        /// </summary>
        string InkColorName { get; set; }

        /// <summary>
        /// State of that ink as the printer reports it.
        /// </summary>
        string InkStatus { get; set; }

        /// <summary>
        /// Position of this ink in display order; a list of these records can be sorted by it.
        /// </summary>
        int InkOrder { get; set; }
    }
}
