/*
 * Contract for collecting telemetry data given as either text or an integer.
 */
namespace Selnevel.IJ.Setup.Utility.ICrossModel
{
    public interface ITelemetryHandler
    {
        void CollectData(string strData);
        void CollectData(int intData);
    }
}
