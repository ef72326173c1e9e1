/*
 * Launch modes that a command-line parameter can select.
 */
namespace Selnevel.IJ.EvleBex.WPF.App
{
    enum ExeMode
    {
        Unknown,
        Normal,
        Debug,
        OnlineAuto,
        Capture,
        Setting,
        AlmSample,
        GaCapture
    }
}
