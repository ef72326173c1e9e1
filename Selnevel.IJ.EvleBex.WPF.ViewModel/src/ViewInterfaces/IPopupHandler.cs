/*
 * Popup contract the view implements: popup dialogs by type, message boxes that return the user's
 * choice, and a processing-view timer with start, show-if-needed and reset steps. Hide and reset
 * take a flag for the exit button.
 */
namespace Selnevel.IJ.Common.ViewModel.ViewInterfaces
{
    public interface IPopupHandler<TMessageBoxReturn, TMessageBoxType, TPopupType>
    {
        void ShowPopupDialog(TPopupType popupType);

        void HidePopupDialog(bool isEnableExitButton);

        void ShowPopupWindow();

        TMessageBoxReturn ShowMessageBox(TMessageBoxType messageBoxType, string message);

        void StartProcessingViewTimer();

        void ShowProcessingPopupIfNeeded();

        void ResetProcessingViewTimer(bool isEnableExitButton);
    }
}
