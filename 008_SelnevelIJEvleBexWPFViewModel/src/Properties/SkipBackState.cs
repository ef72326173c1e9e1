/*
 * Two-valued skip flag for back navigation, with NotSkip as the zero default.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    public enum SkipBackState
    {
        NotSkip = 0,

        Skip
    }
}
