using Selnevel.IJ.Common.ViewModel.Base;


namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// SendingInfoDetails ナビゲータ
    /// </summary>
    public class SendingInfoDetailsRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 次の ViewModel 名を返す。
        /// </summary>
        /// <returns>ViewModel名</returns>
        public override string GetNextViewModelName()
        {
            // Unconditional: leaving the details screen always goes to the install step.
            return @"EspInstallViewModel";

        }
    }
}
