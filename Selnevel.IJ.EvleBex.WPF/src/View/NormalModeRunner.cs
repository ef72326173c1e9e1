/*
 * Starts the wizard in normal mode. It copies the launch parameters, applies the language, and
 * sets up usage logging with the launch details and then analytics. It then loads the view-model
 * and app-model settings and resources, and shows a MainWindow that opens on the first view model
 * in the app dictionary.
 */
using System.Linq;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using EvleBex.WPF.CrossModel.Alm;
using Selnevel.IJ.EvleBex.WPF.AppModel.ALM;
using Selnevel.IJ.EvleBex.WPF.AppModel.AppAnalyze;
using Selnevel.IJ.Setup.Utility;
using EvleBex.WPF.CrossModel.AppAnalyze;
using System.Collections.Generic;

namespace Selnevel.IJ.EvleBex.WPF.View
{
    class NormalModeRunner
    {
        internal static void Run(IEnumerable<ExeParam> exeParams)
        {
            // The protected virtual steps let a subclass replace parameter handling or window
            // creation.
            new NormalModeRunner().RunBase(exeParams);
        }

        protected void RunBase(IEnumerable<ExeParam> exeParams)
        {

            // Copies the parameters into a list for the lookups; a null sequence makes this
            // constructor throw.
            var exeParamList = new List<ExeParam>(exeParams);
            SetExeParams(exeParamList);
            CreateAndShowWindow();
        }

        protected virtual void SetExeParams(List<ExeParam> exeParamList)
        {
            // Find returns null for a missing parameter, so lang and residence may be null from
            // here on.
            var lang = exeParamList?.Find(x => x.ParamName == ExeParamName.LangID);
            var residence = exeParamList?.Find(x => x.ParamName == ExeParamName.Residence);
            // A missing or non-numeric LangID leaves the language setting unchanged.
            if (int.TryParse(lang?.ParamValue, out var intLang))
            {
                AppSettingHandler.SetLangID(intLang);
            }
            
            InitializeALM(exeParamList);
            InitializeGA();

            // Residence is passed as the whole parameter object, or null when absent.
            AppSettingHandler.SetViewModelSettings(residence);
            AppSettingHandler.SetAppModelSettings(false);
            AppSettingHandler.SetViewModelResources();
            AppSettingHandler.SetAppModelResources();
        }

        protected virtual void CreateAndShowWindow()
        {
	        // Navigation to this view model happens during Show, once the window handle exists,
	        // not here.
	        var window = new MainWindow(AppDictionaries.ViewModelEvleBexUseCaseTypeDictionary.First().Key.Name);
            window.Show();
        }


        private static void InitializeALM(List<ExeParam> exeParamList)
        {
            // Logs get an output path only in development builds; otherwise null is passed.
            var almOutPutPath = AppSettingHandler.IsDevelopmentVersion 
                ? AppConstants.LogOutputPath
                : null;

            CrossModelHandler.InitializeAlm(new AlmHandler(AppConstants.AlmAppName, AlmTags.AlmTagActionDictionary, almOutPutPath),AlmTags.ResetOnSetupStartTagList);



            // Each missing parameter yields null, which is still recorded below.
            var dotNetVersion = exeParamList?.Find(x => x.ParamName == ExeParamName.DotNetVersion)?.ParamValue;
            var dotNetInstallTime = exeParamList?.Find(x => x.ParamName == ExeParamName.DotNetInstallTime)?.ParamValue;
            var selectedLangID = exeParamList?.Find(x => x.ParamName == ExeParamName.LangID)?.ParamValue;
            var selectedResidenceID = exeParamList?.Find(x => x.ParamName == ExeParamName.Residence)?.ParamValue;

            AlmUsageInfo.CreateAndUpdate(AlmTags.DotNetInstalledVersion, dotNetVersion);
            AlmUsageInfo.CreateAndUpdate(AlmTags.DotNetInstallTime, dotNetInstallTime);
            // The selected language is logged as a two-letter ISO code converted from the LCID
            // string.
            AlmUsageInfo.CreateAndUpdate(AlmTags.SelectedLangID, AppSettingHandler.ConvertLCIDtoISOTwoLetterLang(selectedLangID));
            AlmUsageInfo.CreateAndUpdate(AlmTags.SelectedResidenceID, selectedResidenceID);
            AlmUsageInfo.CreateAndUpdate(AlmTags.DEFAULTCOUNTRY, AppSettingHandler.CurrentCountry);
            AlmUsageInfo.CreateAndUpdate(AlmTags.DEFAULTLANGID, AppSettingHandler.CurrentLang);
        }

        private static void InitializeGA()
        {
            // The mode is read with an as-string cast, so a non-string configuration value becomes
            // null.
            CrossModelHandler.InitializeAppAnalyzeHandler(
                new AppAnalyzeHandler(
                    mode: AppSettingHandler.GetConfiguration(ExeParamName.GAMode) as string,
                    screenDictionary: ScreenDictionaries.ScreenDictionary,
                    screenOptDictionary: ScreenDictionaries.ScreenOptDictionary,
                    eventDictionary: EventDictionaries.EventDictionary
                ));
        }
    }
}
