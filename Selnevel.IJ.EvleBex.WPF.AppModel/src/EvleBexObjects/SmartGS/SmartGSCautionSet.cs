using System.Linq;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS;
using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;
using Selnevel.IJ.Setup.Core.ICoreObjects;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexObjects.SmartGS {
    /// <summary>
    /// The Data which is specific to Appmodel.
    /// The each data on the caution view
    /// </summary>
    internal class SmartGSCautionSet : ISmartGSCautionSet {
        #region AppModel

        /// <summary>
        /// AppModel Constructor.
        /// </summary>
        /// <param name="cautionElm">Caution detail data from Core.</param>
        public SmartGSCautionSet(Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ICautionDetailData cautionElm) {
            this.Message = cautionElm?.Message ?? string.Empty;
            this.ImagePath = cautionElm?.ImagePath ?? string.Empty;
        }

        #endregion

        #region Interface
        public string Message { get; set; } = string.Empty;
        public string ImagePath { get; set; } = string.Empty;
        #endregion
    }

}
