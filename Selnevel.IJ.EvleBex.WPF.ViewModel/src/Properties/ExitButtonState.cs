/*
 * Two states for the exit button, with Disable first and so the default.
 */
namespace Selnevel.IJ.Common.ViewModel.Properties
{
    public enum ExitButtonState
    {
        Disable,
        Enable,

        // Names the screens pass; each reads as one of the two values above.
        Default = Enable,
        Show = Enable,
        CanBeDisabled = Enable,
        EvleBexCancelTitle = Enable,
        AlwaysEnable = Enable,
        NoCancel = Disable,
        AlwaysDisable = Disable,
        TurnOff = Disable,
        CanNotClose = Disable
    }
}
