/*
 * Routes from SmartGSViaUsbDownloadViewModel by last command. Two USB commands go to the USB
 * connection check, OtherConnectIFCommand to SelectIFForUniqueProductsViewModel and automatic
 * navigation to the starter screen. WifiInfraSetupCommand goes to a helper that decides from a
 * three-slot result array. The helper mirrors the one in SmartGSViaUsbCompleteRouteNavigator.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
	/// <summary>
	/// SmartGSViaUsbDownloadViewModel からのルート
	/// </summary>
	public class SmartGSViaUsbDownloadRouteNavigator : RouteNavigatorBase
	{
		/// <summary>
		/// 直前のコマンドに対する、次の画面の名前を取得する
		/// </summary>
		/// <returns>次の画面の名前</returns>
		public override string GetNextViewModelName()
		{
			// The command name is dereferenced directly, so the history must hold a last command.
			var lastCommand = ActivityHistory.LastCommandAsClone.CommandName;
			switch (lastCommand) {
				case ViewModelCommandNameTypes.WifiInfraSetupCommand:
					return GetNextViewModelNameForSelectWifiInfraSetup();
				case ViewModelCommandNameTypes.UsbSetupCommand:
					return ViewModelNameTypes.ConnectionCheckForUSBPrinterViewModel;
				// ConnectByUSBCommand and UsbSetupCommand share a destination, and neither reads
				// the process result.
				case ViewModelCommandNameTypes.ConnectByUSBCommand:
					return ViewModelNameTypes.ConnectionCheckForUSBPrinterViewModel;
				case ViewModelCommandNameTypes.OtherConnectIFCommand:
					return ViewModelNameTypes.SelectIFForUniqueProductsViewModel;
				case ViewModelCommandNameTypes.AutoNavigateCommand:
					return ViewModelNameTypes.SmartGSViaUsbStarterViewModel;
				default:
					// Unlisted commands return null.
					return null;
			}
		}

		/// <summary>
		/// もう一方のSmartGS(WiFi用)のケースに対する、次の画面の名前を取得する
		/// </summary>
		/// <returns>次の画面の名前</returns>
		private string GetNextViewModelNameForSelectWifiInfraSetup()
		{
			// The as casts make a missing array or mistyped slot read as null rather than throw.
			// The array, when present, needs three or more elements.
			var lastResult = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
			var inductionResult = lastResult?[0] as AppCLSInductionResult?;
			var shouldBeForcedToBackToHome = lastResult?[1] as bool?;
			// Slots: 0 induction result, 1 forced back home, 2 application installed.
			// InductionLocationServiceViewModel needs slots one and two true under either
			// induction value, WCKeyCheckViewModel needs FIRST_INDUCTION with slot one not true,
			// and everything else falls to WebTRLManualWithSelectIFViewModel.
			var isApplicationInstalled = lastResult?[2] as bool?;

            //初回誘導URLを取れているか？
			if (inductionResult == AppCLSInductionResult.FIRST_INDUCTION)
			{
				//Web-TRLを表示しない設定になっているか
				if (shouldBeForcedToBackToHome == true)
				{
                    //WCAインストール済みか
					if (isApplicationInstalled==true)
					{
						// In this branch, both flags must be exactly true.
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
                    // Because this tests != true, both false and null take this path. For example,
                    // {FIRST_INDUCTION_FAILED, false, true} gives this screen despite the
                    // installed flag.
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
                // Covers a null induction result and any enum value other than the two handled
                // above.
                return ViewModelNameTypes.WebTRLManualWithSelectIFViewModel;
            }
        }
    }
}
