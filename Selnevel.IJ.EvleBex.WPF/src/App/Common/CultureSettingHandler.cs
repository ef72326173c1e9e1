/*
 * Holds the culture the application started with and switches the culture of a resource class.
 * The language ID is the LCID as decimal text, converted to a two-letter ISO code through the app
 * model's LCID table. SetLangID sets the Culture property of the given resources class, so strings
 * read from it afterwards come in that language.
 */
namespace Selnevel.IJ.Common.App
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using Selnevel.IJ.Common.AppModel.Properties;

    /// <summary>
    /// 言語設定を管理する
    /// </summary>
    public static class CultureSettingHandler
    {
        /// <summary>
        /// 現在設定中のISOコードCountry
        /// </summary>
        public static string CurrentCountry => new RegionInfo(CultureInfo.CurrentCulture.Name).TwoLetterISORegionName;

        /// <summary>
        /// 現在設定中のISOコードLanguage
        /// </summary>
        public static string CurrentLang => ConvertLCIDtoISOTwoLetterLang(CurrentLangID);

        /// <summary>
        /// Computed once from the thread's culture when the type is first used and stored as an
        /// invariant decimal string, so it does not follow later culture changes.
        /// </summary>
        public static string CurrentLangID { get; } = CultureInfo.CurrentCulture.LCID.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// LCIDからISOの言語コードへ変換する
        /// </summary>
        /// <param name="lcid">ConverterConstants内に含まれるLCID</param>
        /// <returns>ConverterConstants内に含まれるISOの言語コード</returns>
        public static string ConvertLCIDtoISOTwoLetterLang(string lcid)
        {
            // A null LCID yields an empty string; an LCID missing from the table yields "OTHER",
            // because TryGetValue leaves result null on a miss.
            if (lcid == null)
            {
                return string.Empty;
            }

            string result;
            CommonAppModelDictionaries.ISOAndLCIDCorrespondenceDictionary.TryGetValue(lcid, out result);
            return result ?? "OTHER";
        }

        /// <summary>
        /// 言語IDを設定する
        /// </summary>
        /// <typeparam name="TResource">Cultureプロパティを持つリソースクラス</typeparam>
        /// <param name="langID">言語ID</param>
        public static void SetLangID<TResource>(int langID)
        {
            try
            {
                // An LCID the system does not know raises one of the exceptions below. Both are
                // swallowed, so the resources keep their previous culture, and while it is null
                // their readers fall back to the current culture.
                typeof(TResource).GetProperty("Culture", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
                    ?.SetValue(null, CultureInfo.GetCultureInfo(langID));
            }
            catch (CultureNotFoundException)
            {
                // 無視
            }
            catch (ArgumentOutOfRangeException)
            {
                // 無視
            }
        }
    }
}
