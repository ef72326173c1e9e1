using System;
using System.Linq;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.EvleBex.WPF.App;
using Selnevel.IJ.EvleBex.WPF.App.ExeModes;
using Selnevel.IJ.EvleBex.WPF.App.Properties;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// The command line: the first argument picks the start mode, the rest are NAME:VALUE parameters
    /// checked against the program's tables.
    /// </summary>
    public class StartTests
    {
        private static readonly CommonApp<ExeMode, ExeParamName> CommonApp = new CommonApp<ExeMode, ExeParamName>(
            AppDictionaries.ExeModeDictionary,
            AppDictionaries.ExeModeTypeDictionary,
            AppDictionaries.ExeParamDictionary,
            AppDictionaries.ExeParamNameValueConditionDictionary);

        [Fact]
        public void ParametersAreParsedCheckedAndTheFirstOfANameKept()
        {
            CommonApp<ExeMode, ExeParamName>.SeparateArgs(
                new[] { "/L", "/LANGID:1041", "/RESIDENCE:mars", "/LANGID:1033", "/GA:SEND", "/NOSUCH:1", "/OFFLINEPATH:C:\\a:b", "/DEFAULT" },
                out var mode, out var rest);

            var exeParams = CommonApp.GetParams(rest).ToList();

            Assert.Equal("/L", mode);
            Assert.Equal(
                new[] { "LangID:1041", "GAMode:SEND", "OfflinePathIn:C:\\a:b", "Default:" },
                exeParams.Select(p => p.ToString()));
            Assert.Null(exeParams.Last().ParamValue);
        }

        [Fact]
        public void ValueChecksFollowTheParameterRules()
        {
            Assert.Null(EvleBexExeParam.CreateInstance("/TIME:0"));
            Assert.NotNull(EvleBexExeParam.CreateInstance("/TIME:120"));
            Assert.Null(EvleBexExeParam.CreateInstance("/USER:admin"));
            Assert.Null(EvleBexExeParam.CreateInstance("/LANGID"));
        }

        [Fact]
        public void FirstArgumentPicksTheModeExactly()
        {
            Assert.IsType<SettingMode>(CommonApp.CreateExeMode("/SETTING"));
            Assert.Null(CommonApp.CreateExeMode("/setting"));
            Assert.Null(CommonApp.CreateExeMode(" "));
        }

        [Fact]
        public void OnlineAutoModeIsNotSupported()
        {
            Assert.Throws<NotSupportedException>(() => CommonApp.CreateExeMode("/ONLINEAUTO"));
        }

        [Fact]
        public void ParametersBecomeTheSettingsOfEveryLayer()
        {
            var settings = new AppSettings(new[] { "/LANGID:1041", "/USER:ADMIN", "/RESIDENCE:asia", "/NET:4.8" }
                .Select(EvleBexExeParam.CreateInstance).ToList());

            Assert.Equal("1041", settings.ExeLangID);
            Assert.Equal("JA", settings.SelectedLangId);
            Assert.Equal(Selnevel.IJ.EvleBex.WPF.AppModel.Properties.AccountType.Admin, settings.LoginUserAccount);
            Assert.Equal("asia", settings.ExeResidence);
            Assert.Equal("4.8", settings.DotNetVersion);
        }
    }
}
