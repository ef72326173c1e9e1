/*
 * Maps the button pressed on the full search success screen straight to the next screen name,
 * without looking at any process result.
 */
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// フルサーチ成功画面の次画面を扱うクラス
    /// フルサーチ成功画面のみなので、これでのみ使用します。
    /// SearchFullPrinterSuccessViewModelに対してRouteNavigationAttributeに指定します。
    /// </summary>
    internal class SearchFullPrinterSuccessRouteNavigator : RouteNavigatorBase
    {
        internal override string GetNextViewModelName()
        {
            var lastCommand = ActivityHistory.LastCommandAsClone;

            // The null-conditional lets an empty command history reach the null return instead of
            // throwing, and command names not listed also give null.
            switch (lastCommand?.CommandName)
            {
                case "InnerGotoNextCommand":
                    return nameof(ViewModels.PrinterInfoDLViewModel);
                case "OtherPrinterCommand":
                    return nameof(ViewModels.SelectIFForCommonProductsViewModel);
                case "OtherConnectIFCommand":
                    // OtherConnectIFCommand and ConnectCommand both lead to CLS-induction download
                    // screens: the NoContinue variant for the former and the plain one for the
                    // latter.
                    return nameof(ViewModels.PrinterInfoDLAfterCLSInductionNoContinueViewModel);
                case "ConnectCommand":
                    return nameof(ViewModels.PrinterInfoDLAfterCLSInductionViewModel);
            }
            return null;
        }
    }
}
