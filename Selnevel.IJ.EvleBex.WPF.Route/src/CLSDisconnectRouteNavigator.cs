using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// CLSDisconnect ナビゲータ
    /// </summary>
    public class CLSDisconnectRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // プリンタの設定に戻る
            return @"WebTRLManualViewModel";
        }
    }
}
