using System.Linq;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexObjects.SmartGS {
    /// <summary>
    /// The Data which is specific to Appmodel.
    /// The data for the Ink to show on the MainDevice.
    /// </summary>
    internal class SmartGSInkInfoData : ISmartGSInkInfoData {
        #region AppModel

        /// <summary>
        /// AppModel Constructor.
        /// </summary>
        /// <param name="inkInfo">Ink status from IVEC.</param>
        /// <param name="tmpImageStr">Image data of the Main Device. Newly created because the some different.</param>
        /// <param name="tmpImagePath">Image path of the Main Device. Newly created because the some different.</param>
        public SmartGSInkInfoData(Setup.Core.ICoreHandlers.IIvecHandler.IInkInfoData inkInfo, string tmpImageStr, string tmpImagePath) {
            // A null inkInfo gives order 0 and empty strings, so the view can bind without null
            // checks.
            this.InkOrder = (inkInfo != null) ? inkInfo.InkOrder : 0;
            this.InkColorName = inkInfo?.InkColorName ?? string.Empty;
            this.InkStatus = inkInfo?.InkStatus ?? string.Empty;
            // Image text and path come from lookups the caller makes, not from inkInfo, and may be
            // null when nothing matched.
            this.InkImageStr = tmpImageStr ?? string.Empty;
            this.InkImagePath = tmpImagePath ?? string.Empty;
        }
        #endregion

        #region Interface
        public int InkOrder { get; set; }
        public string InkColorName { get; set; } = string.Empty;
        public string InkStatus { get; set; } = string.Empty;
        public string InkImageStr { get; set; } = string.Empty;
        public string InkImagePath { get; set; } = string.Empty;
        #endregion
    }
}
