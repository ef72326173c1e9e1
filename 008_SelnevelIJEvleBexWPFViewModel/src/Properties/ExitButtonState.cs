/*
 * Two states for the exit button, with Disable first and so the default.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    public enum ExitButtonState
    {
        Disable,
        Enable
    }
}
