/*
 * Records where downloaded content ended up: for each app its ID, unpack folder and version, and
 * for SmartGS the folder the content was unpacked into.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos
{
    /// <summary>
    /// ダウンロード・展開したアプリケーションの場所
    /// </summary>
    public interface IAppDLFilePathInfo
    {
        string AppID { get; set; }

        /// <summary>展開したアプリケーションのフォルダ</summary>
        string AppFileFullPath { get; set; }

        string AppVer { get; set; }
    }

    /// <summary>
    /// 展開したSmartGSコンテンツの場所
    /// </summary>
    public interface ISmartGSFilePathInfo
    {
        string SmartGSFolderPath { get; set; }
    }
}
