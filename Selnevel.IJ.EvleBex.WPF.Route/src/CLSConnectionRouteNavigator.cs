/*
 * Routes from the CLS connection screen by the base navigator's last command name, and for
 * AutoNavigate also by the last process result; unhandled commands yield null.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// CLSConnection ナビゲータ
    /// </summary>
    public class CLSConnectionRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // LastCommand is dereferenced without a null check, so a command must be recorded
            // before this is called.
            switch (LastCommand.CommandName)
            {
                case CommandNames.AutoNavigate:
                    // The unboxing cast expects a boxed ViewProcessResult; a null or differently
                    // typed result throws instead of reaching the failure branch.
                    if ((ViewProcessResult)LastProcess.ProcessResult == ViewProcessResult.AllSucceed)
                    {
                        // CLS接続設定成功
                        return @"CLSSendSettingsViewModel";
                    }
                    else
                    {
                        // CLS接続設定失敗
                        return @"CLSFailViewModel";
                    }

                // 現在接続しているSSIDを選ぼうとしたとき
                case CommandNames.InnerGotoNext:
                    return @"CLSSendSettingsViaSelectSsidViewModel";

                // Wi-Fi起動に失敗したとき
                case CommandNames.InnerGotoClsFail:
                    return @"CLSFailViewModel";

                // ネットワークを選択しようとしたとき
                case CommandNames.OtherSelectionButton:
                    return @"CLSDisconnectViewModel";

                default:
                    return null;
            }
        }
    }
}
