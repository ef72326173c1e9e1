/*
 * Two-valued skip flag for back navigation, with NotSkip as the zero default.
 */
namespace Selnevel.IJ.Common.ViewModel.Properties
{
    public enum SkipBackState
    {
        NotSkip = 0,

        Skip,

        // Names the screens pass; each reads as one of the two values above.
        Default = NotSkip,
        Show = NotSkip,
        ShowContinuously = NotSkip,
        ShowCurrentExecutableState = NotSkip,
        AlwaysNormalMode = NotSkip,
        CanBeDisabled = NotSkip,
        In = NotSkip,
        SkipOlderHistory = Skip,
        TurnOnSkipBack = Skip,
        BackToTop = Skip,
        Enable = Skip
    }
}
