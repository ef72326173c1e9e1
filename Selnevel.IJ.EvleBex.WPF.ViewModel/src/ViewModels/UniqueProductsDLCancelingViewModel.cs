/*
 * Specializes the shared download-canceling view model: its canceled-popup command shows the
 * unique-download cancel dialog, then detaches from the online process use case's change
 * notifications.
 */
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;


namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// Cancel Canceling View Model
    /// </summary>
    public class UniqueProductsDLCancelingViewModel : DLCancelingViewModelBase
    {
        /// <summary>
        /// UniqueProductsDLCanceling Constructor
        /// </summary>
        /// <param name="objectArgs">window object args</param>
        public UniqueProductsDLCancelingViewModel(object[] objectArgs)
                : base(objectArgs)
        {
            // Registered as a ReturnViewAsync command under its own property name.
            this.ShowCanceledPopupCommand = this.RegisterCommand(new System.Action(
                () =>
                {
                    //  Show Popup Dialog
                    this.ShowPopupDialog(PopupType.UniqueDownloadCancel);
                    // The popup is shown first; after this line, property changes from the online
                    // process no longer reach OnlineProcessPropertyChanged.
                    this.OnlineProcessUseCase.PropertyChanged -= this.OnlineProcessPropertyChanged;
                }
                ), "ShowCanceledPopupCommand", ViewCommandType.ReturnViewAsync);
        }
    }
}
