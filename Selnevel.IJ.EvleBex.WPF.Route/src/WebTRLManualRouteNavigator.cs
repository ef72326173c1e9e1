/*
 * Routes on the last process result regardless of command. True leads to the targeted wireless
 * printer search and false to the general one.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
	/// <summary>
	/// WebTRLManualViewModelからのルート
	/// </summary>
	public class WebTRLManualRouteNavigator : RouteNavigatorBase
	{
		/// <summary>
		/// 直前のコマンドに対する次の画面の名前を取得する
		/// </summary>
		/// <returns>次の画面の名前</returns>
		public override string GetNextViewModelName()
		{
			// The unboxing cast needs a last process with a boxed bool result; otherwise it
			// throws.
			if ((bool)ActivityHistory.LastProcessAsClone.ProcessResult)
			{
				return ViewModelNameTypes.SearchTargetWirelessPrinterViewModel;
			}
			return ViewModelNameTypes.SearchWirelessPrinterViewModel;
		}
	}
}
