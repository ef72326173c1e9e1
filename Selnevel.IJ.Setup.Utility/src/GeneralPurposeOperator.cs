/*
 * Provides two text helpers. One wraps text in left-to-right marks when the configured language ID
 * equals Arabic's. The other flattens nested lists into one string through a recursive local
 * function that uses the nesting depth to choose the separator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.Utility.Properties;

namespace Selnevel.IJ.Common.Utility
{
    public static class GeneralPurposeOperator
    {
        /// <summary>
        /// アラビア語のみ、アラビア文字列の先頭と末尾に左から文字末尾に向かって文字を格納させる左書き込みを付加する
        /// </summary>
        /// <returns></returns>
        public static string AddStringLRM(string str)
        {
            // A language ID outside the right-to-left list (Arabic while no list is set) returns str
            // unchanged, null included; for Arabic, "ab" becomes
            // LRM + "ab" + LRM.
            bool isRtl = UtilityConstants.Constants?.RTLLangIDList?.Contains(UtilitySettings.ExeLangID)
                ?? UtilitySettings.ExeLangID == UtilityConstants.ArabicLangID;
            return !isRtl
                    ? str
                    // ""=>"‎" LRMは画面には表示されない見えない文字
                    : UtilityConstants.LeftToRightMark + str + UtilityConstants.LeftToRightMark;
        }

        /// <summary>
        /// UTF-8のバイト列を文字列にする（最初のNUL以降は捨てる）
        /// </summary>
        public static string ConvertByteToStringUtf8(byte[] bytes)
        {
            if (bytes == null) return string.Empty;
            int length = Array.IndexOf(bytes, (byte)0);
            return System.Text.Encoding.UTF8.GetString(bytes, 0, length < 0 ? bytes.Length : length);
        }

        /// <summary>
        /// 文字列の再帰的な連結
        /// </summary>
        /// <param name="arrayToStr">連結したい文字列の配列</param>
        /// <param name="separatorList">区切りの文字列の配列</param>
        /// <returns>連結された文字列</returns>
        public static string JoinString(IEnumerable<object> arrayToStr, IEnumerable<string> separatorList)
        {
            // index is the nesting depth and picks separatorList[index]; depths with no separator
            // join with nothing. Example: ["a", ["b", "c"]] with separators [",", "-"] gives the
            // inner "b-c" and then "a,b-c".
            string Join(IEnumerable<object> array, int index)
            {
                string result = string.Empty;
                for (int i = 0; i < array.Count(); i++)
                {
                    // 連結に使用する文字列を取得
                    object a = array.ElementAtOrDefault(i);

                    Type t = a?.GetType();

                    // 配列を処理
                    string s;
                    // Strings are IEnumerable too, so they are excluded here to keep them from
                    // being split into characters; a null item has no type and yields null text.
                    if (typeof(IEnumerable).IsAssignableFrom(t) && t != typeof(string))
                    {
                        s = Join(((IEnumerable)a).Cast<object>(), index + 1);
                    }
                    else
                    {
                        s = a?.ToString();
                    }

                    // 最初はセパレータを挟まない
                    if (string.IsNullOrEmpty(result))
                    {
                        // Separators are added only once result holds non-empty text, so leading
                        // null or empty items add none.
                        result = s;
                    }
                    else
                    {
                        string separator = separatorList.ElementAtOrDefault(index) ?? string.Empty;
                        result = $"{result}{separator}{s ?? string.Empty}";
                    }
                }
                return result;
            }

            // Either argument null returns null; an empty top-level list returns string.Empty.
            if (arrayToStr == null ||
                separatorList == null)
            {
                return null;
            }

            return Join(arrayToStr, 0);
        }

    }
}
