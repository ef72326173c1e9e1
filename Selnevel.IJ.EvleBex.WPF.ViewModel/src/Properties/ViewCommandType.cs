/*
 * Kinds of recorded command; ActivityRegistrant treats a last command of Back as a return visit.
 */
namespace Selnevel.IJ.Common.ViewModel.Properties
{
    public enum ViewCommandType
    {
        Empty = 0,

        Back,

        Next,

        BackToTop,

        ShowDialog,

        HideDialog,

        OpenWeb,

        Other,

        // Further kinds the screens record; only Back changes how the history is read.
        AdditionalCommand,
        AllwaysEnable,
        Async,
        COMMAND_FROM_VIEW_MODEL,
        ChooseFileAsync,
        Close,
        ClosePopup,
        ClosePopupCommand,
        CloseWindow,
        CloseWindowCommand,
        Exit,
        Fire,
        FlowControl,
        GoBackCommand,
        GoForwardCommand,
        GoToNextCommand,
        HasPermission,
        Inner,
        Investigate,
        MessageBoxOk,
        MoveNextPage,
        NonBreakActivityCntrol,
        Normal,
        OnlyOnce,
        OnlyStartup,
        OpenBrowserCommand,
        OpenWebManual,
        OpenWebPage,
        Permission,
        Popup,
        PopupButton,
        Print,
        Request,
        ReturnViewAsync,
        ReturnViewSync,
        ShowPopup,
        ShowPopupCommand,
        ShowSamePagePopup,
        Sync,
        TopCommand,
        FreeTask,
        FreeSync,
        Type2,
        Type3,
        Type4,
        Type6,
        Type7,
        Type8,
        Type9,
        Type10,
        Type11,
        BackToTopCommand = BackToTop,
        // The web-manual openings counted by the analytics.
        TIMED_COMMAND = Type6
    }
}
