/*
 * Automatic navigation goes to the ROM auto-update status check, and no process result is read.
 * Every other command yields null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// 第２回先端センサー確認ビューからの遷移
    /// </summary>
    public class GetDeviceStatusAfterSecondCheckOnRouteNavigator : RouteNavigatorBase
    {
        /// <inheritdoc/>
        public override string GetNextViewModelName()
        {
            // CommandName is read without a null-conditional, so a recorded command is required.
            if (ActivityHistory.LastCommandAsClone.CommandName == ViewModelCommandNameTypes.AutoNavigateCommand)
            {
                return ViewModelNameTypes.GetDeviceStatusForAutoRomUpdateViewModel;
            }
            return null;
        }
    }
}
