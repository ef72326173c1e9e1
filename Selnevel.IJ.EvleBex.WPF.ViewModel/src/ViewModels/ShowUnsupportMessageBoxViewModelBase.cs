/*
 * Warns the user when a detected printer is unsupported and leaves the cancel reaction to derived
 * screens. The message-box command picks one detected printer and excludes it from later
 * selection. It then records the printer in a shared static list, fires the analyze hook and shows
 * a CLS or USB variant of the message. OK opens the unsupported-device web page and closes the
 * window, while Cancel runs the derived class's InnerCommandForSelectCancel. IsMessageboxShow is
 * set when the command starts, and either answer clears it.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    using System;
    using System.Linq;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

    public abstract class ShowUnsupportMessageBoxViewModelBase : EvleBexViewModelBase
    {
        #region Protected Props

        protected IMSetupConnectionUseCase MsUseCase { get; }

        #endregion

        /// <summary>
        /// Static, so one list is shared by every instance of every derived screen. The function
        /// returns the current value for a null argument. Otherwise it appends the printer to the
        /// existing value when that is an IList&lt;object&gt;, or starts a one-element list.
        /// </summary>
        public static UsageInfo UnSupportDeviceIDList { get; } = new UsageInfo(
            (printerObject) =>
            {
                if(printerObject == null)
                {
                    return UnSupportDeviceIDList.Value;
                }

                // Add printer object to list
                var result = UnSupportDeviceIDList.Value as System.Collections.Generic.IList<object>;
                if (result != null)
                {
                    result.Add(printerObject);
                    return result;
                }
                else
                {
                    return new System.Collections.Generic.List<object>() { printerObject };
                }
            }, "UnSupportDeviceIDList");

        #region Public properties

        public bool IsMessageboxShow { get; set; }

        /// <summary>
        /// Gets or sets the command of ShowMessageBox.
        /// </summary>
        public CommandExecutor ShowMessageBoxCommand { get; set; }

        public abstract CommandExecutor InnerCommandForSelectCancel { get; set; }

        /// <summary>
        /// Gets or sets the action which set analyze event.
        /// </summary>
        public Action SetAppAnalyzeEvent { get; set; }

        /// <summary>
        /// Gets or sets the command of processing after OK button of messageBox is pressed.
        /// </summary>
        public CommandExecutor InnerCommandForSelectOKUnsupportedDevice { get; set; }

        #endregion

        public ShowUnsupportMessageBoxViewModelBase(object[] objectArgs) : base(objectArgs, SkipBackState.ShowContinuously)
        {
            MsUseCase = ExtractAppUseCase<IMSetupConnectionUseCase>();

            ShowMessageBoxCommand = RegisterCommand(() =>
            {
                IsMessageboxShow = true;
                // Descending order on the bool puts printers detected as CLS first, so a CLS
                // printer is chosen over the others. First throws when nothing was detected, so
                // this command needs a non-empty printer list.
                var targettedPrinter = MsUseCase.DetectedAllPrinters.OrderByDescending(mp => mp.IsDetectedAsClsPrinter).First();

                // Ignore printer from candidate of selection.
                MsUseCase.SetIgnorePrinters(targettedPrinter);

                UnSupportDeviceIDList.UpdateByFunc(targettedPrinter);

                SetAppAnalyzeEvent();

                MessageBoxType msgBoxType;
                if (targettedPrinter.IsDetectedAsClsPrinter)
                {
                    msgBoxType = MessageBoxType.DetectUnsupportedPrinterCLS;
                }
                else
                {
                    msgBoxType = MessageBoxType.DetectUnsupportedPrinterUSB;
                }

                // Only an Ok result runs the follow-up command from here.
                if (ShowMessageBox(msgBoxType, targettedPrinter.DeviceID) == MessageBoxReturnType.Ok)
                {
                    InnerCommandForSelectOKUnsupportedDevice.Execute();
                }
            }, nameof(ShowMessageBoxCommand), ViewCommandType.Sync);

            InnerCommandForSelectOKUnsupportedDevice = RegisterInnerCommand(() =>
            {
                MsUseCase.OpenWebViaBrowser(WebManualType.WEB_UnsupportedDevice, false);
                CloseWindow();
                IsMessageboxShow = false;
            }, nameof(InnerCommandForSelectOKUnsupportedDevice), ViewCommandType.Fire);

            // The inherited cancel command is routed to the abstract cancel command before the
            // flag is cleared.
            InnerMessageBoxCancelCommand = RegisterInnerCommand(() =>
            {
                InnerCommandForSelectCancel.Execute();
                IsMessageboxShow = false;
            }, nameof(InnerMessageBoxCancelCommand), ViewCommandType.Async);

            // This no-op default lets the message-box command call the hook safely when a derived
            // class assigns nothing. Derived constructors run after this one and can replace it.
            SetAppAnalyzeEvent = () => { };
        }
    }
}
