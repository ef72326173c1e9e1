/*
 * Host-implemented ALM sender, with library path and consent setters, driven by CrossModelHandler.
 */
namespace Selnevel.IJ.Common.Utility.ICrossModel
{
    public interface IAlmHandler
    {
        void CollectAndSendAlm();
        void SetDllPath(string dllPath);
        void SetIsAgreeSendALM(bool isAgreeSendALM);
	}
}
