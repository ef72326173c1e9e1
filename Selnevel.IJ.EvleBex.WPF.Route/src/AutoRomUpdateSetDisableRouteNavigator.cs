/*
 * Routes on the last process result and ignores the command. The logic matches
 * AutoRomUpdateSetEnableRouteNavigator.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// 手動無効化後、本体設定確認ビューからの遷移
    /// </summary>
    public class AutoRomUpdateSetDisableRouteNavigator : RouteNavigatorBase
    {
        /// <inheritdoc/>
        public override string GetNextViewModelName()
        {
            // The unboxing cast needs a last process holding a boxed bool. A missing process or
            // another type throws instead of reaching the fallback.
            if ((bool)ActivityHistory.LastProcessAsClone?.ProcessResult)
            {
                return ViewModelNameTypes.HeadAlignmentGuideViewModel;
            }
            return ViewModelNameTypes.InstallEISRDecisionViewModel;
        }
    }
}
