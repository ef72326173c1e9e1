/*
 * Routes from SelectIFForUniqueProductsViewModel by last command. The Wi-Fi selection reads an
 * eight-slot process result array. It tests, in order, slot one, slot zero, the Wi-Fi adapter
 * state, and only then the induction result with its flags. The wired selection reads slot two
 * directly. Other commands map to fixed screens: the USB connection check, the router check or CLS
 * connection, with null for anything unmatched.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
	/// <summary>
	/// SelectIFForUniqueProductsViewModelからのルート
	/// </summary>
	public class SelectIFForUniqueProductsRouteNavigator : RouteNavigatorBase
    {
		/// <summary>
		/// 直前のコマンドに対する次の画面の名前を取得する
		/// </summary>
		/// <returns>次の画面の名前</returns>
		public override string GetNextViewModelName()
		{
            var lastCommand = ActivityHistory.LastCommandAsClone?.CommandName;
            // One array serves both the Wi-Fi and wired cases, which read different slots: slot
            // two for wired, the others for Wi-Fi.
            var lastResult = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
            switch (lastCommand)
            {
                case ViewModelCommandNameTypes.InnerGotoNextCommand:
                    return ViewModelNameTypes.ConnectionCheckForUSBPrinterViewModel;
                case ViewModelCommandNameTypes.InnerGotoCheckRouterCommand:
                    return ViewModelNameTypes.WirelessRouterCheckViewModel;
                case ViewModelCommandNameTypes.SelectWifiIfInnerCommand:
                    // Wi-Fi slot layout: 0 network hit, 1 susbHit, 3 induction result, 4 forced
                    // back home, 5 user return, 6 application installed, 7 adapter state. Slot two
                    // is not read here, and the array must hold at least eight elements.
                    var networkHit = lastResult?[0] as bool?;
                    var susbHit = lastResult?[1] as bool?;
                    var inductionResult = lastResult?[3] as AppCLSInductionResult?;
                    var shouldBeForcedToBackToHome = lastResult?[4] as bool?;
                    var isUserBackToFormerWindow = lastResult?[5] as bool?;
                    var isApplicationInstalled = lastResult?[6] as bool?;
                    // Precedence example: slots {true, true} take the susbHit branch because it is
                    // tested before networkHit, while {true, false} goes to the network printer
                    // connection check. Past those, {false, false, _, FIRST_INDUCTION, true,
                    // false, _, WIFI_CONNECT} gives WebTRLManualWithBackButtonViewModel; with slot
                    // five true it gives InductionLocationServiceViewModel.
                    var wifiNicState = lastResult?[7] as WifiNicState?;
                    //ダイレクト接続の機種(搭載するIFはWi-Fi)が含まれるか
                    if (susbHit == true)
                    {
                        //アプリケーションがインストール済みかどうか
                        if (isApplicationInstalled == true)
                        {
                            //ダイレクトセットアップ情報取得へ遷移
                            return ViewModelNameTypes.SelectIFForWirelessDirectViewModel;
                        }
                        else
                        {
                            //無線LAN(ダイレクト接続用)案内ビュー
                            return ViewModelNameTypes.SelectIFForWirelessViewModel;
                        }
                    }
                    //検索結果がWi-Fi子機が搭載されているもののみか
                    else if (networkHit == true)
                    {
                        //ネットワークプリンタ接続確認へ遷移
                        return ViewModelNameTypes.ConnectionCheckForNWPrinterViewModel;
                    }
                    //オペレーションシステム(OS)上でWi-Fi子機が構成されているか
                    else if (IsWifiNicConnected(wifiNicState))
                    {
                        //誘導登録済み(=誘導URLが取得できている)か？
                        if (inductionResult == AppCLSInductionResult.FIRST_INDUCTION)
                        {
                            //Web-TRLを表示せず、Web-CLS誘導ページ表示もしくはcaNotify誘導ページ表示
                            if (shouldBeForcedToBackToHome == true)
                            {
                                //遷移元がユーザ操作かどうか
                                if (isUserBackToFormerWindow == true)
                                {
                                    //Web-CLSもしくはcaNotify誘導
                                    return ViewModelNameTypes.InductionLocationServiceViewModel;
                                }
                                //Web-TRLを表示
                                return ViewModelNameTypes.WebTRLManualWithBackButtonViewModel;
                            }
                            else
                            {
                                // Reached with FIRST_INDUCTION whenever the forced flag is not
                                // true, whatever the user return flag holds.
                                return ViewModelNameTypes.WCKeyCheckViewModel;
                            }
                        }
                        //誘導登録済み(=誘導URLが取得できていない)か？
                        else if (inductionResult == AppCLSInductionResult.FIRST_INDUCTION_FAILED)
                        {
                            //Web-TRLを表示せず、遷移元がユーザ操作の場合
                            if (shouldBeForcedToBackToHome == true && isUserBackToFormerWindow == true)
                            {
                                //Web-CLSもしくはcaNotify誘導
                                return ViewModelNameTypes.InductionLocationServiceViewModel;
                            }
                            //Web-TRLを表示
                            return ViewModelNameTypes.WebTRLManualWithBackButtonViewModel;
                        }
                        //誘導未登録
                        else
                        {
                            //未誘導
                            return ViewModelNameTypes.WebTRLManualWithBackButtonViewModel;
                        }
                    }
                    //オペレーションシステム(OS)上でWi-Fi子機が構成されていない
                    else
                    {
                        // Reached when neither hit flag is true and the adapter state is anything
                        // but WIFI_CONNECT. In that case the induction result is never examined.
                        return ViewModelNameTypes.WirelessRouterCheckViewModel;
                    }
                case ViewModelCommandNameTypes.SelectWiredIfInnerCommand:
                    // This cast requires a non-null array with a boxed bool in slot two. A null
                    // array or another type throws here rather than reaching WebTRLWiredViewModel.
                    if ((bool)lastResult[2])
                    {
                        return ViewModelNameTypes.ConnectionCheckForNWPrinterViewModel;
                    }
                    return ViewModelNameTypes.WebTRLWiredViewModel;
                // ConnectCommand and InnerGotoCheckRouterCommand ignore the process result.
                case ViewModelCommandNameTypes.ConnectCommand:
                    return ViewModelNameTypes.CLSConnectionViewModel;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Wi-Fi子機が構成されているかを確認する
        /// </summary>
        /// <param name="wifiNicState">Wi-Fiの状態</param>
        /// <returns>TRUE 構成/FALSE 構成せず</returns>
        private bool IsWifiNicConnected(WifiNicState? wifiNicState)
        {
			// Null or any state other than WIFI_CONNECT fails the constant pattern, so the method
			// returns false.
			if (wifiNicState is WifiNicState.WIFI_CONNECT)
			{
                return true;
			}
            return false;
        }
    }
}
