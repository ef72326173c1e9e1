/*
 * Routes by the command the user issued. SetEnableCommand and SetDisableCommand each lead to their
 * matching AutoRomUpdate view model, and nothing from the process result is read.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// 有効無効が設定できなかった場合、本体設定確認ビューからの遷移
    /// </summary>
    public class AutoRomUpdateNotSetRouteNavigator : RouteNavigatorBase
    {
        /// <inheritdoc/>
        public override string GetNextViewModelName()
        {
            switch (ActivityHistory.LastCommandAsClone.CommandName)
            {
                case ViewModelCommandNameTypes.SetEnableCommand:
                    return ViewModelNameTypes.AutoRomUpdateSetEnableViewModel;
                case ViewModelCommandNameTypes.SetDisableCommand:
                    return ViewModelNameTypes.AutoRomUpdateSetDisableViewModel;
            }
            // Any unmatched command, or a null name, falls through the switch and returns null.
            return null;
        }
    }
}
