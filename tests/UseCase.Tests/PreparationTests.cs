/*
 * Exercises two preparation use cases, each built from services that get their own fresh wrapper
 * list. The first test registers a send-details XML that asks for age only in DE, then checks
 * which consent flags are stored once the age question is answered no. The second test gives an
 * EIR_ installer a setup path that was never created, and checks that the install fails, records
 * no installer and leaves nothing to execute.
 */
using System.IO;
using System.Linq;
using Selnevel.IJ.Setup.Core;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.UseCase.AddonPreparation;
using Selnevel.IJ.Setup.UseCase.MyPreparation;
using Xunit;

namespace UseCase.Tests
{
    public class PreparationTests : World
    {
        [Fact]
        public void ConsentOfAUserUnderTheAskedAgeLeavesOutAnalysis()
        {
            var useCase = new MyPreparationUseCase(new object[] { new AppInfoRegisterService(Wrappers()), new AppInstallService(Wrappers()), new WebManualService(Wrappers()) });
            var sendDetails = Path.Combine(this.Folder, "SendDetails.xml");
            // Version 3 and the single ask-age country DE are the values the assertions below rely
            // on.
            File.WriteAllText(sendDetails, "<SendDetails><Version>3</Version><AskAgeCountryList><Country>DE</Country></AskAgeCountryList></SendDetails>");
            // Added to shared storage, which World emptied beforehand, so this is the only
            // send-details record the use case can read.
            StorageFactory.GetSharedInstance<ISendDetailsXMLInfo>().Add(new SendDetailsXMLInfo(sendDetails));

            Assert.True(useCase.IsNeedShowSendingInformationDetails());
            Assert.True(useCase.IsNeedAskAgeForSendingInformation("DE"));
            // Countries not in AskAgeCountryList, such as JP, need no age question.
            Assert.False(useCase.IsNeedAskAgeForSendingInformation("JP"));
            // false records that the user did not pass the age question.
            useCase.SaveSendInfoAgreeAskAgeResult(false);
            // Both service and analysis are agreed here, yet the assertions expect every analysis
            // flag to be false, so the earlier age answer takes precedence.
            useCase.SaveSendingInformationAgreement(true, true);

            var sendDataInfo = StorageFactory.GetSharedInstanceAsReadOnly<ISendDataInfo>().ListAllAsReadOnly().Single();
            Assert.Equal("3", sendDataInfo.Version);
            Assert.True(sendDataInfo.IsAgreeService && sendDataInfo.IsAgreeSendALM);
            // None of the three analysis-related flags may be set.
            Assert.False(sendDataInfo.IsAgreeAnalysis || sendDataInfo.IsAgreeServiceAndAnalysis || sendDataInfo.IsAgreeSendGAforInstalledApps);
        }

        [Fact]
        public void FailedEirInstallIsNotExecuted()
        {
            var useCase = new AddonPreparationUseCase(new object[] { new AppInstallService(Wrappers()), new AppExecuteService(Wrappers()), new AppInfoRegisterService(Wrappers()), new WebManualService(Wrappers()) });
            var installer = useCase.CreateAppInstallerInfo();
            installer.AppID = "EIR_";
            // The EIR_ folder is never created, so no file exists at this path.
            installer.ExePath = Path.Combine(this.Folder, "EIR_", "Setup.exe");

            Assert.False(useCase.InstallEIR(installer));
            // A failed install must add no installer record to storage.
            Assert.Empty(StorageFactory.GetSharedInstanceAsReadOnly<IInstaller>().ListAllAsReadOnly());
            Assert.False(useCase.IsNeedExecuteEIR());
        }
    }
}
