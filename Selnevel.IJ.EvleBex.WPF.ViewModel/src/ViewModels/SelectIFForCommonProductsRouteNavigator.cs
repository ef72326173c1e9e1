/*
 * Routes from the interface selection screen for common products by the last command name. USB
 * goes to the USB connection check, wired goes to WebTRLWiredViewModel and IP search goes to
 * address entry. The wireless choice reads the last process result array, with a WifiNicState in
 * slot 0 and a WiredNicState in slot 1. It opens the key check screen when Wi-Fi is connected, or
 * enabled while the wired adapter is connected, and the manual WebTRL screen otherwise.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// インターフェイス選択の次画面を扱うクラス
    /// インターフェイス選択画面（共通商品）のみなので、これでのみ使用します。
    /// SelectIFForCommonProductsViewModelに対してRouteNavigationAttributeに指定します。
    /// </summary>
    internal class SelectIFForCommonProductsRouteNavigator : RouteNavigatorBase
    {
        internal override string GetNextViewModelName()
        {
            //最後に行ったのはコマンドか
            var lastCommandName = ActivityHistory.LastCommandAsClone?.CommandName;
            //最後に行ったのはプロセスか
            var lastProcessResult = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];

            switch (lastCommandName)
            {
                case "InnerGotoNextCommand":
                    // USB接続ボタンによる遷移
                    return nameof(ViewModels.ConnectionCheckForUSBPrinterViewModel);
                case "SelectWifiIfInnerCommand":
                    // IF選択 -> 無線
                    WifiNicState wifiState = (WifiNicState) lastProcessResult?[0];
                    WiredNicState wireState = (WiredNicState) lastProcessResult?[1];

                    //Webサーチから来た時にInfraStructureが選択されたとき
                    if (wifiState == WifiNicState.Connected)
                    {
                        //通信確認中に移動
                        return nameof(ViewModels.WCKeyCheckViewModel);
                    }
                    else if (wifiState == WifiNicState.Enable && wireState == WiredNicState.Connected)
                    {
                        //通信確認中に移動
                        return nameof(ViewModels.WCKeyCheckViewModel);
                    }
                    else
                    {
                        //WebTRLエラー(手動画面)
                        return nameof(ViewModels.WebTRLManualWithBackButtonViewModel);
                    }


                case "SelectWiredIfInnerCommand":
                    //WebTRL
                    return nameof(ViewModels.WebTRLWiredViewModel);
                case "IPSearchButtonCommand":
                    // IPアドレス検索
                    return nameof(ViewModels.InputIPAddressViewModel);
                default:
                    // 経路が特定できない場合はnull
                    return null;
            }
        }
    }
}
