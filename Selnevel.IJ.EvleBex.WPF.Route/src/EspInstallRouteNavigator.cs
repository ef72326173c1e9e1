using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// EspInstall ナビゲータ
    /// </summary>
    public class EspInstallRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // EspInstall では常に クイックサーチを行わせる
            // クイックサーチ中に、NicDriverのインストールを行わせる
            return @"CheckLocationServiceViewModel";
        }
    }
}
