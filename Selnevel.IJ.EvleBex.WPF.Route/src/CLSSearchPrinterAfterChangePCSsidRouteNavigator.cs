/*
 * Routes from the printer search that follows the PC SSID change by the last command in
 * ActivityHistory: Continue tries the Wi-Fi profile connection, while ReturnToOriginalSsid and
 * AutoNavigate both go to the SSID return screen.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// CLSSearchPrinterAfterChangePCSsid ナビゲータ
    /// </summary>
    public class CLSSearchPrinterAfterChangePCSsidRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // Only the command decides.
            string commandName = ActivityHistory.LastCommandAsClone?.CommandName;

            switch (commandName)
            {
                // 継続
                case CommandNames.Continue:
                    return "CLSConnectWithWifiProfileViewModel";

                // 戻る
                case CommandNames.ReturnToOriginalSsid:
                    return "CLSReturnPCSsidViewModel";

                // AutoNavigate shares the return target, so an automatic advance from this screen
                // leads to the same place as choosing to go back.
                case CommandNames.AutoNavigate:
                    return "CLSReturnPCSsidViewModel";

                default:
                    return null;
            }
        }
    }
}
