/*
 * Static factories that hand out new app-execute and installer objects behind their interfaces.
 * CreateInstallerInfo makes a separate Installer holding only the AppID and ExePath of the one
 * given; a null installer yields an Installer with both values null, not an exception.
 */
namespace Selnevel.IJ.Setup.Core.Factories
{
    using Selnevel.IJ.Setup.Core.CoreObjects.AppExecutes;
    using Selnevel.IJ.Setup.Core.CoreObjects.Installers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;

    /// <summary>
    /// アプリケーション実行情報ファクトリー
    /// </summary>
    public static class AppExecuteInfoFactory
    {
        public static IAppExecuteInfo CreateAppExecuteInfo()
        {
            // A new instance on every call; nothing is cached or shared between callers.
            return new AppExecuteInfo();
        }

        public static IEIRExecuteInfo CreateEIRExecuteInfo()
        {
            return new EIRExecuteInfo();
        }
    }

    /// <summary>
    /// インストーラ情報ファクトリー
    /// </summary>
    public static class InstallerFactory
    {
        public static IAppInstaller CreateAppInstallerInfo()
        {
            return new AppInstaller();
        }

        /// <summary>
        /// 結果記録用に、インストーラのアプリIDと実行ファイルを写したインストーラ情報を作成する
        /// </summary>
        public static IInstaller CreateInstallerInfo(IInstaller installer)
        {
            return new Installer { AppID = installer?.AppID, ExePath = installer?.ExePath };
        }
    }
}
