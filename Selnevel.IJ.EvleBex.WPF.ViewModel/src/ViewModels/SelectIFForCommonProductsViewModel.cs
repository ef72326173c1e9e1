/*
 * Lets the user pick a connection interface for common products, defaults to Wi-Fi when none is
 * set, and sends each choice to its next step. USB goes straight on through the inner next
 * command. Wi-Fi and wired LAN first check the network adapters and show a popup when neither
 * adapter is connected. The IP search button records the wifi usage value and sends the
 * setup-begin event before moving on. PreNextProcessForSelectNWIF packs induction,
 * location-service, admin and Wi-Fi adapter state for the network path.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// ViewModel for SelectIFForCommonProducts Page.
    /// </summary>
    public class SelectIFForCommonProductsViewModel : SelectIFViewModelBase
    {
        /// <summary>
        /// constructor of <see cref="SelectIFForCommonProductsViewModel"/>
        /// </summary>
        /// <param name="objectArgs">object array.</param>
        public SelectIFForCommonProductsViewModel(object[] objectArgs) : base(objectArgs)
        {
            // A value of 0 is treated as unset, so Wi-Fi becomes the preselected choice.
            if (SelectedIF == 0)
            {
                SelectedIF = ConnectIF.Wifi;
            }

            IPSearchButtonCommand = RegisterCommand(
                () =>
                {
                    // update usage info of the selected interface.
                    MsUseCase.SelectedIFStr?.UpdateByValue("wifi");

                    // The event is sent after the usage value is updated, so the event is
                    // collected with the wifi value in place.
                    CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_setupbegin);
                    GoToNext();
                },
                nameof(IPSearchButtonCommand),
                ViewCommandType.GoForwardCommand);

            NextButtonCommand = RegisterCommand(
                () =>
                {
                    // USB needs no adapter check, so it skips the preparation and the popup path
                    // entirely.
                    if (SelectedIF == ConnectIF.Usb)
                    {
                        MsUseCase.SelectedIF = ConnectAllIF.Usb;
                        InnerGotoNextCommand.Execute();
                    }
                    else
                    {
                        // Navigation preparation starts before the adapter check and is stopped
                        // again only on the failure branch, where the page stays put.
                        PrepareForNavigate();
                        // The adapter states are refreshed here, so the test below reads the
                        // latest Wi-Fi and wired states.
                        MsUseCase.CheckNicState();
                        // It continues when either adapter is connected, even if that adapter does
                        // not match the choice; for example, Wi-Fi selected with only wired
                        // connected still takes the Wi-Fi path.
                        if ((MsUseCase.LatestWifiNicState != WifiNicState.Connected) && (MsUseCase.LatestWiredNicState != WiredNicState.Connected))
                        {
                            StopPreparingNavigate();
                            ShowPopupCommand.Execute();
                        }
                        else
                        {
                            // Only Wi-Fi and wired LAN have a branch here; each sets the matching
                            // use case interface before running its own inner command.
                            if (SelectedIF == ConnectIF.Wifi)
                            {
                                MsUseCase.SelectedIF = ConnectAllIF.WifiInfra;
                                SelectWifiIfInnerCommand.Execute();
                            }
                            else if (SelectedIF == ConnectIF.WiredLan)
                            {
                                MsUseCase.SelectedIF = ConnectAllIF.Wired;
                                SelectWiredIfInnerCommand.Execute();
                            }
                        }
                    }
                },
                nameof(NextButtonCommand),
                ViewCommandType.GoForwardCommand);
        }

        /// <summary>
        ///     Command executor which do the actual work of running this command.
        /// </summary>
        public CommandExecutor IPSearchButtonCommand { get; set; }

        /// <inheritdoc />
        public override object PreNextProcessForSelectNWIF() => new object[]
        {
            MsUseCase.IsInductionToCLSAfterSelectIF(),
            MsUseCase.IsDeniedLocationService(),
            MsUseCase.IsAdminAccount(),
            MsUseCase.LatestWifiNicState,
        };
    }
}
