/*
 * Reads the send-details (privacy) XML. The file is expected as
 *   <SendDetails>
 *     <Version>3</Version>
 *     <ServiceDetail_WW>url</ServiceDetail_WW><ServiceDetail_CN>url</ServiceDetail_CN>
 *     <AnalysisDetail_WW>url</AnalysisDetail_WW><AnalysisDetail_CN>url</AnalysisDetail_CN>
 *     <PrivacyPolisy_WW>url</PrivacyPolisy_WW><PrivacyPolisy_CN>url</PrivacyPolisy_CN>
 *     <AskAgeCountryList><Country>DE</Country>...</AskAgeCountryList>
 *   </SendDetails>
 * Every value may also be given as an attribute of the same name. IsParsed stays false when the
 * file cannot be read.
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
    /// 情報送信の詳細(プライバシー)XMLの内容
    /// </summary>
    public class SendDetailsXMLInfo : ISendDetailsXMLInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SendDetailsXMLInfo"/> class.
        /// </summary>
        /// <param name="filePath">SendDetails XML のパス</param>
        public SendDetailsXMLInfo(string filePath)
        {
            XElement root;
            try
            {
                root = XElement.Load(filePath);
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog("SendDetails XML Load Failed: " + ex.Message);
                return;
            }

            this.Version = root.Value("Version");
            this.ServiceDetail_WW = root.Value("ServiceDetail_WW");
            this.ServiceDetail_CN = root.Value("ServiceDetail_CN");
            this.AnalysisDetail_WW = root.Value("AnalysisDetail_WW");
            this.AnalysisDetail_CN = root.Value("AnalysisDetail_CN");
            this.PrivacyPolisy_WW = root.Value("PrivacyPolisy_WW");
            this.PrivacyPolisy_CN = root.Value("PrivacyPolisy_CN");
            this.AskAgeCountryList = root.Child("AskAgeCountryList").Children("Country").Select(c => c.Value).ToList();
            this.IsParsed = true;
        }

        /// <summary>読み込めたか</summary>
        public bool IsParsed { get; }

        public string ServiceDetail_WW { get; }

        public string ServiceDetail_CN { get; }

        public string AnalysisDetail_WW { get; }

        public string AnalysisDetail_CN { get; }

        public string PrivacyPolisy_WW { get; }

        public string PrivacyPolisy_CN { get; }

        public string Version { get; }

        public List<string> AskAgeCountryList { get; } = new List<string>();
    }
}
