/*
 * Describes an application to run and whether the run succeeded; the EIR variant adds the device,
 * printer queue, ISO language, registry key name and a run timeout in milliseconds.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes
{
    /// <summary>
    /// アプリケーション実行情報
    /// </summary>
    public interface IAppExecuteInfo
    {
        string AppID { get; set; }

        string ExePath { get; set; }

        bool IsSuccess { get; set; }
    }

    /// <summary>
    /// EIR実行情報
    /// </summary>
    public interface IEIRExecuteInfo : IAppExecuteInfo
    {
        string DeviceID { get; set; }

        string PrinterName { get; set; }

        string LangID_ISO { get; set; }

        string RegKeyName { get; set; }

        /// <summary>実行タイムアウト(ms)</summary>
        uint ExecuteTimeout { get; set; }
    }
}
