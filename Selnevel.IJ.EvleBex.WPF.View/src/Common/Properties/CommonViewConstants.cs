/*
 * Exposes the host-set constants of the common view; while Constants is null, Arabic (1025) is the
 * only right-to-left language.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Common.View.Properties
{
    /// <summary>
    /// 定数
    /// </summary>
    public static class CommonViewConstants
    {
        public static ICommonViewConstants Constants { get; set; }

        /// <summary>
        /// 右から左に書く言語IDの一覧
        /// </summary>
        public static List<string> RTLLangIDList => Constants?.RTLLangIDList ?? new List<string> { "1025" };
    }
}
