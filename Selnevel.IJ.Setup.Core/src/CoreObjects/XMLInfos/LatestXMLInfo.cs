/*
 * Reads a Latest XML file. The file is expected as
 *   <LatestInfo>
 *     <EvleBexInfo><StepList><StepInfo><StepNumber>1008</StepNumber><Parameter>GOTOWEB_TYPE1</Parameter></StepInfo>...</StepList></EvleBexInfo>
 *     <DeviceInfo><PrinterDriverName>...</PrinterDriverName></DeviceInfo>
 *     <AppInfoList>
 *       <AppInfo><AppID>...</AppID>
 *         <AppCoverLang><AppInfoByLang><LangID>EN</LangID><AppUrl>...</AppUrl>
 *           <AppCoverOS><SupportedOSInfo><Architecture>1</Architecture><OsVer>10.0</OsVer><SpVer>0</SpVer></SupportedOSInfo></AppCoverOS>
 *         </AppInfoByLang></AppCoverLang>
 *       </AppInfo>
 *     </AppInfoList>
 *   </LatestInfo>
 * Every value may also be given as an attribute of the same name. AppInfoList stays null when the
 * file cannot be read or has no AppInfoList element.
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
    /// Latest XML の内容
    /// </summary>
    public class LatestXMLInfo : ILatestXMLInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LatestXMLInfo"/> class.
        /// </summary>
        /// <param name="filePath">Latest XML のパス</param>
        public LatestXMLInfo(string filePath)
        {
            XElement root;
            try
            {
                // XElement.Load throws on a missing file or malformed XML; any exception is caught
                // and logged rather than passed to the caller.
                root = XElement.Load(filePath);
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog("Latest XML Load Failed: " + ex.Message);
                // On a load failure all three properties stay null, not only AppInfoList, since
                // they are get-only with no initializer.
                return;
            }

            // Each section is optional and checked on its own: a missing element leaves just that
            // property null, so callers must test each one separately.
            var evleBexInfo = root.Child("EvleBexInfo");
            if (evleBexInfo != null)
            {
                // Steps keep document order, and StepNumber and Parameter stay strings, so "1008"
                // is not parsed or range-checked here.
                this.EvleBexInfo = new MSetupInfo
                {
                    StepList = evleBexInfo.Child("StepList").Children("StepInfo")
                        .Select(s => (IStepInfo)new StepInfo { StepNumber = s.Value("StepNumber"), Parameter = s.Value("Parameter") })
                        .ToList(),
                };
            }

            var deviceInfo = root.Child("DeviceInfo");
            if (deviceInfo != null)
            {
                // Only PrinterDriverName is read from DeviceInfo.
                this.DeviceInfo = new DeviceInfoData { PrinterDriverName = deviceInfo.Value("PrinterDriverName") };
            }

            var appInfoList = root.Child("AppInfoList");
            if (appInfoList != null)
            {
                // An AppInfoList element with no AppInfo children gives an empty list, which
                // differs from the null left by a missing element.
                this.AppInfoList = appInfoList.Children("AppInfo").Select(CreateAppInfo).ToList();
            }
        }

        /// <summary>
        /// Get-only and assigned only in the constructor, so the parsed sections cannot be replaced
        /// afterwards.
        /// </summary>
        public IMSetupInfo EvleBexInfo { get; }

        public IDeviceInfo DeviceInfo { get; }

        /// <summary>アプリケーション一覧 (解析失敗時はnull)</summary>
        public List<IAppInfo> AppInfoList { get; }

        /// <summary>
        /// Builds the nested chain AppInfo, AppCoverLang, per-language entries, AppCoverOS and the
        /// SupportedOSInfo list. AppCoverLang is null when its element is missing, and likewise
        /// each language entry's AppCoverOS.
        /// </summary>
        private static IAppInfo CreateAppInfo(XElement app)
        {
            var coverLang = app.Child("AppCoverLang");
            return new AppInfo
            {
                AppID = app.Value("AppID"),
                AppCoverLang = coverLang == null ? null : new AppCoverLang
                {
                    AppInfoListByLang = coverLang.Children("AppInfoByLang").Select(l =>
                    {
                        var coverOS = l.Child("AppCoverOS");
                        return (IAppInfoByLang)new AppInfoByLang
                        {
                            LangID = l.Value("LangID"),
                            AppUrl = l.Value("AppUrl"),
                            AppCoverOS = coverOS == null ? null : new AppCoverOS { SupportedOSInfo = SupportedOSInfo.CreateList(coverOS) },
                        };
                    }).ToList(),
                },
            };
        }

        /// <summary>
        /// Private nested classes: callers see only the interfaces, and only this file sets their
        /// properties.
        /// </summary>
        private class MSetupInfo : IMSetupInfo
        {
            public List<IStepInfo> StepList { get; set; }
        }

        private class StepInfo : IStepInfo
        {
            public string StepNumber { get; set; }

            public string Parameter { get; set; }
        }

        private class DeviceInfoData : IDeviceInfo
        {
            public string PrinterDriverName { get; set; }
        }

        private class AppInfo : IAppInfo
        {
            public string AppID { get; set; }

            public IAppCoverLang AppCoverLang { get; set; }
        }

        private class AppCoverLang : IAppCoverLang
        {
            public List<IAppInfoByLang> AppInfoListByLang { get; set; }
        }

        private class AppInfoByLang : IAppInfoByLang
        {
            public string LangID { get; set; }

            public string AppUrl { get; set; }

            public IAppCoverOS AppCoverOS { get; set; }
        }

        private class AppCoverOS : IAppCoverOS
        {
            public List<ISupportedOSInfo> SupportedOSInfo { get; set; }
        }
    }

    /// <summary>
    /// 対応OSの1件
    /// </summary>
    internal class SupportedOSInfo : ISupportedOSInfo
    {
        /// <summary>
        /// Internal so ApplicationXMLInfo can build the same entries. Architecture, OsVer and SpVer
        /// stay raw strings such as "1" and "10.0".
        /// </summary>
        public string Architecture { get; set; }

        public string OsVer { get; set; }

        public string SpVer { get; set; }

        /// <summary>親要素の SupportedOSInfo 子要素を読む</summary>
        internal static List<ISupportedOSInfo> CreateList(XElement parent)
        {
            // Returns a new list on each call, empty when the parent has no SupportedOSInfo
            // children; entries keep document order.
            return parent.Children("SupportedOSInfo")
                .Select(o => (ISupportedOSInfo)new SupportedOSInfo { Architecture = o.Value("Architecture"), OsVer = o.Value("OsVer"), SpVer = o.Value("SpVer") })
                .ToList();
        }
    }
}
