/*
 * Contract for collecting telemetry data given as either text or an integer.
 */
namespace Selnevel.IJ.Common.Utility.ICrossModel
{
    public interface ITelemetryHandler
    {
        void CollectData(string strData);
        void CollectData(int intData);
    }
}
