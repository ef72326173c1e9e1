/*
 * Declares the printer's initial-setup stage: SmartGS content download, device status and error
 * checks, support code and PDR reads, automatic ROM update and subscription state. It raises
 * property change notifications so bound views can follow the status collections. Initialize
 * receives the download source/destination handler and the application-info handler.
 */
namespace Selnevel.IJ.Setup.Core.IUseCases
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using Selnevel.IJ.Setup.Core.ICoreHandlers;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// プリンタの初期設定(SmartGS、デバイス状態)のユースケース
    /// </summary>
    public interface IInitialSetupUseCase : INotifyPropertyChanged
    {
        /// <summary>対象プリンタ (共有ストレージの最後のプリンタ)</summary>
        IPrinter TargetPrinter { get; }

        /// <summary>
        /// Keyed by string with an unsigned count per key, the same shape as the download failure
        /// maps of the online use case.
        /// </summary>
        Dictionary<string, uint> SmartGsDlFailDictionary { get; }

        /// <summary>プリンタから受信したSmartGSの状態</summary>
        ObservableCollection<IParamSmartGsStatus> SmartGsStatusInfo { get; }

        IScenesData ScenesDataInfo { get; }

        List<IInkColorData> InkColorDataInfo { get; }

        List<IInkStatusData> InkStatusDataInfo { get; }

        void Initialize(IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler);

        DownloadSetupResult ExecuteSmartGSDLProcess(string language);

        bool IsNotifyDeviceError(bool isSkipNotifyError);

        string GetCurrentSupportCode();

        string GetPDR();

        bool IsDoSmartGS();

        void StartSmartGS();

        void StopSmartGS();

        void ButtonClick(string printerStatusName, string currentSupportCode, string sendData);

        void SendProperty(string printerStatusName, string currentSupportCode, string sendPropertyString);

        /// <summary>
        /// The nullable results leave a third state besides true and false, which callers must
        /// handle.
        /// </summary>
        bool? IsNeedSettingAutoRomUpdate();

        void SetAutoRomUpdate(bool isEnable);

        bool? IsNeedSubScriptionActivate();

        bool? IsPrinterInitialSetup();

        bool GetDeviceServiceCapability();

        void OpenWebManual(string url);
    }
}
