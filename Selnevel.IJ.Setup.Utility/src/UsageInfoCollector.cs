/*
 * Keeps the latest UsageInfo for each tag name in one static list, ordered by first appearance,
 * and clears the values of listed tags at setup start.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// ALMにて、値を収集する機能
    /// </summary>
    public static class UsageInfoCollector
    {
        public static IReadOnlyList<string> ResetOnSetupStartList { get; internal set; }
        public static List<UsageInfo> CollectedValues { get; } = new List<UsageInfo>();

        /// <summary>
        /// ALM値の記録を行いたい
        /// </summary>
        /// <param name="usageInfo">ALM送信する値</param>
        public static void Collect(UsageInfo usageInfo)
        {
            if (usageInfo == null)
            {
                throw new ArgumentNullException(nameof(usageInfo));
            }

            // Tags compare by exact, case-sensitive string equality; a new tag is appended, and a
            // known tag's entry is replaced by the given object at the same position.
            if (CollectedValues.FirstOrDefault(a => a.TagName == usageInfo.TagName) == null)
            {
                CollectedValues.Add(usageInfo);
                return;
            }

            int index = CollectedValues.FindIndex(info => info.TagName == usageInfo.TagName);
            CollectedValues[index] = usageInfo;
        }

        /// <summary>
        /// 収集済みのUsageInfoのValueを出す
        /// </summary>
        /// <returns>収集結果（未収集時はnull）</returns>
        public static object ExtractUsageInfoValue(string propertyName)
        {
            if (propertyName == null)
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            return CollectedValues.Find(u => u.TagName == propertyName)?.Value;
        }

        /// <summary>
        /// 収集済みのUsageInfoのValueStrを出す
        /// </summary>
        /// <returns>収集結果（未収集時またはnull時はinitialValue）</returns>
        public static string ExtractUsageInfoValueStr(string propertyName, string initialValue = null)
        {
            if (propertyName == null)
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            return CollectedValues.Find(u => u.TagName == propertyName)?.ValueStr ?? initialValue;
        }

        internal static void ResetOnSetupStart()
        {
            // Without a list set through CrossModelHandler.InitializeAlmResetList, nothing is
            // reset.
            if (ResetOnSetupStartList == null) return;

            foreach (UsageInfo usage in CollectedValues)
            {
                if (ResetOnSetupStartList.Contains(usage.TagName))
                {
                    usage.Reset();
                }
            }
        }
    }
}
