using Selnevel.IJ.Setup.Core.ICoreObjects;

namespace Selnevel.IJ.Setup.Core.CoreObjects
{
    /// <summary>
    /// 機能拡張したDEVICE_STATUS要求の解析結果を保持する
    /// </summary>
    public class FixedPrinterStatusInfo : IFixedPrinterStatusInfo
    {

        /// <summary>
        /// プリンタのDEVICE IDを保持します
        /// </summary>
        public string DeviceID { get; set; }

        /// <summary>
        /// DEVICE STATUS情報
        /// </summary>
        public string Pdr { get; set; }
    }
}
