using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    ///  ViewModel for Auto ROM Update not set
    /// </summary>
    public class AutoRomUpdateNotSetViewModel : EvleBexViewModelBase
    {
        /// <inheritdoc/>
        /// <param name="objectArgs">Control Args.</param>
        public AutoRomUpdateNotSetViewModel(params object[] objectArgs) : base(objectArgs)
        {
            // Initialize commands
            /// <summary>
            /// Gets Set Enable command.
            /// </summary>
            this.SetEnableCommand = this.RegisterCommand(
                () =>
                {
                    // Both choices only move on; the enable or disable choice itself is applied by
                    // the next screen.
                    this.GoToNext();
                },
                nameof(this.SetEnableCommand),
                Selnevel.IJ.Common.ViewModel.Properties.ViewCommandType.FreeTask);

            /// <summary>
            /// Gets Set Disable command.
            /// </summary>
            this.SetDisableCommand = this.RegisterCommand(
                () =>
                {
                    // Same as the enable command: the choice is told apart only by which command
                    // ran.
                    this.GoToNext();
                },
                nameof(this.SetDisableCommand),
                Selnevel.IJ.Common.ViewModel.Properties.ViewCommandType.FreeTask);
        }

        /// <summary>
        /// Gets Set Enable command.
        /// </summary>
        public CommandExecutor SetEnableCommand { get; set; }

        /// <summary>
        /// Gets Set Disable command.
        /// </summary>
        public CommandExecutor SetDisableCommand { get; set; }
    }
}
