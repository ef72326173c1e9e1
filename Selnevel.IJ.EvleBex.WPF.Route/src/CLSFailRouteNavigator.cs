/*
 * Routes from the CLS failure screen by the last command recorded in ActivityHistory:
 * InnerGotoNext goes to the manual, OtherConnectIF goes back to interface selection, and anything
 * else yields null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// CLSFail ナビゲータ
    /// </summary>
    public class CLSFailRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // The null-conditional turns an empty history into a null command name, which lands in
            // default.
            switch (ActivityHistory.LastCommandAsClone?.CommandName)
            {
                // はい
                case CommandNames.InnerGotoNext:
                    return @"WebTRLManualViewModel";

                // プリンタの接続確認方法／選択に戻るのボタンを押したら、UTI選択へ戻る  要望次第で、前のプリンタ選択に戻ることも可能
                case CommandNames.OtherConnectIF:
                    return @"SelectIFForUniqueProductsViewModel";

                default:
                    return null;
            }
        }
    }
}
