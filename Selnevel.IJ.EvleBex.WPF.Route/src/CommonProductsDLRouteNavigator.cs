/*
 * Routes from the common products download screen by comparing the last command in ActivityHistory
 * against a fixed sequence of names, with the first match winning; only AutoNavigate also consults
 * the last process result, and no match yields null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// CommonProductsDL ナビゲータ
    /// </summary>
    public class CommonProductsDLRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // 送信する情報を表示 ("送信する情報"リンククリック時)
            if (ActivityHistory.LastCommandAsClone.CommandName == CommandNames.ShowSendingInfoDetails)
            {
                return @"SendingInfoDetailsViewModel";
            }

            // 送信する情報を表示 ("送信する情報"リンククリック時、中国モード時)
            if (ActivityHistory.LastCommandAsClone.CommandName == CommandNames.ShowSendingInfoDetailsForChina)
            {
                return @"SendingInfoDetailsForCNViewModel";
            }

            // 自動連続遷移
            if (ActivityHistory.LastCommandAsClone.CommandName == CommandNames.AutoNavigate)
            {
                // The null-conditional only guards a missing process; a null result is handled
                // by the static Equals call below.
                object processResult = ActivityHistory.LastProcessAsClone?.ProcessResult;

                // object.Equals boxes AllSucceed and compares by value, so a null result or any
                // other ViewProcessResult goes to the canceling screen.
                if (object.Equals(processResult, ViewProcessResult.AllSucceed))
                {
                    // データ参照成功
                    return @"EulaViewModel";
                }
                else
                {
                    return @"CommonProductsDLCancelingViewModel";
                }
            }


            // 送信する情報を表示 → 戻る
            if (ActivityHistory.LastCommandAsClone.CommandName == CommandNames.InnerMessageBoxYes)
            {
                // Answering yes here reopens the same details screen as the plain link.
                return @"SendingInfoDetailsViewModel";
            }

            // 送信する情報を表示 → 同意しない
            if (ActivityHistory.LastCommandAsClone.CommandName == CommandNames.InnerMessageBoxNo)
            {
                // InnerMessageBoxNo reaches the EULA screen, the same target as a successful
                // AutoNavigate.
                return @"EulaViewModel";
            }

            // Reached when no listed name matches; LastCommandAsClone is read without a null check
            // at each comparison.
            return null;
        }
    }
}
