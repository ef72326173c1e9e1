/*
 * Checks two utility rules: an ALM reset clears only the tags on the reset list, and AddStringLRM
 * wraps text in U+200E left-to-right marks only for one language setting.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.Properties;
using Xunit;

namespace CrossModel.Tests
{
    public class UtilityRuleTests
    {
        /// <summary>
        /// Smallest IUtilitySettings possible, carrying only the language ID that AddStringLRM
        /// consults.
        /// </summary>
        class LangSettings : IUtilitySettings
        {
            public string ExeLangID { get; set; }
        }

        [Fact]
        public void ResetAlmOnSetupStartClearsOnlyListedTags()
        {
            CrossModelHandler.CollectAlmTagValue(new UsageInfo("CmResetListed", 3));
            CrossModelHandler.CollectAlmTagValue(new UsageInfo("CmResetKept", 4));
            // Both tags are collected before the reset list is set, so only CmResetListed, value
            // 3, is cleared and CmResetKept keeps 4.
            CrossModelHandler.InitializeAlmResetList(new[] { "CmResetListed" });

            CrossModelHandler.ResetAlmOnSetupStart();

            Assert.Null(UsageInfoCollector.ExtractUsageInfoValue("CmResetListed"));
            Assert.Equal(4, UsageInfoCollector.ExtractUsageInfoValue("CmResetKept"));
        }

        [Fact]
        public void AddStringLRMWrapsTextOnlyForArabic()
        {
            UtilitySettings.Settings = new LangSettings { ExeLangID = "1025" };
            Assert.Equal("\u200Eab\u200E", GeneralPurposeOperator.AddStringLRM("ab"));

            // With no settings object at all, the text comes back unchanged.
            UtilitySettings.Settings = null;
            Assert.Equal("ab", GeneralPurposeOperator.AddStringLRM("ab"));
        }
    }
}
