namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    using System;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

    /// <summary>
    /// The detect USB Device screen
    /// </summary>
    public class DetectUSBDeviceViewModel : ConnectionSuccessViewModelBase
    {
        #region Protected props

        protected IMSetupConnectionUseCase MsConnectionUsecase { get; }

        #endregion Protected props
        #region Constructor

        /// <summary>
        /// Initializes instance by starting a search for printer.
        /// </summary>
        /// <param name="objectArgs">The package object from last view.</param>
        public DetectUSBDeviceViewModel(object[] objectArgs) : base(objectArgs)
        {
            MsConnectionUsecase = ExtractAppUseCase<IMSetupConnectionUseCase>();

            StartupProcess = () =>
            {
                // Without a target printer there is nothing to adjust, and startup still reports
                // success.
                if (MsConnectionUsecase.TargetPrinter == null)
                {
                    return true;
                }

                // Settings if USB is also supported according to Profile and USB is detected
                if (MsConnectionUsecase.TargetPrinter.SupportIFPriorityList.Count == 1
                    && MsConnectionUsecase.TargetPrinter.SupportIFPriorityList.Contains(SupportIF.Usb) == true
                    && MsConnectionUsecase.TargetPrinter.IsUsbConnected == true)
                {
                    // Saving information for file save
                    MsConnectionUsecase.SetTargetPrinterAsUsb();
                }

                return true;
            };
        }

        #endregion Constructor
    }
}
