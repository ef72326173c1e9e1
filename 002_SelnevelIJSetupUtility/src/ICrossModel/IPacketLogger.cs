/*
 * Host-implemented packet capture that CrossModelHandler starts and stops.
 */
namespace Selnevel.IJ.Setup.Utility.ICrossModel
{
    public interface IPacketLogger
    {
        void CaptureStart();
        void CaptureStop();
    }
}
