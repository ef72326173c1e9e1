using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The View Model class for prnt-f-wifi-power screen
    /// </summary>
    public class WirelessNicEnableViewModel : EvleBexViewModelBase
    {
        #region Private Members

        /// <summary>
        /// The member of MsConnectionUsecase
        /// </summary>
        private readonly IMSetupConnectionUseCase msUseCase;

        #endregion

        /// <summary>
        /// Gets the IsChangeWirelessNicState in UsageInfoManager
        /// </summary>
        public IUsageInfo IsChangeWirelessNicState { get; } = new UsageInfo("IsChangeWirelessNicState");

        /// <summary>
        /// Initializes a new instance of the WirelessNicEnableViewModel class.
        /// </summary>
        /// <param name="objectArgs">Default parameter</param>
        public WirelessNicEnableViewModel(object[] objectArgs)
            : base(objectArgs, ExitButtonState.NoCancel)
        {
            // Get use case from constructor parameter
            msUseCase = ExtractAppUseCase<IMSetupConnectionUseCase>();
            // The flag is reset to false on every construction so that a value left from an
            // earlier visit is not reported.
            IsChangeWirelessNicState?.UpdateByValue(false);

            // To register PreNextProcess
            PreNextProcess = () =>
            {
                // Check nic state
                msUseCase.CheckNicState();

                // Check wifi nic state
                if (msUseCase.LatestWifiNicState == WifiNicState.Connected || msUseCase.LatestWifiNicState == WifiNicState.Enable)
                {
                    IsChangeWirelessNicState?.UpdateByValue(true);
                }

                // The event is sent after the flag is updated so it carries the state just
                // checked.
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_wireless_nic_state);

                // Navigation always goes ahead whatever the adapter state is.
                return true;
            };
        }
    }
}
