/*
 * Picks the screen after queue creation from the last command and from the result of the startup
 * process found among the last processes.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Command.Constants;
using Selnevel.IJ.Common.ViewModel.Properties;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// QueueCreatingRouteNavigator
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class QueueCreatingRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// This methods returns next ViewModel name.
        /// </summary>
        /// <returns>view model name</returns>
        public override string GetNextViewModelName()
        {
            var viewCommand = ActivityHistory.LastCommandAsClone;
            // First needs an entry named StartupProcess and throws InvalidOperationException
            // without one. The lookup runs before the command is checked, so the entry must exist
            // even for BackToTopCommand.
            var viewProcess = ActivityHistory.LastProcessListAsClone
                                              .First(vp => vp.ProcessName == ProcessIdName.StartupProcess);

            switch (viewCommand.CommandName)
            {
                case FunctionIdName.BackToTopCommand:
                    return Constants.ViewModelName.WelcomeViewModel;

                case FunctionIdName.AutoNavigateCommand:
                    if (viewProcess.ProcessResult.Equals(ViewProcessResult.Success))
                    {
                        return Constants.ViewModelName.GetDeviceCapabilityViewModel;
                    }

                    // An automatic navigation whose startup result is not Success leaves the
                    // switch and returns null, the same as any unlisted command.
                    break;

                default: return null;
            }

            return null;
        }
    }
}
