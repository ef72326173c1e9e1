/*
 * Declares the preparation stage before use: firewall exceptions by application path and name,
 * storing the EULA version, consent to send information with an age question by country, and ESP
 * install. CreateAppInstallerInfo gives the installer that InstallESP takes.
 */
namespace Selnevel.IJ.Setup.Core.IUseCases
{
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;

    /// <summary>
    /// 使用開始前準備(ファイアウォール、EULA、情報送信の同意、ESP)のユースケース
    /// </summary>
    public interface IMyPreparationUseCase
    {
        bool RegisterFirewallUnblock(string appPath, string appName);

        bool ResetFirewallUnblock(string appPath, string appName);

        void SaveEULAVersion(string eulaFolderPath);

        bool IsNeedShowSendingInformationDetails();

        bool IsNeedAskAgeForSendingInformation(string country);

        void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis);

        void SaveSendInfoAgreeAskAgeResult(bool isAgree);

        IAppInstaller CreateAppInstallerInfo();

        bool InstallESP(IAppInstaller installer);

        void OpenWebManual(string url);

        void DeleteAppInstallRegistry();
    }
}
