using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SearchCLSBackground ナビゲータ
    /// </summary>
    public class SearchCLSBackgroundRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // The read uses null-conditionals, so an empty history gives a null command name and
            // falls to the default branch; routing here depends only on the command name.
            string commandName = ActivityHistory.LastCommandAsClone?.CommandName;

            switch (commandName)
            {
                // Connecting to a chosen target goes on to download the printer's information
                // before the connection screen.
                case CommandNames.SetTargetAndConnect:
                    return @"PrinterInfoDLAfterCLSInductionViewModel";

                case CommandNames.Connect:
                    // プリンタのWi-Fi接続設定がタイムアウトした/未完のまま終了したをしたとき
                    return @"CLSConnectionViewModel";

                case CommandNames.ConnectOtherPrinter:
                    // プリンタ選択戻る ⇒ TRLマニュアル
                    return @"WebTRLManualViewModel";

                case CommandNames.OtherConnectIFInPopup:
                    // プリンタ選択戻る ⇒ プリンタ選択
                    return @"SelectIFForUniqueProductsViewModel";

                // An alternative method goes to the same manual screen as choosing another
                // printer.
                case CommandNames.AlternativeMethod:
                    return @"WebTRLManualViewModel";

                // A null return means this navigator has no next screen for the command it saw.
                default:
                    return null;
            }
        }
    }
}
