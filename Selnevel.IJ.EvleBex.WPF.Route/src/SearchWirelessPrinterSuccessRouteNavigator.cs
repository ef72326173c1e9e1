/*
 * Maps the success screen's commands. NextButtonCommand continues to the network printer
 * connection check, and OtherPrinterCommand goes to SearchWirelessPrinterFailViewModel.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
	/// <summary>
	/// SearchWirelessPrinterSuccessViewModelからのルート
	/// </summary>
	public class SearchWirelessPrinterSuccessRouteNavigator : RouteNavigatorBase
	{
		/// <summary>
		/// 直前のコマンドに対する、次の画面の名前を取得する
		/// </summary>
		/// <returns>次の画面の名前</returns>
		public override string GetNextViewModelName()
		{
			// The null-conditional sends a missing LastCommand to default, which returns null like
			// any unmatched name.
			switch (LastCommand?.CommandName)
			{
				case ViewModelCommandNameTypes.NextButtonCommand:
					return ViewModelNameTypes.ConnectionCheckForNWPrinterViewModel;
				case ViewModelCommandNameTypes.OtherPrinterCommand:
					return ViewModelNameTypes.SearchWirelessPrinterFailViewModel;
				default:
					return null;
			}
		}
	}
}
