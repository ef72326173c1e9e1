/*
 * Reads an application XML file:
 *   <ApplicationInfo>
 *     <RecordInfo>
 *       <TargetInfo><TargetModel>all</TargetModel><TargetModel>...</TargetModel></TargetInfo>
 *       <CoverOSInfo><SupportedOSInfo>...same as Latest XML...</SupportedOSInfo></CoverOSInfo>
 *       <DownloadInfo><ID>full</ID><URL>...</URL><Version>1.2.0</Version></DownloadInfo>
 *     </RecordInfo>
 *   </ApplicationInfo>
 * A record without TargetInfo gets one empty target, so the caller's TargetInfoList[0] holds. A
 * file that cannot be read gives an empty RecordInfoList.
 */
namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;

    /// <summary>
    /// アプリケーションXMLの内容
    /// </summary>
    public class ApplicationXMLInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationXMLInfo"/> class.
        /// </summary>
        /// <param name="filePath">アプリケーションXMLのパス</param>
        public ApplicationXMLInfo(string filePath)
        {
            XElement root;
            try
            {
                root = XElement.Load(filePath);
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog("Application XML Load Failed: " + ex.Message);
                // Returning early still leaves an empty, non-null RecordInfoList, because its
                // property initializer runs before the constructor body.
                return;
            }

            // Each RecordInfo element, in document order, becomes one record.
            foreach (var record in root.Children("RecordInfo"))
            {
                // Each TargetInfo becomes one target. Here m.Value is the XElement.Value property,
                // the element's concatenated text.
                var targets = record.Children("TargetInfo")
                    .Select(t => (ITargetInfo)new TargetInfo { TargetModel = t.Children("TargetModel").Select(m => m.Value).ToList() })
                    .ToList();
                if (targets.Count == 0)
                {
                    // The placeholder carries an empty model list rather than null, so callers can
                    // enumerate TargetInfoList[0].TargetModel without a null check.
                    targets.Add(new TargetInfo { TargetModel = new List<string>() });
                }

                // CoverOSInfoList flattens the SupportedOSInfo entries of every CoverOSInfo
                // element into one list: two CoverOSInfo elements with 2 and 1 entries give 3.
                // Download versions stay strings such as 1.2.0 and are not parsed.
                this.RecordInfoList.Add(new RecordInfo
                {
                    TargetInfoList = targets,
                    CoverOSInfoList = record.Children("CoverOSInfo").SelectMany(SupportedOSInfo.CreateList).ToList(),
                    DownloadInfoList = record.Children("DownloadInfo")
                        .Select(d => (IDownloadInfo)new DownloadInfo { ID = d.Value("ID"), URL = d.Value("URL"), Version = d.Value("Version") })
                        .ToList(),
                });
            }
        }

        /// <summary>レコード一覧</summary>
        public List<IRecordInfo> RecordInfoList { get; } = new List<IRecordInfo>();

        /// <summary>
        /// The nested classes are private, so outside code reaches records only through the
        /// interfaces, and the shown code sets their properties only in this constructor.
        /// </summary>
        private class RecordInfo : IRecordInfo
        {
            public List<ITargetInfo> TargetInfoList { get; set; }

            public List<ISupportedOSInfo> CoverOSInfoList { get; set; }

            public List<IDownloadInfo> DownloadInfoList { get; set; }
        }

        private class TargetInfo : ITargetInfo
        {
            public List<string> TargetModel { get; set; }
        }

        private class DownloadInfo : IDownloadInfo
        {
            public string ID { get; set; }

            public string URL { get; set; }

            public string Version { get; set; }
        }
    }
}
