/*
 * Contract pairing an app ID with the full path of its file.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.IMSetupDLFileFullPathInfos
{
    public interface IMSetupAppDLFilePathInfo
    {
        string AppID { get; set; }

        string AppFileFullPath { get; set; }
    }
}
