/*
 * Routes from the interface selection screen for unique products. USB goes to the USB connection
 * check, ConnectCommand goes to CLSConnectionViewModel and unknown commands return null. The
 * wireless and wired choices read a five-element array from the last process: nicFlag in slot 0,
 * infraFlag in slot 1, infraNicFlag in slot 2, a WifiNicState in slot 3 and a WiredNicState in
 * slot 4.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// インターフェイス選択の次画面を扱うクラス
    /// インターフェイス選択画面（専用商品）のみなので、これでのみ使用します。
    /// SelectIFForUniqueProductsViewModelに対してRouteNavigationAttributeに指定します。
    /// </summary>
    internal class SelectIFForUniqueProductsRouteNavigator : RouteNavigatorBase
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


                    //Webサーチで検出した場合
                    bool nicFlag = (bool)lastProcessResult[0];
                    bool infraFlag = (bool)lastProcessResult[1];
                    WifiNicState wifiState = (WifiNicState)lastProcessResult[3];
                    WiredNicState wireState = (WiredNicState)lastProcessResult[4];


                    // The checks run in a fixed order: infraFlag first, then nicFlag, then the NIC
                    // states. For example, infraFlag false with nicFlag true opens
                    // ConnectionCheckForNWPrinterViewModel whatever the Wi-Fi state. With both
                    // flags false, Wi-Fi Connected opens WCKeyCheckViewModel.
                    if (infraFlag)
                    {
                        //Infraモード選択
                        return nameof(ViewModels.SelectIFForWirelessViewModel);
                    }
                    else if (nicFlag)
                    {
                        //通信確認中へ移行
                        return nameof(ViewModels.ConnectionCheckForNWPrinterViewModel);
                    }
                    else if (wifiState == WifiNicState.Connected)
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

                    //ルータ情報
                    bool infraNicFlag = (bool)lastProcessResult[2];

                    //有線接続で検出済みの場合
                    if (infraNicFlag)
                    {
                        //通信確認中へ移行
                        return nameof(ViewModels.ConnectionCheckForNWPrinterViewModel);
                    }

                    //WebTRL処理
                    return nameof(ViewModels.WebTRLWiredViewModel);


                // ConnectCommand needs no process result and is routed before the array is
                // touched.
                case nameof(ConnectCommand):
                    // DeviceDetail情報から接続設定を行う
                    return nameof(ViewModels.CLSConnectionViewModel);

                default:
                    // 経路が特定できない場合はnull
                    return null;
            }
        }
    }
}
