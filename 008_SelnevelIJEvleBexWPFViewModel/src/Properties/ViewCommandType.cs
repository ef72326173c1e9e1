/*
 * Kinds of recorded command; ActivityRegistrant treats a last command of Back as a return visit.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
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

        Other
    }
}
