using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Common.Utility;
using Selnevel;

namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>
    /// Get Device Status
    /// </summary>
    public interface IGetDeviceStatusService
    {
        /// <summary>
        /// ParseDeviceInfo
        /// </summary>
        /// <param name="initialSetupMode">initialSetupMode</param>
        /// <param name="currentSupportCode">currentSupportCode</param>
        /// <param name="pdr">Pdr</param>
        /// <returns>updateSucess</returns>
        bool ParseDeviceInfo(out string initialSetupMode, out string currentSupportCode, out string pdr);
    }
}
