/*
 * Routes from the location service guidance by the last command in ActivityHistory: location off
 * goes to the manual with a back button, location on goes to the key check, OtherConnectIF goes to
 * one of two interface selections, and other commands yield null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// InductionLocationService ナビゲータ
    /// </summary>
    public class InductionLocationServiceRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            string commandName = ActivityHistory.LastCommandAsClone?.CommandName;

            switch (commandName)
            {
                // ７．設定ｷｰ入力案内：位置情報OFFで進めるを選択
                case CommandNames.InnerNextLocationServiceOff:
                    return @"WebTRLManualWithBackButtonViewModel";

                // ８．位置情報ON状態で、を選択
                case CommandNames.InnerNextLocationServiceOn:
                    return @"WCKeyCheckViewModel";

                case CommandNames.OtherConnectIF:
                    // Only a boxed true result picks the unique-products selection; false, null, a
                    // missing process or another type picks the common one.
                    return (ActivityHistory.LastProcessAsClone?.ProcessResult is true) ? "SelectIFForUniqueProductsViewModel" :
                                        "SelectIFForCommonProductsViewModel";

                default:
                    return null;
            }
        }
    }
}
