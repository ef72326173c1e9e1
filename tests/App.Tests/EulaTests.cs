using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.App.ExeModes;
using Selnevel.IJ.EvleBex.WPF.App.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// The licence texts the build puts next to the executable, read by the EULA screen in the
    /// language and residence the start parameters give.
    /// </summary>
    public class EulaTests
    {
        private static readonly string EulaFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "EULA");

        [Fact]
        public void TheEulaScreenReadsTheLicenceOfTheStartLanguageAndTheAsiaVariant()
        {
            // The screen's constructor looks next to the running executable (mono here), so the
            // text is read from the build output through the method it calls.
            var eula = (EulaViewModel)FormatterServices.GetUninitializedObject(typeof(EulaViewModel));
            GC.SuppressFinalize(eula);

            CommonViewModelSettings.Settings = Settings("/LANGID:1036", "/RESIDENCE:europe");
            Assert.Contains("(fr-FR)", Read(eula));

            CommonViewModelSettings.Settings = Settings("/LANGID:1028", "/RESIDENCE:asia");
            Assert.Contains("(asia, zh-TW)", Read(eula));

            foreach (var lcid in CommonAppModelDictionaries.ISOAndLCIDCorrespondenceDictionary.Keys)
            {
                var name = CultureInfo.GetCultureInfo(int.Parse(lcid)).Name;
                Assert.True(File.Exists(Path.Combine(EulaFolder, name + ".txt")), name);
            }
        }

        private static string Read(EulaViewModel eula) =>
            (string)typeof(EulaViewModel).GetMethod("GetEulaTextFromFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(eula, new object[] { EulaFolder });

        private static AppSettings Settings(params string[] args) =>
            new AppSettings(args.Select(EvleBexExeParam.CreateInstance).ToList());
    }
}
