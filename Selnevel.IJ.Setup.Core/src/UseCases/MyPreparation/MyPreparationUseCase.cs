/*
 * Preparation before use: firewall rules, the EULA version, the user's consent to sending
 * information and the ESP install. The send-details XML that OnlineProcessUseCase stored in shared
 * storage decides whether the consent screens are shown and which countries are asked for age
 * first. The consent is kept in the shared ISendDataInfo (service = ALM, analysis = GA for
 * installed apps), which the ESP install passes on and then replaces with its own record; the
 * consent fields are copied onto that record afterwards.
 */
namespace Selnevel.IJ.Setup.UseCase.MyPreparation
{
    using System.Collections.Generic;
    using System.Linq;
    using Selnevel.IJ.Setup.Core;
    using Selnevel.IJ.Setup.Core.CoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.IUseCases;

    /// <summary>
    /// 使用開始前準備ユースケース
    /// </summary>
    public class MyPreparationUseCase : UseCaseBase, IMyPreparationUseCase
    {
        private readonly IAppInfoRegisterService appInfoRegisterService;

        private readonly IAppInstallService appInstallService;

        private readonly IWebManualService webManualService;

        /// <summary>
        /// 年齢確認の結果 (未確認はnull)
        /// </summary>
        private bool? isAgreeAskAge;

        /// <summary>
        /// Initializes a new instance of the <see cref="MyPreparationUseCase"/> class.
        /// </summary>
        /// <param name="serviceList">サービス一覧</param>
        public MyPreparationUseCase(IEnumerable<object> serviceList)
            : base(serviceList)
        {
            this.appInfoRegisterService = this.ExtractService(typeof(IAppInfoRegisterService)) as IAppInfoRegisterService;
            this.appInstallService = this.ExtractService(typeof(IAppInstallService)) as IAppInstallService;
            this.webManualService = this.ExtractService(typeof(IWebManualService)) as IWebManualService;
        }

        public bool RegisterFirewallUnblock(string appPath, string appName)
        {
            return this.appInfoRegisterService.RegistFirewallUnblock(appPath, appName);
        }

        public bool ResetFirewallUnblock(string appPath, string appName)
        {
            return this.appInfoRegisterService.UnregistFirewallUnblock(appPath, appName);
        }

        public void SaveEULAVersion(string eulaFolderPath)
        {
            this.appInfoRegisterService.SetRegistryEULAVersion(eulaFolderPath);
        }

        /// <summary>
        /// 送信情報の説明画面が必要か (送信情報の詳細XMLを取得できた場合のみ表示する)
        /// </summary>
        public bool IsNeedShowSendingInformationDetails()
        {
            return GetSendDetailsXMLInfo() != null;
        }

        /// <summary>
        /// 送信情報の説明の前に年齢確認が必要な国か
        /// </summary>
        /// <param name="country">ユーザーの国 (ISO 3166 2文字)</param>
        public bool IsNeedAskAgeForSendingInformation(string country)
        {
            return GetSendDetailsXMLInfo()?.AskAgeCountryList?.Contains(country) == true;
        }

        public void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis)
        {
            // A user who answered the age question with no cannot agree to analysis.
            var isAgreeAnalysisByAge = isAgreeAnalysis && this.isAgreeAskAge != false;

            var sendDataInfo = StorageFactory.GetSharedInstanceAsReadOnly<ISendDataInfo>().ListAllAsReadOnly().LastOrDefault();
            if (sendDataInfo == null)
            {
                sendDataInfo = new SendDataInfo();
                StorageFactory.GetSharedInstance<ISendDataInfo>().Add(sendDataInfo);
            }

            sendDataInfo.Version = GetSendDetailsXMLInfo()?.Version;
            sendDataInfo.IsAgreeService = isAgreeService;
            sendDataInfo.IsAgreeAnalysis = isAgreeAnalysisByAge;
            sendDataInfo.IsAgreeServiceAndAnalysis = isAgreeService && isAgreeAnalysisByAge;
            sendDataInfo.IsAgreeSendALM = isAgreeService;
            sendDataInfo.IsAgreeSendGAforInstalledApps = isAgreeAnalysisByAge;
        }

        public void SaveSendInfoAgreeAskAgeResult(bool isAgree)
        {
            this.isAgreeAskAge = isAgree;

            // An agreement saved before the answer loses its analysis part.
            var sendDataInfo = StorageFactory.GetSharedInstanceAsReadOnly<ISendDataInfo>().ListAllAsReadOnly().LastOrDefault();
            if (!isAgree && sendDataInfo != null)
            {
                sendDataInfo.IsAgreeAnalysis = false;
                sendDataInfo.IsAgreeServiceAndAnalysis = false;
                sendDataInfo.IsAgreeSendGAforInstalledApps = false;
            }
        }

        public IAppInstaller CreateAppInstallerInfo()
        {
            return this.appInstallService.CreateAppInstallerInfo();
        }

        public bool InstallESP(IAppInstaller installer)
        {
            var agreement = StorageFactory.GetSharedInstanceAsReadOnly<ISendDataInfo>().ListAllAsReadOnly().LastOrDefault();
            var result = this.appInstallService.InstallESP(installer, agreement?.IsAgreeSendALM == true, agreement?.IsAgreeSendGAforInstalledApps == true);

            // The service stores a new record with the ALM library path; the consent is carried
            // over to it.
            var sendDataInfo = StorageFactory.GetSharedInstanceAsReadOnly<ISendDataInfo>().ListAllAsReadOnly().LastOrDefault();
            if (agreement != null && sendDataInfo != agreement)
            {
                sendDataInfo.Version = agreement.Version;
                sendDataInfo.IsAgreeService = agreement.IsAgreeService;
                sendDataInfo.IsAgreeAnalysis = agreement.IsAgreeAnalysis;
                sendDataInfo.IsAgreeServiceAndAnalysis = agreement.IsAgreeServiceAndAnalysis;
            }

            return result;
        }

        public void OpenWebManual(string url)
        {
            this.webManualService.OpenWebManualViaBrowser(url);
        }

        public void DeleteAppInstallRegistry()
        {
            this.appInstallService.DeleteAppInstallRegSubkey();
        }

        private static ISendDetailsXMLInfo GetSendDetailsXMLInfo()
        {
            return StorageFactory.GetSharedInstanceAsReadOnly<ISendDetailsXMLInfo>().ListAllAsReadOnly().FirstOrDefault();
        }
    }
}
