/*
 * Returns SmartGSViaUsbViewModel on every call, whatever command or process result was recorded
 * before it.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SmartGSViaUsbStarterViewModelからのルート
    /// </summary>
    public class SmartGSViaUsbStarterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 直前のコマンドに対する、次の画面の名前を取得する
        /// </summary>
        /// <returns>次の画面の名前</returns>
        public override string GetNextViewModelName()
        {
            return ViewModelNameTypes.SmartGSViaUsbViewModel;
        }
    }
}
