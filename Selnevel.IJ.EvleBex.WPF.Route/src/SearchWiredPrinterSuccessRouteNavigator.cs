/*
 * Routes from the wired search success screen by the base navigator's last command: NextButton
 * goes to the network printer connection check, and OtherPrinter goes to the failure screen.
 */
using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SearchWiredPrinterSuccess ナビゲータ
    /// </summary>
    public class SearchWiredPrinterSuccessRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // A missing command or any other name yields null.
            switch (LastCommand?.CommandName)
            {
                case CommandNames.NextButton:
                    return @"ConnectionCheckForNWPrinterViewModel";

                case CommandNames.OtherPrinter:
                    return @"SearchWiredPrinterFailViewModel";

                default:
                    return null;
            }
        }
    }
}
