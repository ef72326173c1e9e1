using System.Collections.Generic;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.Properties
{

    /// <summary>
    /// list of install app
    /// </summary>
    public interface IAppModelConstants
    {
        /// <summary>
        /// list of model to prohibit editing
        /// </summary>
        List<string> UnsupportedDeviceIDList { get; }
        /// <summary>
        /// list app install plan
        /// </summary>
        IReadOnlyList<string> RequiredAppList { get; }
        /// <summary>
        /// ignore install plan
        /// </summary>
        IReadOnlyList<string> IgnoreAppList { get; }
        /// <summary>
        /// download URL(xml)
        /// </summary>
        string COMMON_LATEST_XML_URL { get; }

        /// <summary>
        /// Senddetails's XML url(maintenance)
        /// </summary>
        string SEND_DETAILS_MAINTENANCE_XML_URL { get; }

        /// <summary>
        /// Senddetails's XML url
        /// </summary>
        string SEND_DETAILS_XML_URL { get; }

        /// <summary>
        /// untransfered model List XML url
        /// </summary>
        string MODEL_LATEST_XML_URL { get; }

        /// <summary>
        /// SmartGSurl
        /// </summary>
        string SMARTGS_CONTENTS_URL_STR { get; }

        /// <summary>
        /// latest setup name
        /// </summary>
        string AWI_APPID { get; }

        /// <summary>
        /// AppID(ESP)
        /// </summary>
        string ESP_APPID { get; }     

        /// <summary>
        /// AppVer(ESP)
        /// </summary>
        string ESP_AVAILABLE_APPVER { get; }      

        /// <summary>
        /// Software ID when downloading latest software
        /// </summary>	
        string COMMON_LATEST_ID { get; }

        /// <summary>
        /// latest XML File name
        /// </summary>
        string LATEST_XML_NAME { get; }

        /// <summary>
        /// senddetails XML File name
        /// </summary>
        string SEND_DETAILS_XML_NAME { get; }

        /// <summary>
        /// smartGS Zip File name
        /// </summary>
        string SMARTGS_ZIP_NAME { get; }
        /// <summary>
        /// download directory name
        /// </summary>
        string DOWNLOAD_FOLDER { get; }
        /// <summary>
        /// app extention
        /// </summary>
        string EXE_EXTENSION { get; }
        /// <summary>
        /// xml extention
        /// </summary>
        string XML_EXTENSION { get; }
        /// <summary>
        /// user name for browser
        /// </summary>
        string USER_AGENT { get; }
        /// <summary>
        /// proxy name for browser
        /// </summary>
        string PROXY_NAME { get; }
        /// <summary>
        /// default serial no
        /// </summary>
        string REG_SERIAL_DEFAULT { get; }
        /// <summary>
        /// default Region
        /// </summary>
        string BaseURL_RD { get; }
        /// <summary>
        /// default Region when retry
        /// </summary>
        string BaseURL_RD2 { get; }
        /// <summary>
        /// Default device list
        /// </summary>
        string DeviceDefault { get; }
        /// <summary>
        /// SerialDefault
        /// </summary>
        string SerialDefault { get; }
        /// <summary>
        /// Default lang list
        /// </summary>
        string LangDefault { get; }
        /// <summary>
        /// Default res list
        /// </summary>
        string ResDefault { get; }
        /// <summary>
        /// version for contents/option
        /// </summary>
        string ContentsVer { get; }
        /// <summary>
        /// parameter separator
        /// </summary>
        string ParamSep { get; }
        /// <summary>
        /// Separator when using with link
        /// </summary>
        string RedirectParamSep { get; }
        /// <summary>
        /// firewall app name used by firewall setting
        /// </summary>
        string RegisterFireWallAppName { get; }
        /// <summary>
        /// Firewall register file name
        /// </summary>
        string RegisterFireWallFileName { get; }

        /// <summary>
        /// version for common wui
        /// </summary>
        string AppVersionString { get; }

        /// <summary>
        ///  ver string(development ver only)
        /// </summary>
        bool IsDevelopmentVersion { get; }

        /// <summary>
        /// Filepath used to determine the reception area
        /// This indicates whether to look it up based on the community name when looking for app link acquisition data
        /// </summary>
        string CommunityNameStoreLocationIndicateFilePath { get; }
    }
}
