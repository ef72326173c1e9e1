/*
 * Returns SearchFullPrinterViewModel on every call, ignoring the recorded command and every
 * process result in the activity history.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
	/// <summary>
	/// WirelessNicEnableViewModelからのルート
	/// </summary>
	public class WirelessNicEnableRouteNavigator : RouteNavigatorBase
	{
		/// <summary>
		/// 直前のコマンドに対する、次の画面の名前を取得する
		/// </summary>
		/// <returns>次の画面の名前</returns>
		public override string GetNextViewModelName()
		{
			return ViewModelNameTypes.SearchFullPrinterViewModel;
		}
	}
}
