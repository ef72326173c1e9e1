/*
 * Names of the command-line parameters the launch modes look up; a parameter that was not given
 * reads as null.
 */
namespace Selnevel.IJ.EvleBex.WPF.App
{
    enum ExeParamName
    {
        Unknown,
        LangID,
        DotNetVersion,
        DotNetInstallTime,
        Residence,
        LoginUserAccount,
        LogOutListner,
        ALMMode,
        GAMode,
        OnlinePathIn,
        OnlinePathOut,
        OfflinePathIn,
        OfflineMode,
        Default,
        ChangeTimeout,
        SmartGSDesktopMode,
        ChangeSupportedDevice,
        TsharkAdapterName,
        TsharkArgs,
        TsharkPath,
    }
}
