/*
 * Restricts UsageInfo to tag names found in AlmTags.AllAlmTagNameList. The constructor throws
 * ArgumentException for any other name, and the static factories turn that into null. Callers such
 * as CreateAndUpdate therefore skip unknown tags without an error.
 */
using Selnevel.IJ.Setup.Utility;
using Selnevel.IJ.Setup.Utility.ICrossModel;
using System;
using System.Linq;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.ALM
{
	/// <summary>
	/// ALM収集データ用のUsageInfoクラス
	/// 基底クラスと違い、TagNameはALMタグ名として定義されたもののみしか受け付けない
	/// </summary>
	public class AlmUsageInfo : UsageInfo, IAlmUsageInfo
	{
		/// <summary>
		/// ALMタグ名と値を指定して、値を生成・更新する
		/// 指定したALMタグ名が無効な場合は、インスタンスを作成しない
		/// 使用イメージ　AlmUsageInfo.CreateAndUpdate(ALMTags.ClickPowerButton, true);
		/// </summary>
		/// <param name="almTagName">ALMタグ名として定義されたもの</param>
		/// <param name="almValue">指定したALMタグに設定する値</param>
		public static void CreateAndUpdate(string almTagName, object almValue)
		{
			var inst = CreateInstance(almTagName);
			// With an unknown tag, nothing is created or updated and no error is raised.
			inst?.UpdateByValue(almValue);
		}

		/// <summary>
		/// ALMタグ名と値を更新する関数を指定して、値を生成・更新する
		/// 指定したALMタグ名が無効な場合は、インスタンスを作成しない
		/// </summary>
		/// <param name="almTagName">ALMタグ名として定義されたもの</param>
		/// <param name="updateFunc">値を更新する関数</param>
		/// <returns>生成したAlmUsageInfo</returns>
		public static AlmUsageInfo CreateInstance(string almTagName, Func<object, object> updateFunc)
		{
			// Catches any ArgumentException raised during construction, including derived ones,
			// not only the one from the tag check.
			try
			{
				return new AlmUsageInfo(almTagName, updateFunc);
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		/// <summary>
		/// ALMタグ名を指定して、値を更新しない状態でインスタンスを生成する
		/// 指定したALMタグ名が無効な場合は、インスタンスを作成しない
		/// </summary>
		/// <param name="almTagName">ALMタグ名として定義されたもの</param>
		/// <returns>生成したAlmUsageInfo</returns>
		public static AlmUsageInfo CreateInstance(string almTagName)
		{
			// Same as the two-argument form, with no update function.
			return CreateInstance(almTagName, null);
		}

		/// <summary>
		/// 基底クラスUsageInfoの指定方法と同等
		/// ただし、TagNameはALMタグ名として定義されたもののみしか受け付けず、
		/// 無効な場合は例外が発生する
		/// </summary>
		/// <param name="almTagName">ALMタグ名として定義されたもの</param>
		/// <param name="updateFunc">値を更新する関数</param>
		public AlmUsageInfo(string almTagName, Func<object, object> updateFunc) : base(almTagName, null, updateFunc)
		{
			// The base constructor has already run, so this check happens after base
			// initialization.
			if (!IsAlmTagName())
			{
				throw new ArgumentException("'almTagName' は ALMタグ名として定義されていません", nameof(almTagName));
			}
		}

		/// <summary>
		/// 設定されているTagNameがAlmTags.AllAlmTagNameListに含まれているかどうか
		/// </summary>
		public bool IsAlmTagName()
		{
			return AlmTags.AllAlmTagNameList.Contains(this.TagName);
		}

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
