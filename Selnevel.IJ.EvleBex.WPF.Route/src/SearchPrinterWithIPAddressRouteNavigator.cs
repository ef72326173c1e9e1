/*
 * Routes from the IP address search by the last command in ActivityHistory: AutoNavigate goes to
 * the success screen without checking any process result, and SearchAgain goes back to address
 * input.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SearchPrinterWithIPAddress ナビゲータ
    /// </summary>
    public class SearchPrinterWithIPAddressRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // Any other or null command name yields null.
            switch (ActivityHistory.LastCommandAsClone?.CommandName)
            {
                case CommandNames.AutoNavigate:
                    return @"SearchPrinterWithIPAddressSuccessViewModel";

                case CommandNames.SearchAgain:
                    return @"InputIPAddressViewModel";

                default:
                    return null;
            }
        }
    }
}
