/*
 * Routes from SmartGSViaUsbCompleteViewModel by last command. UsbSetupCommand goes to the USB
 * connection check. WifiInfraSetupCommand defers to a helper that reads a three-slot result array:
 * induction result, forced back home and application installed. The helper's tree ends at
 * InductionLocationService, WCKeyCheck or WebTRLManualWithSelectIF, and the same tree appears in
 * SmartGSViaUsbDownloadRouteNavigator.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
	/// <summary>
	/// SmartGSViaUsbCompleteViewModelからのルート
	/// </summary>
	public class SmartGSViaUsbCompleteRouteNavigator : RouteNavigatorBase
    {
		/// <summary>
		/// 直前のコマンドに対する次の画面の名前を取得する
		/// </summary>
		/// <returns>次の画面の名前</returns>
		public override string GetNextViewModelName()
		{
			// CommandName is read without a null check, so a recorded command is required.
			var lastCommand = ActivityHistory.LastCommandAsClone.CommandName;
			switch (lastCommand)
			{
				case ViewModelCommandNameTypes.WifiInfraSetupCommand:
					// Only this case reads the process result, which the helper fetches from
					// ActivityHistory itself.
					return GetNextViewModelNameForSelectWifiInfraSetup();
				case ViewModelCommandNameTypes.UsbSetupCommand:
					return ViewModelNameTypes.ConnectionCheckForUSBPrinterViewModel;
				default:
					// Any unmatched command returns null without touching the process history.
					return null;
			}
		}

        /// <summary>
        /// もう一方のSmartGS(WiFi用)のケースに対する、次の画面の名前を取得する
        /// </summary>
        /// <returns>次の画面の名前</returns>
        private string GetNextViewModelNameForSelectWifiInfraSetup()
        {
            // A missing array or mistyped slot yields null, which every branch below treats as not
            // true or no match. A present array needs at least three elements.
            var lastResult = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
            var inductionResult = lastResult?[0] as AppCLSInductionResult?;
            var shouldBeForcedToBackToHome = lastResult?[1] as bool?;
            // Outcome summary: either induction value gives InductionLocationService when slots
            // one and two are both true. FIRST_INDUCTION with slot one not true gives WCKeyCheck.
            // Every other combination gives WebTRLManualWithSelectIF.
            var isApplicationInstalled = lastResult?[2] as bool?;

            //初回誘導URLを取れているか？
            if (inductionResult == AppCLSInductionResult.FIRST_INDUCTION)
            {
                //Web-TRLを表示しない設定になっているか
                if (shouldBeForcedToBackToHome == true)
                {
                    //WCAインストール済みか
                    if (isApplicationInstalled == true)
                    {
                        // Within the FIRST_INDUCTION branch, only a true forced flag together with
                        // a true installed flag reaches this.
                        return ViewModelNameTypes.InductionLocationServiceViewModel;
                    }
                    //WCAインストールされていない
                    else
                    {
                        //Web-TRL表示
                        return ViewModelNameTypes.WebTRLManualWithSelectIFViewModel;
                    }
                }
                else
                {
                    //Wizardからでは紐づける元のアカウントがないため、WCからダウンロードさせるように促す
                    return ViewModelNameTypes.WCKeyCheckViewModel;
                }
            }
            //誘導URLを取れているか？
            else if (inductionResult == AppCLSInductionResult.FIRST_INDUCTION_FAILED)
            {
                //Web-TRLを表示するかどうか
                if (shouldBeForcedToBackToHome != true)
                {
                    // The test here is != true, so a null forced flag also shows Web-TRL. For
                    // example, {FIRST_INDUCTION_FAILED, null, true} returns
                    // WebTRLManualWithSelectIFViewModel.
                    return ViewModelNameTypes.WebTRLManualWithSelectIFViewModel;
                }
                else
                {
                    //WCAインストール済みか
                    if (isApplicationInstalled == true)
                    {
                        //WCAインストール済みなので遷移
                        return ViewModelNameTypes.InductionLocationServiceViewModel;
                    }
                    //WCAインストールされていない
                    else
                    {
                        //保険でWeb-TRL
                        return ViewModelNameTypes.WebTRLManualWithSelectIFViewModel;
                    }
                }
            }
            //誘導が未登録
            else
            {
                // Any other induction value, including null from a missing array, ends on this
                // screen regardless of the flags.
                return ViewModelNameTypes.WebTRLManualWithSelectIFViewModel;
            }
        }
    }
}
