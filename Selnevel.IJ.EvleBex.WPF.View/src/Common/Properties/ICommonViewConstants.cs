/*
 * Host-supplied constants that the common view reads: the language IDs written right to left.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Common.View.Properties
{
    public interface ICommonViewConstants
    {
        /// <summary>
        /// 右から左に書く言語IDの一覧
        /// </summary>
        List<string> RTLLangIDList { get; }
    }
}
