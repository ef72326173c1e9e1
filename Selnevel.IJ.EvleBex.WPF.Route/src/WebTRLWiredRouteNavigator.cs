/*
 * Routes on the last process result regardless of command. True selects the targeted wired printer
 * search and false the general wired search.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
	/// <summary>
	/// WebTRLWiredViewModelからのルート
	/// </summary>
	public class WebTRLWiredRouteNavigator : RouteNavigatorBase
	{
		/// <summary>
		/// 直前のコマンドに対する次の画面の名前を取得する
		/// </summary>
		/// <returns>次の画面の名前</returns>
		public override string GetNextViewModelName()
		{
			// The cast requires a last process whose result is a boxed bool.
			if ((bool)ActivityHistory.LastProcessAsClone.ProcessResult)
			{
				return ViewModelNameTypes.SearchTargetWiredPrinterViewModel;
			}
			return ViewModelNameTypes.SearchWiredPrinterViewModel;
		}
	}
}
