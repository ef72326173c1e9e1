/*
 * Carries SmartGS data both ways: IParamSmartGsStatus is what was read from the printer, including
 * inks, supported parameters and progress counts, and IParamSmartGsAction is the reply sent back,
 * its three fields matching the first three arguments of
 * IIvecHandler.SetConfigurationWithoutStartJob.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;

    /// <summary>
    /// プリンタから取得したSmartGSの状態
    /// </summary>
    public interface IParamSmartGsStatus
    {
        bool IsSmartGSSupport { get; set; }

        bool IsInitialStatus { get; set; }

        string PrinterStatus { get; set; }

        List<IInkInfoData> InkInfo { get; }

        List<string> SupportParam { get; }

        string CurrentSupportCode { get; set; }

        bool IsProcessingStatus { get; set; }

        /// <summary>
        /// Progress is total and remaining in ProcessingUnit; total 10 with remain 4 means 6 done.
        /// </summary>
        int ProcessingTotal { get; set; }

        int ProcessingRemain { get; set; }

        string ProcessingUnit { get; set; }
    }

    /// <summary>
    /// プリンタに送るSmartGSの応答
    /// </summary>
    public interface IParamSmartGsAction
    {
        string PrinterStatusName { get; set; }

        string SendParam { get; set; }

        string CurrentSupportCode { get; set; }
    }
}
