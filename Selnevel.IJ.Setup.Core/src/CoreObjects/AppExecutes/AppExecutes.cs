/*
 * Property bags for launching an application: AppExecuteInfo holds the app ID, executable path and
 * a success flag, and EIRExecuteInfo adds device, printer, language, registry key name and an
 * unsigned timeout.
 */
namespace Selnevel.IJ.Setup.Core.CoreObjects.AppExecutes
{
    using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;

    /// <summary>
    /// アプリケーション実行情報
    /// </summary>
    public class AppExecuteInfo : IAppExecuteInfo
    {
        public string AppID { get; set; }

        public string ExePath { get; set; }

        public bool IsSuccess { get; set; }
    }

    /// <summary>
    /// EIR実行情報
    /// </summary>
    public class EIRExecuteInfo : AppExecuteInfo, IEIRExecuteInfo
    {
        public string DeviceID { get; set; }

        public string PrinterName { get; set; }

        public string LangID_ISO { get; set; }

        public string RegKeyName { get; set; }

        public uint ExecuteTimeout { get; set; }
    }
}
