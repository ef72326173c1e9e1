/*
 * Checks the static settings store of the /SETTING mode through its handler: stored values are
 * read back by name and printed as Name:value text, and /DEFAULT resets them even when another
 * parameter follows it in the same call.
 */
using System;
using Selnevel.IJ.EvleBex.WPF.App;
using Selnevel.IJ.EvleBex.WPF.App.ExeModes;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// The stored settings of the /SETTING mode: set from parameters, reset by /DEFAULT and printed
    /// back as parameters.
    /// </summary>
    public class SettingTests
    {
        [Fact]
        public void SettingModeStoresResetsAndPrintsTheSettings()
        {
            AppSettingHandler.SetConfigurations(new[] { EvleBexExeParam.CreateInstance("/GA:SEND"), EvleBexExeParam.CreateInstance("/TSHARKARGS:-c 5") });

            Assert.Equal("SEND", AppSettingHandler.GetConfiguration(ExeParamName.GAMode));
            Assert.Contains("TsharkArgs:-c 5", AppSettingHandler.ConvertConfigurationsToString());

            // /DEFAULT wins over /GA:FILE given in the same call: GAMode then reads DEFAULT and
            // TsharkArgs is back to -b filesize:10000.
            AppSettingHandler.SetConfigurations(new[] { EvleBexExeParam.CreateInstance("/DEFAULT"), EvleBexExeParam.CreateInstance("/GA:FILE") });

            Assert.Equal("DEFAULT", AppSettingHandler.GetConfiguration(ExeParamName.GAMode));
            Assert.Contains("TsharkArgs:-b filesize:10000", AppSettingHandler.ConvertConfigurationsToString());
        }

        [Fact]
        public void AParameterWithoutASettingHasNoConfiguration()
        {
            // LangID is a start parameter with no stored setting, so asking for it throws.
            Assert.Throws<ArgumentException>(() => AppSettingHandler.GetConfiguration(ExeParamName.LangID));
        }
    }
}
