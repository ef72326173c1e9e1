namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS
{
    /// <summary>
    /// SmartGS コンテンツXMLの解析
    /// </summary>
    public interface ISmartGSXmlParse
    {
        /// <summary>
        /// 展開したコンテンツフォルダ内の言語別XMLを解析する (失敗時はnull)
        /// </summary>
        ISmartGSContentsXMLInfo ParseSmartGSXml(string smartGSFolderPath, string contentsFileName);
    }
}
