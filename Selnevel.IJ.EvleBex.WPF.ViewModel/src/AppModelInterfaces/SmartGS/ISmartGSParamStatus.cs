using System.Collections.Generic;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS
{
    /// <summary>
    /// GSの画面遷移状態
    /// </summary>
    public interface ISmartGSParamStatus
    {
        /// <summary>
        /// 処理完了に必要な時間（単位：分）
        /// </summary>
        double ProcessingMinuteString { get; }

        /// <summary>
        /// 処理の残り時間（単位：分）
        /// </summary>
        int ProcessingRemainTime { get; }

        /// <summary>
        /// 処理の総時間（単位：分）
        /// </summary>
        int ProcessingTotalTime { get; }

        /// <summary>
        /// プリンターの表示へ表示状態
        /// </summary>
        string PrinterStatus { get; }

        /// <summary>
        /// インク情報
        /// </summary>
        List<ISmartGSInkInfoData> InkInfos { get; set; }

        /// <summary>
        /// サポートコード
        /// </summary>
        string CurrentSupportCode { get; }

    }
}
