/*
 * Always moves from the network printer connection check screen to
 * ConnectionCheckForNWPrinterSuccessViewModel. Neither the last command nor any process result is
 * consulted, so this route never branches.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// 無線LAN通信確認中画面での次画面を扱うクラス
    /// 無線LAN通信確認中画面のみなので、これでのみ使用します。
    /// ConnectionCheckForNWPrinterViewModelに対してRouteNavigationAttributeに指定します。
    /// </summary>
    internal class ConnectionCheckForNWPrinterRouteNavigator : RouteNavigatorBase
    {
        internal override string GetNextViewModelName()
        {
            return nameof(ViewModels.ConnectionCheckForNWPrinterSuccessViewModel);
        }
    }
}
