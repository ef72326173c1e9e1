using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// CheckLocationService ナビゲータ
    /// </summary>
    public class CheckLocationServiceRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // プリンタの接続確認方法／選択をしたのち、電源接続確認
            return @"CheckPowerSupplyViewModel";
        }

    }
}
