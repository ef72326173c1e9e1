/*
 * Holds the language ID compared against for Arabic and the invisible left-to-right mark that
 * AddStringLRM wraps around text; the host may set Constants with its list of right-to-left
 * language IDs.
 */
namespace Selnevel.IJ.Common.Utility.Properties
{
    /// <summary>
    /// 定数
    /// </summary>
    public static class UtilityConstants
    {
        public static IUtilityConstants Constants { get; set; }

        #region 言語ID

        internal static string ArabicLangID { get; } = "1025";   // アラビア語

        #endregion

        #region アラビア語左方向コードポイント追加

        internal static string LeftToRightMark { get; } = "\u200E";

        #endregion
    }
}
