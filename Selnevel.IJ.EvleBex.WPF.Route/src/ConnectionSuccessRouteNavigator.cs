using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// ConnectionSuccess ナビゲータ
    /// </summary>
    public class ConnectionSuccessRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // ネットワークプリンタへの接続成功後、データ参照・アップロードする
            return @"UniqueProductsDLViewModel";
        }
    }
}
