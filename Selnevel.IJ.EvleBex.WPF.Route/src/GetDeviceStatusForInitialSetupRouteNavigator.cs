/*
 * Routes from the device status step by the last command in ActivityHistory. For WifiInfraSetup it
 * delegates to a helper that reads a three-slot object array from the last process: the induction
 * result, whether the printer was set before, and whether location service is on. USB commands go
 * to the USB connection check, OtherConnectIF goes to interface selection, AutoNavigate goes to
 * the USB download, and other commands yield null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// GetDeviceStatusForInitialSetup ナビゲータ
    /// </summary>
    public class GetDeviceStatusForInitialSetupRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // There is no null-conditional here, so a recorded command is required.
            switch (ActivityHistory.LastCommandAsClone.CommandName)
            {
                // 無線接続でのセットアップ
                case CommandNames.WifiInfraSetup:
                    return GetNextViewModelNameForSelectWifiInfraSetup();

                // USB接続でのセットアップ(NoWifi対応)
                case CommandNames.UsbSetup:
                    return @"ConnectionCheckForUSBPrinterViewModel";

                case CommandNames.ConnectByUSB:
                    return @"ConnectionCheckForUSBPrinterViewModel";

                case CommandNames.OtherConnectIF:
                    return @"SelectIFForUniqueProductsViewModel";


                // SmartGS ﾀﾞｳﾝﾛｰﾄﾞ(ﾌﾟﾘﾝﾀ USB接続、シークエンスPluginSetup/PopupSetup時)
                case CommandNames.AutoNavigate:
                    return @"SmartGSViaUsbDownloadViewModel";

                default:
                    return null;
            }
        }
        /// <summary>
        /// Returns InductionLocationService only when the printer was set before and location is
        /// on; a successful induction on a printer not set before goes to the key check, and
        /// everything else goes to the manual with interface selection.
        /// </summary>
        string GetNextViewModelNameForSelectWifiInfraSetup()
        {
            // A non-null array needs at least three elements because the indexes are fixed; a null
            // array leaves all three values null.
            var lastProcessResultValue = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
            var inductionResult = lastProcessResultValue?[0] as AppCLSInductionResult?;
            var isPrinterSettingtedPreviously = lastProcessResultValue?[1] as bool?;
            var isLocationServiceOn = lastProcessResultValue?[2] as bool?;

            // Example: [SUCCEED, true, false] passes the outer test, fails the location test and
            // falls through to the final return.
            if (inductionResult is AppCLSInductionResult.CLS_INDUCTION_SUCCEED)
            {
                // プリンタの無線スイッチがONになっている場合：位置情報ONの案内(ON案内→OS設定ダイアログ→戻ってきたら)
                if (isPrinterSettingtedPreviously is true)
                {
                    // 本体が既に設定済の場合
                    if (isLocationServiceOn is true)
                    {
                        // 位置情報がONの場合
                        return "InductionLocationServiceViewModel";
                    }
                }
                else
                {
                    // プリンタを切り替え。本体が設定の途中の場合
                    return "WCKeyCheckViewModel";
                }
            }
            else if (inductionResult is AppCLSInductionResult.CLS_INDUCTION_FAIL)
            {
                // プリンタの無線スイッチがOFFになっている場合
                if (isPrinterSettingtedPreviously is true && isLocationServiceOn is true)
                {
                    // 位置情報がONの場合
                    return "InductionLocationServiceViewModel";
                }
                else
                {
                    // 位置情報がOFFの場合
                    return "WebTRLManualWithSelectIFViewModel";
                }
            }

            return "WebTRLManualWithSelectIFViewModel";
        }
    }
}
