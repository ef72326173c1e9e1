using System.Collections.Generic;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexObjects.SmartGS {
    /// <summary>
    /// The Data which is specific to Appmodel.
    /// The combo box of SmartGS.
    /// </summary>
    internal class SmartGSListData : ISmartGSListData {
        #region AppModel

        /// <summary>
        /// AppModel Constructor.
        /// </summary>
        /// <param name="listData">List data.</param>
        public SmartGSListData(Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.IListData listData) {
            // A null list entry becomes an item with empty Title and Param rather than being
            // skipped, so list positions stay the same.
            this.Title = listData?.Title ?? string.Empty;
            this.Param = listData?.Param ?? string.Empty;
        }

        #endregion

        #region Interface
        /// <summary>
        /// The content of the Combo.
        /// </summary>
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// The packet data to send back to the service.
        /// </summary>
        public string Param { get; set; } = string.Empty;

        #endregion
    }
}
