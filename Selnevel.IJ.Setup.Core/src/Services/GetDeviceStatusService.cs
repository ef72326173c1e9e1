/*
 * Reads the printer's initial-setup mode, support code and device status record through a handler
 * chosen by connection type, and keeps the first record read in shared storage. The constructor
 * takes each wrapper from the injected list. ParseDeviceInfo then takes the first registered
 * printer, builds a USB or network handler and asks it for the three values. It finally reads or
 * fills the shared FixedPrinterStatusInfo storage, so later calls reuse the stored record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;
using Selnevel.IJ.Setup.Core.CoreHandlers.IvecHandler;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.IStorages;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// IVEC通信クラスサービス
    /// IVEC通信に必要なDLLを保持する
    /// </summary>
    public class GetDeviceStatusService:ServiceBase,IGetDeviceStatusService
    {
        /// <summary>
        /// CNMPU2Wrapper インスタンス
        /// </summary>
        readonly ICnmpu2Wrapper cnmpu2wapper;
        /// <summary>
        /// CNMPU3Wrapper インスタンス
        /// </summary>
        readonly ICnmpu3Wrapper cnmpu3wapper;
        /// <summary>
        /// CNCLXMLWrapper インスタンス
        /// </summary>
        readonly ICnclxmlWrapper cnclxmlWapper;

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dllWrapperList"></param>
        public GetDeviceStatusService(IEnumerable<object> dllWrapperList): base(dllWrapperList)
        {
            // The as-cast yields null when the list holds no entry of that interface type.
            cnmpu2wapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnmpu2Wrapper) as ICnmpu2Wrapper);
            cnmpu3wapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnmpu3Wrapper) as ICnmpu3Wrapper);
            cnclxmlWapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnclxmlWrapper) as ICnclxmlWrapper);
        }
        #endregion

        #region 機能拡張したDEVICE_STATUS要求
        /// <summary>
        /// プリンタのステータスを解析する
        /// </summary>
        /// <param name="initialSetupMode"></param>
        /// <param name="currentSupportCode"></param>
        /// <param name="pdr"></param>
        /// <returns></returns>
        public bool ParseDeviceInfo(out string initialSetupMode, out string currentSupportCode, out string pdr)
        {
            // These defaults stay in the out values when the call returns false.
            initialSetupMode = CoreConstants.InitSetupModeInit;
            currentSupportCode = CoreConstants.CurrentSupportCodeInit;
            pdr = CoreConstants.PdrInit;

            // Only the first printer in shared storage is queried, and First throws if none is
            // registered, so a printer must be stored before this call.
            IPrinter printer = StorageFactory.GetSharedInstance<IPrinter>().ListAllAsReadOnly().First();

            IIvecCommunicationHandler ivecComHandler;
            string ipAddress = null;

            // USB printers take the ICnmpu3Wrapper route, addressed by the printer name of the
            // first driver installer. Any other printer is cast to IInfraPrinter and reached by
            // its IP address string, so ipAddress holds either kind of address.
            if (printer is IUsbPrinter)
            {
                ivecComHandler = new IvecCommunicationHandler<ICnmpu3Wrapper>(cnclxmlWapper, cnmpu3wapper);
                ipAddress = StorageFactory.GetSharedInstance<IDrvInstaller>().ListAllAsReadOnly().First().PrinterName;
            }
            else
            {
                ivecComHandler = new IvecCommunicationHandler<ICnmpu2Wrapper>(cnclxmlWapper, cnmpu2wapper);
                ipAddress = ((IInfraPrinter)printer).IPAddressStr;
            }

            string deviceInitialSetupMode;
            string deviceCurrentSupportCode;
            string devicePdr;

            // GetDeviceStatus can return true while leaving any of the three values null if its
            // tag was missing.
            if (ivecComHandler.GetDeviceStatus(out deviceInitialSetupMode, out deviceCurrentSupportCode, out devicePdr, ipAddress))
            {
                initialSetupMode = deviceInitialSetupMode;
                currentSupportCode = deviceCurrentSupportCode;

                var storage = StorageFactory.GetSharedInstance<IFixedPrinterStatusInfo>();

                // Only the first successful read stores a record, tagged with the printer's
                // DeviceID. Later calls return the Pdr of the last stored entry instead of
                // devicePdr, while the mode and support code always come fresh from the device.
                if (storage.Count() == 0)
                {
                    pdr = devicePdr;
                    var status = new FixedPrinterStatusInfo() { DeviceID = printer.DeviceID, Pdr = pdr };
                    storage.Add(status);
                }
                else
                {
                    pdr = storage.ListAllAsReadOnly().LastOrDefault().Pdr;
                }
            }
            else
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
