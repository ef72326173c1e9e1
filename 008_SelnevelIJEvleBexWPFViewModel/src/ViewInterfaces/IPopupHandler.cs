/*
 * Popup contract the view implements: popup dialogs by type, message boxes that return the user's
 * choice, and a processing-view timer with start, show-if-needed and reset steps. Hide and reset
 * take a flag for the exit button.
 */
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewInterfaces
{
    public interface IPopupHandler
    {
        void ShowPopupDialog(PopupType popupType);

        void HidePopupDialog(bool isEnableExitButton);

        void ShowPopupWindow();

        MessageBoxReturnType ShowMessageBox(MessageBoxType messageBoxType, string message);

        void StartProcessingViewTimer();

        void ShowProcessingPopupIfNeeded();

        void ResetProcessingViewTimer(bool isEnableExitButton);
    }
}
