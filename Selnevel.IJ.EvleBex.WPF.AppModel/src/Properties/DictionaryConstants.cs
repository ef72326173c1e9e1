using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.Properties
{

    /// <summary>
    /// object of dictionary constant
    /// </summary>
    public enum DLProcessType
    {
        /// <summary>
        /// latest
        /// </summary>
        LATEST,
        /// <summary>
        /// SendDetails
        /// </summary>
        SENDDETAILS,
        /// <summary>
        /// for download app.xml
        /// </summary>
        APPXML,
        /// <summary>
        /// for download app
        /// </summary>
        APPMODULE,
        /// <summary>
        /// SmartGuideXML
        /// </summary>
        SMARTGS,
        /// <summary>
        /// latest (AppDictionaries name)
        /// </summary>
        LATEST_XML = LATEST,
        /// <summary>
        /// SendDetails (AppDictionaries name)
        /// </summary>
        SEND_DETAILS = SENDDETAILS,
        /// <summary>
        /// for download app.xml (AppDictionaries name)
        /// </summary>
        APP_XML = APPXML,
        /// <summary>
        /// for download app (AppDictionaries name)
        /// </summary>
        APP_MODULE = APPMODULE,
    }

    /// <summary>
    /// List of dictionary constants
    /// </summary>
    public interface IAppModelDictionaries
    {
        /// <summary>
        /// dictonary for blank dummy folders created during for downloading latest
        /// </summary>
        IReadOnlyDictionary<DLProcessType, string> DLProcessTypeFolderDictionary { get; }
        /// <summary>
        /// an associative array listing the App IDs and the applications to be uninstalled
        /// </summary>
        IReadOnlyDictionary<string, string> DriverAppDictionary { get; }
        /// <summary>
        /// an associative array of the IniFile used for ESP.
        /// </summary>
        IReadOnlyDictionary<string, string> ESPIniPathDictionary { get; }
        /// <summary>
        /// Country code dictinary and site
        /// </summary>
        IReadOnlyDictionary<string, string> RegidenceDictionary { get; }
        /// <summary>
        /// associative array of sub languages used when installing (CUSTOM)
        /// </summary>
        IReadOnlyDictionary<string, string> AppInstallSubLangDictionary { get; }
        /// <summary>
        /// Country code dictionary(for link)
        /// </summary>
        IReadOnlyDictionary<WebManualType, string> CTNParamDictionary { get; }

        /// <summary>
        /// Efc file extension dictionary
        /// </summary>
        IReadOnlyDictionary<WebManualType, string> FNCParamDictionary { get; }
        /// <summary>
        /// List(efc file extension)
        /// </summary>
        IReadOnlyList<WebManualType> SetCTVParamLists { get; }
        /// <summary>
        ///  Efc file extension dictionary(via)
        /// </summary>
        IReadOnlyDictionary<WebManualRedirectType, string> FNCRedirectParamDictionary { get; }
        /// <summary>
        /// Efc file extension dictionary(save path specification)
        /// </summary>
        IReadOnlyDictionary<WebManualRedirectType, string> CHAParamDictionary { get; }
        /// <summary>
        /// Application use case type to the use case type it wraps
        /// </summary>
        IReadOnlyDictionary<Type, Type> UseCaseTypeDictionary { get; }
        /// <summary>
        /// Use case type to the service types it uses
        /// </summary>
        IReadOnlyDictionary<Type, IEnumerable<Type>> UseCaseServiceTypeDictionary { get; }
        /// <summary>
        /// Service type to the DllWrapper types it uses
        /// </summary>
        IReadOnlyDictionary<Type, IEnumerable<Type>> ServiceDllWrapperTypeDictionary { get; }
        /// <summary>
        /// DllWrapper type to its constructor arguments
        /// </summary>
        IReadOnlyDictionary<Type, IEnumerable<object>> DllWrapperArgsDictionary { get; }
    }

    /// <summary>
    /// object of Enum.
    /// </summary>
    internal enum DefaultPrinterSettingType
    {
        /// <summary>
        /// Not Support
        /// </summary>
        NOTSUPPORT,
        /// <summary>
        /// default print setting -> on
        /// </summary>
        DEFAULT_ON,
        /// <summary>
        /// default print setting -> off
        /// </summary>
        DEFAULT_OFF			
    }

    /// <summary>
    /// object of Enum.(Result of the driver installation process).
    /// </summary>
    public enum DriverInstallResult
    {
        /// <summary>
        /// empty
        /// </summary>
        Empty,
        /// <summary>
        /// Failed to install driver
        /// </summary>
        FailDriverInstall,
        /// <summary>
        /// Failed to create printer queue
        /// </summary>
        FailQueueCreate,
        /// <summary>
        /// succeess
        /// </summary>
        Success
    }

    /// <summary>
    /// object of Enum(AWI result).
    /// </summary>
    internal enum OSCompareResult
    {
        /// <summary>
        /// OSVersions matched.
        /// </summary>
        OS_COMPARE_MATCH = 0,
        /// <summary>
        /// The members carry explicit values, so anything that stores or compares these results as
        /// integers depends on them. Renumbering or reordering breaks that link, and a new member
        /// needs a value of its own that no other member uses. OS_COMPARE_MATCH is 0 and is the
        /// only member equal to default(OSCompareResult). An uninitialized result therefore reads
        /// as a match, not as one of the mismatch cases.
        /// </summary>
        OS_COMPARE_HIGH = 1,
        /// <summary>
        /// OS_COMPARE_LOW is kept separate from the _SP and _LIMIT cases below it, so callers can
        /// react to each kind of low result on its own.
        /// </summary>
        OS_COMPARE_LOW = 2,
        /// <summary>
        /// OS_COMPARE_LOW_SP has the fixed value 3, and switches or stored codes that expect 3 rely
        /// on it staying so.
        /// </summary>
        OS_COMPARE_LOW_SP = 3,
        /// <summary>
        /// OS_COMPARE_LOW_LIMIT is the highest value at 4, and any integer above 4 is outside the
        /// defined range.
        /// </summary>
        OS_COMPARE_LOW_LIMIT = 4
    }


    /// <summary>
    /// shortcut type
    /// </summary>
    internal enum StartmenuAppDLShortcutType
    {
        /// <summary>
        /// Not Supported
        /// </summary>
        NOTSUPPORT,
        /// <summary>
        /// For Win7
        /// </summary>
        STARTMENU2_TYPE1,
        /// <summary>
        /// For Win8.0
        /// </summary>
        STARTMENU2_TYPE2

    }
}
