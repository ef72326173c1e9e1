/*
 * Maps WCKeyCheckViewModel commands to fixed screens. The yes and no commands lead to
 * WCKeyPushInstructionViewModel and WebTRLCLSViewModel, and the two interface selection commands
 * lead to their matching selection screens. No process result is read.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
	/// <summary>
	/// WCkeyCheckViewModelからの遷移
	/// </summary>
	public class WCKeyCheckRouteNavigator : RouteNavigatorBase
	{
		/// <summary>
		/// 直前のコマンドに対する、次の画面の名前を取得する
		/// </summary>
		/// <returns>次の画面の名前</returns>
		public override string GetNextViewModelName()
		{
			// The null-conditional sends a missing command to default, which returns null like any
			// unmatched name.
			switch (ActivityHistory.LastCommandAsClone?.CommandName)
			{
				case ViewModelCommandNameTypes.InnerGotoWCYesCommand:
					return ViewModelNameTypes.WCKeyPushInstructionViewModel;
				case ViewModelCommandNameTypes.InnerGotoWCNoCommand:
					return ViewModelNameTypes.WebTRLCLSViewModel;
				case ViewModelCommandNameTypes.InnerSelectIFForCommonProductsCommand:
					return ViewModelNameTypes.SelectIFForCommonProductsViewModel;
				case ViewModelCommandNameTypes.InnerSelectIFForUniqueProductsCommand:
					return ViewModelNameTypes.SelectIFForUniqueProductsViewModel;
				default:
					return null;
			}
		}
	}
}
