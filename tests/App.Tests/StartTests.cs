using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using EvleBex.WPF.CrossModel.Alm;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.EvleBex.WPF.App;
using Selnevel.IJ.EvleBex.WPF.App.ExeModes;
using Selnevel.IJ.EvleBex.WPF.App.Properties;
using Selnevel.IJ.EvleBex.WPF.Debug.ALM;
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

        [Fact]
        public void AlmSampleModeWritesItsSampleThroughTheAlmLibraryAtItsWindowsPath()
        {
            // Mono checks the mode's Windows path of the ALM library as a file name in the working
            // folder: the library is installed under that name (moved there, as MONO_IOMAP would
            // turn the backslashes of a new file into folders), and the kernel32 stand-in loads
            // the ALM stand-in for that path.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "almsample-" + Guid.NewGuid().ToString("N"))).FullName;
            var workingFolder = Environment.CurrentDirectory;
            var culture = CultureInfo.CurrentCulture;
            var mode = new WindowlessAlmSampleMode();
            try
            {
                // The user's locale (this machine has none), which the sample records.
                CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
                Environment.CurrentDirectory = folder;
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libijplm.so"), "IJPLML64.DLL");
                File.Move("IJPLML64.DLL", @"C:\Program Files (x86)\Selnevel\IJPLM\IJPLML64.DLL");
                mode.Run(CommonApp.GetParams(new[] { "/LANGID:1041" }));
            }
            finally
            {
                Environment.CurrentDirectory = workingFolder;
                CultureInfo.CurrentCulture = culture;
                Directory.Delete(folder, true);
            }

            var sample = File.ReadAllText(mode.Record);
            Assert.StartsWith("<Application Name=\"EvleBex_AfterV100\">", sample);
            Assert.Contains("<SelectedLangID>JA</SelectedLangID>", sample);
            File.Delete(mode.Record);
        }

        /// <summary>
        /// AlmSampleMode's steps without its console and WPF calls (Mono cannot load WPF): ALM with
        /// the sample tag table, then the mode's own sample writing.
        /// </summary>
        private sealed class WindowlessAlmSampleMode : AlmSampleMode
        {
            internal string Record { get; private set; }

            protected override void Run(List<EvleBexExeParam> exeParamList)
            {
                InitializeALM(exeParamList, DebugEvleBexAlmTags.AlmTagActionDictionary);
                this.Record = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelnevelIJPLM", ((AlmHandler)CrossModelHandler.AlmHandler).AlmFileName + ".ALM");
                File.Delete(this.Record);
                typeof(AlmSampleMode).GetMethod("MakeAlmSample", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            }
        }
    }
}
