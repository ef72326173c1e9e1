/*
 * Host-implemented packet capture that CrossModelHandler starts and stops.
 */
namespace Selnevel.IJ.Common.Utility.ICrossModel
{
    public interface IPacketLogger
    {
        void CaptureStart();
        void CaptureStop();
    }
}
