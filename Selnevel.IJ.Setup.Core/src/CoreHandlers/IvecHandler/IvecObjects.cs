/*
 * Plain data holders for the IVEC handlers. ParamSmartGsStatus and InkInfoData hold values read
 * back from a printer. ParamSmartGsAction holds the same three values that
 * SetConfigurationWithoutStartJob sends. IvecSettingInfo holds one PrinterCommInfo per route, and
 * IvecHandler takes its try count, retry wait and re-read time from the one that matches its
 * route.
 */
namespace Selnevel.IJ.Setup.Core.CoreHandlers.IvecHandler
{
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;
    using Selnevel.IJ.Setup.Core.ICoreObjects;

    /// <summary>
    /// プリンタから取得したSmartGSの状態
    /// </summary>
    public class ParamSmartGsStatus : IParamSmartGsStatus
    {
        public bool IsSmartGSSupport { get; set; }

        public bool IsInitialStatus { get; set; }

        public string PrinterStatus { get; set; }

        /// <summary>
        /// Get-only and created empty, so it is never null and is filled with Add.
        /// </summary>
        public List<IInkInfoData> InkInfo { get; } = new List<IInkInfoData>();

        /// <summary>
        /// Same as InkInfo: never null, starts empty.
        /// </summary>
        public List<string> SupportParam { get; } = new List<string>();

        public string CurrentSupportCode { get; set; }

        public bool IsProcessingStatus { get; set; }

        public int ProcessingTotal { get; set; }

        public int ProcessingRemain { get; set; }

        public string ProcessingUnit { get; set; }
    }

    /// <summary>
    /// プリンタに送るSmartGSの応答
    /// </summary>
    public class ParamSmartGsAction : IParamSmartGsAction
    {
        public string PrinterStatusName { get; set; }

        public string SendParam { get; set; }

        public string CurrentSupportCode { get; set; }
    }

    /// <summary>
    /// インク情報
    /// </summary>
    public class InkInfoData : IInkInfoData
    {
        public string InkColorName { get; set; }

        public string InkStatus { get; set; }

        public int InkOrder { get; set; }
    }

    /// <summary>
    /// IVEC通信の設定
    /// </summary>
    public class IvecSettingInfo : IIvecSettingInfo
    {
        /// <summary>
        /// IvecHandler&lt;ICnmpu3Wrapper&gt; takes PU3IvecSettingInfo; any other type argument
        /// takes this one.
        /// </summary>
        public IPrinterCommInfo PU2IvecSettingInfo { get; set; }

        public IPrinterCommInfo PU3IvecSettingInfo { get; set; }
    }

    /// <summary>
    /// プリンタ通信の設定
    /// </summary>
    public class PrinterCommInfo : IPrinterCommInfo
    {
        /// <summary>
        /// Milliseconds, because IvecHandler compares it with Stopwatch.ElapsedMilliseconds to
        /// bound re-reads of an empty reply.
        /// </summary>
        public int PuConnectionTimeout { get; set; }

        /// <summary>
        /// IvecHandler treats values below 1 as one try.
        /// </summary>
        public int PuConnectionTryCount { get; set; }

        /// <summary>
        /// Milliseconds between rounds; negative values become 0.
        /// </summary>
        public int PuConnectionRetryWaitTime { get; set; }
    }
}
