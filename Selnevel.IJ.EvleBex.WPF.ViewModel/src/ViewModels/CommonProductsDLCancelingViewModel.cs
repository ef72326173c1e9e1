namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

    /// <summary>
    /// The download cancel dialog.
    /// </summary>
    public class CommonProductsDLCancelingViewModel : DLCancelingViewModelBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonProductsDLCancelingViewModel" /> class.
        /// </summary>
        /// <param name="objectArgs">it is argument object to delivery from View.</param>
        public CommonProductsDLCancelingViewModel(object[] objectArgs) : base(objectArgs)
        {
            // Shows the common download cancel popup, then detaches the base handler so progress
            // changes from the still-running online process no longer reach this dialog once it
            // has been confirmed.
            ShowCanceledPopupCommand = RegisterCommand(() =>
            {
                // popup Window only Common UI
                ShowPopupDialog(PopupType.CommonDownloadCancel);

                OnlineProcessUseCase.PropertyChanged -= OnlineProcessPropertyChanged;
            }, nameof(ShowCanceledPopupCommand), ViewCommandType.Sync);
        }

        #endregion Constructor
    }
}
