using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
	/// <summary>
	/// SmartGSViaUsbViewModel からのルート
	/// </summary>
	public class SmartGSViaUsbRouteNavigator : RouteNavigatorBase
	{
		/// <summary>
		/// 直前のコマンドに対する、次の画面の名前を取得する
		/// </summary>
		/// <returns>次の画面の名前</returns>
		public override string GetNextViewModelName()
		{
			// Always goes to the complete screen, whatever the command.
			return ViewModelNameTypes.SmartGSViaUsbCompleteViewModel;
		}
	}
}
