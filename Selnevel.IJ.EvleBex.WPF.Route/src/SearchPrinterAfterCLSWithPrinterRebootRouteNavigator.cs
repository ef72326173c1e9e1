using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SearchPrinterAfterCLSWithPrinterReboot ナビゲータ
    /// </summary>
    public class SearchPrinterAfterCLSWithPrinterRebootRouteNavigator : SearchPrinterAfterCLSRouteNavigator
    { }
}
