/*
 * Routes from SelectIFForWirelessViewModel. Proceeding goes straight to the network printer
 * connection check. The infrastructure selection goes there too when slot zero of the result array
 * is true, and otherwise to the router check.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
	/// <summary>
	/// SelectIFForWirelessViewModelからのルート
	/// </summary>
	public class SelectIFForWirelessRouteNavigator : RouteNavigatorBase
	{
		/// <summary>
		/// 直前のコマンドに対する次の画面の名前を取得する
		/// </summary>
		/// <returns>次の画面の名前</returns>
		public override string GetNextViewModelName()
		{
			var lastCommand = ActivityHistory.LastCommandAsClone?.CommandName;
			var lastResult = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
			switch (lastCommand)
			{
				case ViewModelCommandNameTypes.InnerGotoNextCommand:
					return ViewModelNameTypes.ConnectionCheckForNWPrinterViewModel;
				case ViewModelCommandNameTypes.SelectInfraInnerCommand:
					// A missing array, a non-bool slot or false all leave infraSelectkHit not
					// true, which selects the router check.
					var infraSelectkHit = lastResult?[0] as bool?;
					if (infraSelectkHit == true)
					{
						return ViewModelNameTypes.ConnectionCheckForNWPrinterViewModel;
					}
					else
					{
			            return ViewModelNameTypes.WirelessRouterCheckViewModel;
					}
				default:
					// Any other command, or a null command name, gives null.
					return null;
			}
		}
	}
}
