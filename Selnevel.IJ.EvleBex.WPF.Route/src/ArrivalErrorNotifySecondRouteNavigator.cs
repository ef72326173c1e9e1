/*
 * Chooses the next screen from the last command name alone. InnerGotoNextCommand leads to the
 * CheckOff status view model, and InnerErrorSkipGotoNextCommand leads to the CheckOn one.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// 到着エラー 2回目案内誘導移行ルート
    /// </summary>
    public class ArrivalErrorNotifySecondRouteNavigator : RouteNavigatorBase
    {
        /// <inheritdoc/>
        public override string GetNextViewModelName()
        {
            // LastCommandAsClone is read without a null check, so a recorded command must exist.
            switch (ActivityHistory.LastCommandAsClone.CommandName)
            {
                case ViewModelCommandNameTypes.InnerGotoNextCommand:
                    return ViewModelNameTypes.GetDeviceStatusAfterSecondCheckOffViewModel;
                case ViewModelCommandNameTypes.InnerErrorSkipGotoNextCommand:
                    return ViewModelNameTypes.GetDeviceStatusAfterSecondCheckOnViewModel;
            }
            // Any other command gives null. GetDeviceStatusAfterSecondCheckOffRouteNavigator
            // returns ArrivalErrorNotifySecondViewModel on InnerMessageBoxOkCommand.
            return null;
        }
    }
}
