/*
 * Describes an installer run. The base records the app, the executable and whether the run
 * succeeded or needs a reboot. The driver variant adds language, consent, mode and the queue it
 * created. The app variant adds device and locale details.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers
{
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// インストーラ
    /// </summary>
    public interface IInstaller
    {
        string AppID { get; set; }

        string ExePath { get; set; }

        bool IsNeedReboot { get; set; }

        bool IsSuccess { get; set; }
    }

    /// <summary>
    /// ドライバーインストーラ
    /// </summary>
    public interface IDrvInstaller : IInstaller
    {
        uint LangID { get; set; }

        bool IsGASendAgree { get; set; }

        /// <summary>
        /// Install mode handed to the driver installer.
        /// </summary>
        CnwiimmModeType ModeType { get; set; }

        /// <summary>作成されたプリンタキュー名</summary>
        string PrinterName { get; set; }
    }

    /// <summary>
    /// アプリケーションインストーラ
    /// </summary>
    public interface IAppInstaller : IInstaller
    {
        string DeviceID { get; set; }

        string DeviceName { get; set; }

        string Region { get; set; }

        string Residence { get; set; }

        /// <summary>
        /// Language is split into primary and sub parts here, unlike the single LangID of the
        /// driver installer.
        /// </summary>
        uint PrimaryLangID { get; set; }

        uint SubLangID { get; set; }
    }
}
