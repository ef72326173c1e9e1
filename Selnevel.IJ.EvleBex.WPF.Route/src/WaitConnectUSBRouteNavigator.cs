/*
 * Routes from WaitConnectUSBViewModel. Automatic navigation goes to USB device detection.
 * OtherConnectIFCommand goes to SelectIFForUniqueProductsViewModel or
 * SelectIFForCommonProductsViewModel depending on the result of the PreNextProcess entry.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
	/// <summary>
	/// WaitConnectUSBViewModelからのルート
	/// </summary>
	public class WaitConnectUSBRouteNavigator : RouteNavigatorBase
	{
		/// <summary>
		/// 直前のコマンドに対する次の画面の名前を取得する
		/// </summary>
		/// <returns>次の画面の名前</returns>
		public override string GetNextViewModelName()
		{
			ViewCommand lastCommand = ActivityHistory.LastCommandAsClone;
			// The entry is looked up by name in the last process list, and FirstOrDefault gives
			// null when it is absent.
			ViewProcess preWindowTransProcess = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == ViewModelProcessNameTypes.PreNextProcess);
			// Only a boxed true counts. A missing entry, a null, false or non-bool result leaves
			// this false and selects the common-products screen.
			bool isConnectUSBBegin = (preWindowTransProcess?.ProcessResult as bool?) == true;

			switch (lastCommand.CommandName)
			{
				case ViewModelCommandNameTypes.AutoNavigateCommand:
					return ViewModelNameTypes.DetectUSBDeviceViewModel;
				case ViewModelCommandNameTypes.OtherConnectIFCommand:
					if (isConnectUSBBegin)
					{
						return ViewModelNameTypes.SelectIFForUniqueProductsViewModel;
					}
					return ViewModelNameTypes.SelectIFForCommonProductsViewModel;
				default:
					return null;
			}
		}
	}
}
