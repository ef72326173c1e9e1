/*
 * Host-supplied constants that the utility reads: the language IDs written right to left.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Common.Utility.Properties
{
    public interface IUtilityConstants
    {
        /// <summary>
        /// 右から左に書く言語IDの一覧
        /// </summary>
        List<string> RTLLangIDList { get; }
    }
}
