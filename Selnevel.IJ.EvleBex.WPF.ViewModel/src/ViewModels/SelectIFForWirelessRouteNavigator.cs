/*
 * Routes from the wireless mode selection screen. InnerGotoNextCommand always goes to the network
 * connection check. SelectInfraInnerCommand reads a three-element array from the last process: a
 * nullable flag in slot 0 and the Wi-Fi and wired NIC states in slots 1 and 2. From these it picks
 * the connection check, the key check or the manual WebTRL screen, and other commands return null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// 無線LAN選択時の次画面を扱うクラス
    /// 無線LAN選択画面のみなので、これでのみ使用します。
    /// SelectIFForWirelessViewModelに対してRouteNavigationAttributeに指定します。
    /// </summary>
    internal class SelectIFForWirelessRouteNavigator : RouteNavigatorBase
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
                    //通信確認中へ移行
                    return nameof(ViewModels.ConnectionCheckForNWPrinterViewModel);
                case "SelectInfraInnerCommand":
                    //それぞれの状態を変数へ。
                    bool? isInfraNicAvailable = (bool?) lastProcessResult?[0];
                    WifiNicState wifiState = (WifiNicState) lastProcessResult?[1];
                    WiredNicState wireState = (WiredNicState) lastProcessResult?[2];

                    //Infra検出ずみ
                    if (isInfraNicAvailable == true)
                    {
                        //通信確認中へ移行
                        return nameof(ViewModels.ConnectionCheckForNWPrinterViewModel);
                    }

                    // Once the flag is not true, Wi-Fi Connected, or Wi-Fi Enable with wired
                    // Connected, opens WCKeyCheckViewModel. For example, Enable with wired in any
                    // other state goes to the manual screen.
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

                default:
                    // 経路が特定できない場合はnull
                    return null;
            }
        }
    }
}
