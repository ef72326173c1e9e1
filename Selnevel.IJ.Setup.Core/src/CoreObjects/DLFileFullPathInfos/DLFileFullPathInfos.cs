/*
 * Two property bags: one locates a downloaded and unpacked application by ID, full path and
 * version, and the other holds the folder of unpacked SmartGS contents.
 */
namespace Selnevel.IJ.Setup.Core.CoreObjects.DLFileFullPathInfos
{
    using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;

    /// <summary>
    /// ダウンロード・展開したアプリケーションの場所
    /// </summary>
    public class AppDLFilePathInfo : IAppDLFilePathInfo
    {
        public string AppID { get; set; }

        public string AppFileFullPath { get; set; }

        public string AppVer { get; set; }
    }

    /// <summary>
    /// 展開したSmartGSコンテンツの場所
    /// </summary>
    public class SmartGSFilePathInfo : ISmartGSFilePathInfo
    {
        public string SmartGSFolderPath { get; set; }
    }
}
