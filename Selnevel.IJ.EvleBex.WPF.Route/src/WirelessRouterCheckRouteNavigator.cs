/*
 * Routes from WirelessRouterCheckViewModel by last command. ContinueCommand decides from a
 * three-slot result array (induction result, forced back home, application installed), and both
 * induction values share one mapping. OtherConnectIFCommand picks between the two interface
 * selection screens by converting the last result to bool. ConnectCommand and
 * OtherConnectIFInPopupCommand map to fixed screens.
 */
using System;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
	/// <summary>
	/// WirelessRouterCheckViewModelからのルート
	/// </summary>
	public class WirelessRouterCheckRouteNavigator : RouteNavigatorBase
    {
		/// <summary>
		/// 直前のコマンドに対する、次の画面の名前を取得する
		/// </summary>
		/// <returns>次の画面の名前</returns>
		public override string GetNextViewModelName()
        {
			switch (ActivityHistory.LastCommandAsClone?.CommandName)
			{
				case ViewModelCommandNameTypes.ContinueCommand:
					var lastResult = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
                    // A present array needs at least three elements. A missing array yields null
                    // in every slot, which leads to WebTRLManualWithBackButtonViewModel.
                    var inductionResult = lastResult?[0] as AppCLSInductionResult?;
                    var shouldBeForcedToBackToHome = lastResult?[1] as bool?;
                    var isApplicationInstalled = lastResult?[2] as bool?;
					if (inductionResult == AppCLSInductionResult.FIRST_INDUCTION)
					{
						// This tests == false rather than == true, so a null flag takes the else
						// path. For example, {FIRST_INDUCTION, null, true} gives
						// InductionLocationServiceViewModel.
						if (shouldBeForcedToBackToHome == false)
						{
							return ViewModelNameTypes.WCKeyCheckViewModel;
						}
						else
						{
							if (isApplicationInstalled == true)
							{
								return ViewModelNameTypes.InductionLocationServiceViewModel;
							}
							return ViewModelNameTypes.WebTRLManualWithBackButtonViewModel;
						}
					}
					else if (inductionResult == AppCLSInductionResult.FIRST_INDUCTION_FAILED)
					{
						// Same mapping as the FIRST_INDUCTION branch: only an explicit false flag
						// reaches WCKeyCheckViewModel.
						if (shouldBeForcedToBackToHome == false)
						{
							return ViewModelNameTypes.WCKeyCheckViewModel;
						}
						else
						{
							if (isApplicationInstalled == true)
							{
								return ViewModelNameTypes.InductionLocationServiceViewModel;
							}
							return ViewModelNameTypes.WebTRLManualWithBackButtonViewModel;
						}
					}
					else
					{
						// Any other induction value, including null from a missing array or
						// mistyped slot, ends here.
						return ViewModelNameTypes.WebTRLManualWithBackButtonViewModel;
					}
				case ViewModelCommandNameTypes.OtherConnectIFCommand:
                    // Convert.ToBoolean treats a null result as false, which selects
                    // SelectIFForCommonProductsViewModel. The last process itself must exist, and
                    // a value with no bool conversion throws.
                    if(Convert.ToBoolean(ActivityHistory.LastProcessAsClone.ProcessResult))
					{
						return ViewModelNameTypes.SelectIFForUniqueProductsViewModel;
                    }
					else
					{
						return ViewModelNameTypes.SelectIFForCommonProductsViewModel;
					}
				case ViewModelCommandNameTypes.ConnectCommand:
					return ViewModelNameTypes.CLSConnectionViewModel;
				case ViewModelCommandNameTypes.OtherConnectIFInPopupCommand:
                    // The popup variant goes to SelectIFForUniqueProductsViewModel without reading
                    // any process result.
                    return ViewModelNameTypes.SelectIFForUniqueProductsViewModel;
				default:
					// Unmatched or null command names return null.
					return null;
			}
        }
    }
}
