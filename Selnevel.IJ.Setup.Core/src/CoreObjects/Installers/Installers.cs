/*
 * Installer holds what every install run shares: the app ID, the executable path, and the reboot
 * and success results. DrvInstaller adds driver settings and AppInstaller adds device and locale
 * values. Only DrvInstaller sets defaults: ModeType starts as InstDm and PrinterName as an empty
 * string, so the name reads as empty rather than null until assigned.
 */
namespace Selnevel.IJ.Setup.Core.CoreObjects.Installers
{
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// インストーラ
    /// </summary>
    public class Installer : IInstaller
    {
        public string AppID { get; set; }

        public string ExePath { get; set; }

        public bool IsNeedReboot { get; set; }

        public bool IsSuccess { get; set; }
    }

    /// <summary>
    /// ドライバーインストーラ
    /// </summary>
    public class DrvInstaller : Installer, IDrvInstaller
    {
        public uint LangID { get; set; }

        public bool IsGASendAgree { get; set; }

        public CnwiimmModeType ModeType { get; set; } = CnwiimmModeType.InstDm;

        public string PrinterName { get; set; } = string.Empty;
    }

    /// <summary>
    /// アプリケーションインストーラ
    /// </summary>
    public class AppInstaller : Installer, IAppInstaller
    {
        public string DeviceID { get; set; }

        public string DeviceName { get; set; }

        public string Region { get; set; }

        public string Residence { get; set; }

        public uint PrimaryLangID { get; set; }

        public uint SubLangID { get; set; }
    }
}
