using Selnevel.IJ.EvleBex.WPF.ViewModel.VMInterfaces;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.VMObjects {
    /// <summary>
    /// SmartGSありの場合のコーション情報
    /// </summary>
    public class SmartGSCautionSet : ISmartGSCautionSet {
        /// <summary>
        /// メッセージ
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 画像パス
        /// </summary>
        public string ImagePath { get; set; }
    }
}
