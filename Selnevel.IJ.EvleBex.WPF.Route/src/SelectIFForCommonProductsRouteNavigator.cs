/*
 * Routes from SelectIFForCommonProductsViewModel by last command. The Wi-Fi selection reads a
 * four-slot process result array: induction result, forced back home flag, user return flag and
 * Wi-Fi adapter state. It checks the adapter first, then the induction result, then the two flags.
 * Other commands map directly: proceeding goes to the USB connection check, wired selection to
 * WebTRLWiredViewModel and IP search to address entry. Anything else yields null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
	/// <summary>
	/// SelectIFForCommonProductsViewModelからの遷移
	/// </summary>
	public class SelectIFForCommonProductsRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 直前のコマンドに対する、次の画面の名前を取得する
        /// </summary>
        /// <returns>次の画面の名前</returns>
        public override string GetNextViewModelName()
        {
            // Both reads are null-conditional, and the as cast gives null for a non-array result.
            // Reading them before the switch therefore does not throw for commands that ignore
            // them.
            var lastCommand = ActivityHistory.LastCommandAsClone?.CommandName;
            var lastResult = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
            switch (lastCommand)
            {
                case ViewModelCommandNameTypes.InnerGotoNextCommand:
                    return ViewModelNameTypes.ConnectionCheckForUSBPrinterViewModel;
                case ViewModelCommandNameTypes.SelectWifiIfInnerCommand:
                    // In the Wi-Fi case the array needs at least four elements. Each as cast turns
                    // a mistyped slot, or every slot of a missing array, into null, which no ==
                    // comparison below treats as true or as a matching enum.
                    var inductionResult = lastResult?[0] as AppCLSInductionResult?;
                    var shouldBeForcedToBackToHome = lastResult?[1] as bool?;
                    var isUserBackToFormerWindow = lastResult?[2] as bool?;
                    // The adapter state is tested first. Any state other than WIFI_CONNECT,
                    // including null, goes to the router check without looking at the induction
                    // result. For example, {FIRST_INDUCTION, false, null, WIFI_CONNECT} passes
                    // this check, skips the forced branch and gives WCKeyCheckViewModel.
                    var wifiNicState = lastResult?[3] as WifiNicState?;
                    //OS上でWi-Fi子機が構成されているか
                    if (!IsWifiNicConnected(wifiNicState))
                    {
                        //WIFI子機がない場合はルータ確認へ
                        return ViewModelNameTypes.WirelessRouterCheckViewModel;
                    }
                    //誘導登録済み(=誘導URLが取得できている)か？
                    else if (inductionResult == AppCLSInductionResult.FIRST_INDUCTION)
                    {
                        //Web-TRLを表示しない設定になっているか？
                        if (shouldBeForcedToBackToHome == true)
                        {
                            //ユーザ操作で遷移してきているか？
                            if (isUserBackToFormerWindow == true)
                            {
                                //Web-CLSもしくはCaNotifyへ遷移
                                return ViewModelNameTypes.InductionLocationServiceViewModel;
                            }
                            //自動遷移で遷移してきた場合、
                            else
                            {
                                //WISで何とかできないMPがWIL上で存在しない(アプリインストール前にWi-Fiの接続が構成されていなければならない）
                                //ので、ここを通るケースは存在しない。
                                //存在しないケースだが、失敗したときのビューモデルに飛ばしておく
                                return ViewModelNameTypes.WebTRLManualWithBackButtonViewModel;
                            }
                        }
                        //Web-TRLを表示しない設定になっていない
                        else
                        {
                            //Web-TRLからCLSで作成したユーザアカウントを紐づけする画面へ
                            return ViewModelNameTypes.WCKeyCheckViewModel;
                        }
                    }
                    //誘導登録済み(=誘導URLが取得できていない)か？
                    else if (inductionResult == AppCLSInductionResult.FIRST_INDUCTION_FAILED)
                    {
                        //Web-TRLを表示しない設定になっているか？
                        if (shouldBeForcedToBackToHome == true)
                        {
                            //ユーザ操作で遷移してきているか？
                            if (isUserBackToFormerWindow == true)
                            {
                                //Web-CLSもしくはCaNotifyへ遷移
                                return ViewModelNameTypes.InductionLocationServiceViewModel;
                            }
                            //自動遷移で遷移してきた場合、
                            else
                            {
                                //WISで何とかできないMPがWIL上で存在しない(アプリインストール前にWi-Fiの接続が構成されていなければならない）
                                //ので、ここを通るケースは存在しない。
                                //存在しないケースだが、失敗したときのビューモデルに飛ばしておく
                                return ViewModelNameTypes.WebTRLManualWithBackButtonViewModel;
                            }
                        }
                        //Web-TRLを表示しない設定になっていない
                        else
                        {
                            // FIRST_INDUCTION_FAILED without a true forced flag lands here. For
                            // example, {FIRST_INDUCTION_FAILED, false, true, WIFI_CONNECT} gives
                            // this screen even though the user return flag is true.
                            return ViewModelNameTypes.WebTRLManualWithBackButtonViewModel;
                        }
                    }
                    //未誘導
                    else
                    {
                        // Any other induction value, including null, reaches this screen
                        // regardless of both flags.
                        return ViewModelNameTypes.WebTRLManualWithBackButtonViewModel;
                    }
                // The wired and IP search commands ignore the process result entirely.
                case ViewModelCommandNameTypes.SelectWiredIfInnerCommand:
                    return ViewModelNameTypes.WebTRLWiredViewModel;
                case ViewModelCommandNameTypes.IPSearchButtonCommand:
                    return ViewModelNameTypes.InputIPAddressViewModel;
                // A null command name also lands here, since a switch on a null string matches no
                // case.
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
            // The constant pattern on a nullable enum is false for null, so only an explicit
            // WIFI_CONNECT counts as configured.
            if (wifiNicState is WifiNicState.WIFI_CONNECT)
            {
                return true;
            }
            return false;
        }
	}
}
