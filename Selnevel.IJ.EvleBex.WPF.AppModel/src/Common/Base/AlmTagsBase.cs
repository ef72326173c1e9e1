/*
 * Lookups on the usage values collected during setup, shared by the application's ALM tag class.
 * The Alm variants only accept entries collected as ALM usage info.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using System;

namespace Selnevel.IJ.Common.AppModel.Base
{
	/// <summary>
	/// ALMタグクラスの基底クラス
	/// </summary>
	public abstract class AlmTagsBase
	{
		/// <summary>
		/// 収集済みのUsageInfoのValueを出す
		/// </summary>
		/// <returns>収集結果（未収集時はnull）</returns>
		protected static object ExtractUsageInfoValue(string propertyName)
		{
			return UsageInfoCollector.ExtractUsageInfoValue(propertyName);
		}

		/// <summary>
		/// 収集済みのUsageInfoのValueStrを出す
		/// </summary>
		/// <returns>収集結果（未収集時はinitialValue）</returns>
		protected static string ExtractUsageInfoValueStr(string propertyName, string initialValue)
		{
			// Only a missing entry or a null ValueStr falls back. An empty string is returned
			// unchanged, unlike the Alm variant.
			return UsageInfoCollector.ExtractUsageInfoValueStr(propertyName, initialValue);
		}

		/// <summary>
		/// ALMタグ名であるか断定できるUsageInfoのValueを出す
		/// </summary>
		/// <returns> ALM項目として定義している時のみ、収集結果を返す</returns>
		protected static object ExtractAlmUsageInfoValue(string almTagName)
		{
			if (almTagName == null)
			{
				throw new ArgumentNullException(nameof(almTagName));
			}

			// Requiring IAlmUsageInfo means an ordinary entry with the same tag name is skipped.
			// The first matching ALM entry is used.
			UsageInfo collectedValue =
				UsageInfoCollector.CollectedValues.Find(a => a.TagName == almTagName && a is IAlmUsageInfo);

			return collectedValue?.Value;
		}

		/// <summary>
		/// ALMタグ名であるか断定できるUsageInfoのValueStrを出す
		/// </summary>
		/// <returns> ALM項目として定義している時のみ、収集結果を返す</returns>
		protected static string ExtractAlmUsageInfoValueStr(string almTagName, string initialValueStr)
		{
			if (almTagName == null)
			{
				throw new ArgumentNullException(nameof(almTagName));
			}

			if (initialValueStr == null)
			{
				throw new ArgumentNullException(nameof(initialValueStr));
			}

			UsageInfo collectedValue =
				UsageInfoCollector.CollectedValues.Find(a => a.TagName == almTagName && a is IAlmUsageInfo);

			string value = collectedValue?.ValueStr;

			// Empty text is treated like a missing value, so callers always get their default
			// instead of "".
			if (!string.IsNullOrEmpty(value))
			{
				return value;
			}

			return initialValueStr;
		}
	}
}
