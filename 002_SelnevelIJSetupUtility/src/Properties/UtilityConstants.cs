/*
 * Holds the language ID compared against for Arabic and the invisible left-to-right mark that
 * AddStringLRM wraps around text.
 */
namespace Selnevel.IJ.Setup.Utility.Properties
{
    /// <summary>
    /// 定数
    /// </summary>
    internal static class UtilityConstants
    {
        #region 言語ID

        internal static string ArabicLangID { get; } = "1025";   // アラビア語

        #endregion

        #region アラビア語左方向コードポイント追加

        internal static string LeftToRightMark { get; } = "\u200E";

        #endregion
    }
}
