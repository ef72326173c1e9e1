/*
 * Maps two commands. OtherConnectIFCommand returns to SelectIFForUniqueProductsViewModel, and
 * DefaultNextButtonCommand continues to the targeted wireless printer search. No process result is
 * read.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
	/// <summary>
	/// WebTRLManualWithSelectIFViewModel からのルート
	/// </summary>
	public class WebTRLManualWithSelectIFRouteNavigator : RouteNavigatorBase
	{
		/// <summary>
		/// 直前のコマンドに対する、次の画面の名前を取得する
		/// </summary>
		/// <returns>次の画面の名前</returns>
		public override string GetNextViewModelName()
		{
            // CommandName is read without a null check, so a recorded command must exist.
            // Unmatched names give null.
            var cmd = ActivityHistory.LastCommandAsClone.CommandName;
            switch (cmd)
			{
                case ViewModelCommandNameTypes.OtherConnectIFCommand:
                    return ViewModelNameTypes.SelectIFForUniqueProductsViewModel;
                case ViewModelCommandNameTypes.DefaultNextButtonCommand:
                    return ViewModelNameTypes.SearchTargetWirelessPrinterViewModel;
			    default:
				    return null;
			}
		}
	}
}
