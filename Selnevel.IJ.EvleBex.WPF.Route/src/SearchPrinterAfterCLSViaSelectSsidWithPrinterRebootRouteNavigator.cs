using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SearchPrinterAfterCLSViaSelectSsidWithPrinterReboot ナビゲータ
    /// </summary>
    public class SearchPrinterAfterCLSViaSelectSsidWithPrinterRebootRouteNavigator : SearchPrinterAfterCLSViaSelectSsidRouteNavigator
    { }
}
