using System;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexObjects.SmartGS {
    /// <summary>
    /// The Data which is specific to Appmodel.
    /// The button data of SmartGS.
    /// </summary>
    internal class SmartGSButtonData : ISmartGSButtonData {
        #region AppModel

        /// <summary>
        /// AppModel Constructor.
        /// </summary>
        /// <param name="buttonData">Button Data.</param>
        public SmartGSButtonData(IButtonData buttonData) {
            // A null source leaves PositionType and ActionType at their enum defaults and Title
            // and SendData empty, rather than throwing.
            if (buttonData == null) {
                return;
            }
            // Core enums are mapped to view model enums here so the view never depends on the core
            // types; unmapped values become Empty / NonActionButton.
            this.PositionType = this.ConvertButtonPosition(buttonData.ButtonPositionType);
            this.ActionType = this.ConvertButtonAction(buttonData.ButtonActionType);
            this.Title = buttonData.Title;
            // SendData is what gets sent back to the service when the button is pressed, so it is
            // copied unchanged.
            this.SendData = buttonData.SendData;
        }

        /// <summary>
        /// Create a new instance for the Error Button.
        /// </summary>
        /// <returns>Error Button.</returns>
        internal static SmartGSButtonData CreateErrorButton() {
            // The error button is always a single centered Exit button with empty Title and
            // SendData, since no service data exists for it.
            return new SmartGSButtonData(
                Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonPosition.SingleButton,
                Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonType.Exit);
        }

        /// <summary>
        /// Hide constructor.
        /// </summary>
        /// <param name="position">The pisition of the button.</param>
        /// <param name="actionType">The type of the button.</param>
        private SmartGSButtonData(
            Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonPosition position,
            Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonType actionType) {
            // Title and SendData keep their empty-string initializers on this path.
            this.PositionType = this.ConvertButtonPosition(position);
            this.ActionType = this.ConvertButtonAction(actionType);
        }

        /// <summary>
        /// Convet the value from Button position in core to button position in ViewModel.
        /// </summary>
        /// <param name="buttonPositionType">Position in core enum.</param>
        /// <returns>Position in ViewModel enum.</returns>
        private SmartGSButtonPosition ConvertButtonPosition(
            Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonPosition buttonPositionType) {

            // A lone (single) button takes the Next position, as the positive one does.
            switch (buttonPositionType) {
                case Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonPosition.SingleButton:
                    return SmartGSButtonPosition.Next;

                case Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonPosition.NegativeButton:
                    return SmartGSButtonPosition.Cancel;

                case Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonPosition.PositiveButton:
                    return SmartGSButtonPosition.Next;

                // Any position added to the core enum later falls through to Empty until a case
                // is added here.
                default:
                    return SmartGSButtonPosition.Empty;
            }
        }

        /// <summary>
        /// Convet the value from Button action in core to button action in ViewModel.
        /// </summary>
        /// <param name="actionType">Type in core enum.</param>
        /// <returns>Type in ViewModel enum.</returns>
        private ViewModel.Properties.SmartGSButtonType ConvertButtonAction(
            Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonType actionType) {

            switch (actionType) {
                case Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonType.Start:
                    return SmartGSButtonType.SendData;

                case Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonType.Cancel:
                    return SmartGSButtonType.SendData;

                case Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonType.Next:
                    return SmartGSButtonType.Next;

                case Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonType.Back:
                    return SmartGSButtonType.Back;

                // Start, Cancel and Refresh (retry) send the button's SendData to the printer.
                case Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonType.Refresh:
                    return SmartGSButtonType.SendData;

                case Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonType.Exit:
                    return SmartGSButtonType.ShowWebManualForConnectionError;

                case Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonType.Caution:
                    return SmartGSButtonType.CloseDialog;

                // A list scene's confirming button sends the chosen item; the manual button opens
                // the printer-error manual.
                case Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonType.Select:
                    return SmartGSButtonType.SendSelectedData;

                case Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.ButtonType.Manual:
                    return SmartGSButtonType.ShowWebManual;

                // Unmapped actions get no action instead of throwing, so one unexpected button
                // does not break the whole screen.
                default:
                    return SmartGSButtonType.NonActionButton;
            }
        }
        #endregion

        #region Interface
        /// <summary>
        /// The position of the button.
        /// </summary>
        public SmartGSButtonPosition PositionType { get; }

        /// <summary>
        /// The type of the button.
        /// </summary>
        public ViewModel.Properties.SmartGSButtonType ActionType { get; }

        /// <summary>
        /// The Text to display on the button.
        /// </summary>
        public string Title { get; } = string.Empty;

        /// <summary>
        /// The packet data to send back to the service.
        /// </summary>
        public string SendData { get; set; } = string.Empty;

        /// <summary>
        /// The command executed by the button.
        /// </summary>
        public CommandExecutor Command { get; set; }
        #endregion
    }
}
