using System;
using System.Security.Cryptography;
using System.IO.Compression;
using Selnevel;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Common.Utility;
using System.Linq;
namespace Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler
{
    /// <summary>
    /// Handling Smart GS iVec communication
    /// </summary>
    internal interface IIvecCommunicationHandler
    {
        /// <summary>
        /// set SmartGSAction to Printer.
        /// </summary>
        /// <param name="setParamSGSAction">parameters set from middle version to iVec version.</param>
        /// <param name="ivecSetData">Parameter Data will be passed to the product side</param>
        /// <returns>Boolean value that represents the function result.</returns>
        bool SetSmartGsAction(IParamSmartGsAction setParamSGSAction, string ivecSetData);

        /// <summary>
        /// get SmartGSStatus from Printer.
        /// </summary>
        /// <param name="getParamSGSStatus">parameters will be got from middle version to iVec version.</param>
        /// <param name="ivecSetData">Parameter Data will be passed to the product side</param>
        /// <returns>Boolean value that represents the function result.</returns>
        bool GetSmartGSStatus(ref IParamSmartGsStatus getParamSGSStatus, string ivecSetData);

        /// <summary>
        /// get a status from printer device.
        /// </summary>
        /// <param name="getParamSGSStatus">Get SmartGSStatus return.</param>
        /// <param name="ivecSetData">iVec set data input parameter.</param>
        /// <returns>Boolean value that represents the function result.</returns>
        bool GetStatusFromDeviceService(ref IParamSmartGsStatus getParamSGSStatus, string ivecSetData);

        /// <summary>
        /// get a status from printer device.
        /// </summary>
        /// <param name="initialSetupMode">Get response initialSetupMode .</param>
        /// <param name="currentSupportCode">Get response currentSupportCode.</param>
        /// <param name="pdr">Get response pdr.</param>
        /// <param name="ivecSetData">iVec set data input parameter.</param>
        /// <returns>Boolean value that represents the function result.</returns>
        bool GetDeviceStatus(
             out string initialSetupMode,
             out string currentSupportCode,
             out string pdr,
             string ivecSetData);
    }
}
