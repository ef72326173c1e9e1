/*
 * Window control contract: enable or disable all controls or only the exit button, and close the
 * window, optionally with a reboot.
 */
namespace Selnevel.IJ.Common.ViewModel.ViewInterfaces
{
    public interface IUIControlHandler
    {
        void DisableAllControls();

        void DisableExitButton();

        void EnableAllControls();

        void EnableExitButton();

        void CloseWindow();

        void CloseWindowAndReboot();
    }
}
