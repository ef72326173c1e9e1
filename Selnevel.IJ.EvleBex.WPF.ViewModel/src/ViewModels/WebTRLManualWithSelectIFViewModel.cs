using System.Linq;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Base = Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The View Model class for web-other-manual-withselectif screen
    /// </summary>
    public class WebTRLManualWithSelectIFViewModel : EvleBexViewModelBase
    {
        #region Private Members

        /// <summary>
        /// The member of MsConnectionUsecase
        /// </summary>
        private readonly IMSetupConnectionUseCase msUseCase;

        /// <summary>
        /// Private member to store NextButtonEnable
        /// </summary>
        private bool isNextButtonEnable;
        #endregion

        /// <summary>
        /// Initializes a new instance of the WebTRLManualWithSelectIFViewModel class.
        /// </summary>
        /// <param name="objectArgs">Default parameter</param>
        public WebTRLManualWithSelectIFViewModel(object[] objectArgs)
           : base(objectArgs, ExitButtonState.NoCancel)
        {
            // Get use case from constructor parameter
            msUseCase = ExtractAppUseCase<IMSetupConnectionUseCase>();

            // To register OpenWebManualCommand
            OpenWebManualCommand = RegisterCommand(() =>
            {
                // Next stays disabled until the user has opened the manual at least once; it is
                // never turned off again on this page.
                IsNextButtonEnable = true;
                msUseCase.OpenWebViaBrowser(WebManualType.WEB_TUTOManual, isNeedDeviceID: true);
            }, nameof(OpenWebManualCommand), ViewCommandType.Investigate);

            // To register OtherConnectIFCommand
            OtherConnectIFCommand = RegisterCommand(() =>
            {
                GoToNext();
            }, nameof(OtherConnectIFCommand), ViewCommandType.MoveNextPage);
        }

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether NextButtonEnable.
        /// </summary>
        public bool IsNextButtonEnable
        {
            get
            {
                // Unlike SetViewStateProperty in the setter, the getter reads the field directly,
                // so it starts false on every new instance.
                return isNextButtonEnable;
            }

            set
            {
                SetViewStateProperty(ref isNextButtonEnable, value);
            }
        }

        /// <summary>
        /// Gets or sets the OpenWebManualCommand
        /// </summary>
        public Base.CommandExecutor OpenWebManualCommand { get; set; }

        /// <summary>
        /// Gets or sets the OtherConnectIFCommand
        /// </summary>
        public Base.CommandExecutor OtherConnectIFCommand { get; set; }
        #endregion
    }
}
