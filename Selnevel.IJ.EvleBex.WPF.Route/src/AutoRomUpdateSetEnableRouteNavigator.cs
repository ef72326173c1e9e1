/*
 * Routes on the last process result and ignores the command. The logic matches
 * AutoRomUpdateSetDisableRouteNavigator.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// 手動有効化後、本体設定確認ビューからの遷移
    /// </summary>
    public class AutoRomUpdateSetEnableRouteNavigator : RouteNavigatorBase
    {
        /// <inheritdoc/>
        public override string GetNextViewModelName()
        {
            // True leads to the head alignment guide and false to the EISR decision. The cast
            // throws if there is no last process or its result is not a bool.
            if ((bool)ActivityHistory.LastProcessAsClone?.ProcessResult)
            {
                return ViewModelNameTypes.HeadAlignmentGuideViewModel;
            }
            return ViewModelNameTypes.InstallEISRDecisionViewModel;
        }
    }
}
