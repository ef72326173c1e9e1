/*
 * ALM tag table of the ALM sample mode. It holds every tag of the release table with the same
 * callback, so the sample file shows what the release build records for the current state;
 * AlmSampleMode checks that no release tag is missing here before writing the sample.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.EvleBex.WPF.AppModel.ALM;

namespace Selnevel.IJ.EvleBex.WPF.Debug.ALM
{
    /// <summary>
    /// デバッグ用ALMタグ定義クラス
    /// </summary>
    public static class DebugEvleBexAlmTags
    {
        /// <summary>
        /// AlmTagの各タグで使われるコールバック定義
        /// </summary>
        public static IReadOnlyDictionary<string, Func<string>> AlmTagActionDictionary { get; } =
            EvleBexAlmTags.AlmTagActionDictionary.ToDictionary(tag => tag.Key, tag => tag.Value);
    }
}
