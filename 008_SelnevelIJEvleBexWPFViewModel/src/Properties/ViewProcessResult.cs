/*
 * Outcome values for a process, with Empty as the zero default.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    public enum ViewProcessResult
    {
        Empty = 0,

        Success,

        Failed,

        Canceled
    }
}
