using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexObjects.SmartGS {
    /// <summary>
    /// The Data which is specific to Appmodel.
    /// AppView Data for SmartGS.
    /// </summary>
    internal class SmartGSViewData : ISmartGSViewData {
        #region AppModel

        /// <summary>
        /// AppModel Constructor.
        /// </summary>
        /// <param name="viewData">View Data.</param>
        internal SmartGSViewData(IViewData viewData) {
            // Unlike the other data classes this constructor rejects null; CreateViewData checks
            // first and returns null instead.
            if (viewData == null) {
                throw new ArgumentNullException(nameof(viewData));
            }

            // Any one of the three auto-reply flags marks the scene as auto-reply.
            this.IsAutoReply = viewData.IsAutoReplyWithActionLangage
                    || viewData.IsAutoReplyWithActionCountry
                    || viewData.IsAutoReplyWithActionTime;
            this.TitleStr = viewData.Title;
            // The service sends line breaks as the two characters backslash and n; they are turned
            // into real newlines here.
            this.DescriptionStr = viewData.Message?.Replace("\\n", "\n");
            // "%d" is rewritten to "{0}" so string.Format can fill in the value, e.g. "Remaining
            // %d min" becomes "Remaining {0} min".
            this.ProgressString = viewData.ProgressString?.Replace("%d", "{0}");

            this.IsShowInkView = viewData.IsShowInkView;
            this.IsShowComboBox = viewData.IsListView;
            this.IsShowCautionLink = viewData.IsShowCaution;
            this.IsShowProcessing = viewData.IsProgressView;

            // Exactly one of the two image paths is set: the ink view image when the ink view
            // shows, otherwise the main animation image.
            if (this.IsShowInkView == true) {
                this.MainAnimeImagePathStr = null;
                this.IkvAnimeImagePathStr = viewData.ImagePath;
            }
            else {
                this.MainAnimeImagePathStr = viewData.ImagePath;
                this.IkvAnimeImagePathStr = null;
            }

            // List items are only built when the combo box is shown, so ListDatas stays empty for
            // scenes without one.
            if (this.IsShowComboBox == true && viewData.ListDataList != null) {
                foreach (var listData in viewData.ListDataList) {
                    this.ListDatas.Add(new SmartGSListData(listData));
                }
            }

            // Caution text, items and close button are only filled when the caution link is shown
            // and caution data exists; otherwise they keep their defaults.
            if (this.IsShowCautionLink == true && viewData.Caution != null) {
                this.CautionLinkStr = viewData.Caution.Title;

                if (viewData.Caution.CautionDetailList != null) {
                    foreach (var cautionData in viewData.Caution.CautionDetailList) {
                        this.SmartGSCautionSetList.Add(new SmartGSCautionSet(cautionData));
                    }
                }

                // Only the first caution button's title is used, for the close button; it is null
                // when there are no buttons.
                this.CloseDialogButtonStr = viewData.Caution.ButtonList?.FirstOrDefault()?.Title;
            }

            // Buttons are added for every scene regardless of view flags, in the order the service
            // gives them.
            if (viewData.ButtonList != null) {
                foreach (var buttonData in viewData.ButtonList) {
                    this.ButtonList.Add(new SmartGSButtonData(buttonData));
                }
            }
        }

        /// <summary>
        /// Make a new instance for the initial view.
        /// </summary>
        /// <returns>Initial view data.</returns>
        internal static ISmartGSViewData CreateInitialViewData() {
            // The initial view has all flags false, empty strings and no buttons.
            return new SmartGSViewData();
        }

        /// <summary>
        /// Make a new view model retrieved from core.
        /// The data is what provided from the service.
        /// </summary>
        /// <param name="viewData">View data retrieved from core.</param>
        /// <returns>View data to use in WPF.</returns>
        internal static ISmartGSViewData CreateViewData(IViewData viewData) {
            if (viewData == null) {
                return null;
            }

            return new SmartGSViewData(viewData);
        }

        /// <summary>
        /// Create a new instance for the Error View.
        /// </summary>
        /// <returns>Error View.</returns>
        internal static ISmartGSViewData CreateErrorViewData() {
            // The error view holds only the single Exit button and no text.
            return new SmartGSViewData(SmartGSButtonData.CreateErrorButton());
        }

        /// <summary>
        /// Hide constructor.
        /// </summary>
        private SmartGSViewData() {
        }

        /// <summary>
        /// Hide constructor.
        /// </summary>
        /// <param name="buttonData">BUtton data to add to the list.</param>
        private SmartGSViewData(ISmartGSButtonData buttonData) {
            this.ButtonList.Add(buttonData);
        }

        #endregion

        #region Interface
        /// <summary>
        /// Flag if AutoReply data exist in viewData or not.
        /// true : AutoReply exists.
        /// false: AutoReply doesn't exist.
        /// </summary>
        public bool IsAutoReply { get; set; }

        /// <summary>
        /// Flag if Ink progress data exist in viewData or not.
        /// true : Ink progress data exists.
        /// false: Ink progress data doesn't exist.
        /// </summary>
        public bool IsShowInkView { get; set; }

        /// <summary>
        /// Flag if Combo Box exist in viewData or not.
        /// true : Combo Box exists.
        /// false: Combo Box doesn't exist.
        /// </summary>
        public bool IsShowComboBox { get; set; }

        /// <summary>
        /// Flag if Process View exist in viewData or not.
        /// true : Process View exists.
        /// false: Process View doesn't exist.
        /// </summary>
        public bool IsShowProcessing { get; set; }

        /// <summary>
        /// Flag if Caution view exist in viewData or not.
        /// true : Caution view exists.
        /// false : Caution view doesn't exist.
        /// </summary>
        public bool IsShowCautionLink { get; set; }

        /// <summary>
        /// The String for the Title.
        /// </summary>   
        public string TitleStr { get; set; } = string.Empty;

        /// <summary>
        /// The path for the picture to display.
        /// </summary>
        public string MainAnimeImagePathStr { get; set; } = string.Empty;

        /// <summary>
        /// The path for the Image for the Main Device to display.
        /// </summary>
        public string IkvAnimeImagePathStr { get; set; } = string.Empty;

        /// <summary>
        /// The String for teh Description to display.
        /// </summary>
        public string DescriptionStr { get; set; } = string.Empty;

        /// <summary>
        /// The String of the Progress.
        /// </summary>
        public string ProgressString { get; set; } = string.Empty;

        /// <summary>
        /// The sting to display on the button which closes the caution dialog.
        /// </summary>
        public string CloseDialogButtonStr { get; set; } = string.Empty;

        /// <summary>
        /// The string for the link to caution dialog.
        /// </summary>
        public string CautionLinkStr { get; set; } = string.Empty;

        /// <summary>
        /// The list of buttons to display on the UI.
        /// </summary>
        public List<ISmartGSButtonData> ButtonList { get; set; } = new List<ISmartGSButtonData>();

        /// <summary>
        /// The List data for the combo which is provided from the service.
        /// </summary>
        public List<ISmartGSListData> ListDatas { get; set; } = new List<ISmartGSListData>();

        /// <summary>
        /// The caution item list for the Caution dialog.
        /// </summary>
        public List<ISmartGSCautionSet> SmartGSCautionSetList { get; set; }
            = new List<ISmartGSCautionSet>();
        #endregion
    }
}
