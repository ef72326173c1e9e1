/*
 * Restricts UsageInfo to tag names found in the ALM tag name list the application passes in. The
 * constructor throws ArgumentException for any other name, and the derived class's static
 * factories turn that into null. Callers such as CreateAndUpdate therefore skip unknown tags
 * without an error.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selnevel.IJ.Common.AppModel.Base
{
	/// <summary>
	/// ALM収集データ用のUsageInfoクラス
	/// 基底クラスと違い、TagNameはALMタグ名として定義されたもののみしか受け付けない
	/// </summary>
	public class AlmUsageInfoBase : UsageInfo, IAlmUsageInfo
	{
		/// <summary>
		/// ALMタグ名として定義されたものの一覧
		/// </summary>
		private readonly IReadOnlyList<string> allAlmTagNameList;

		/// <summary>
		/// 基底クラスUsageInfoの指定方法と同等
		/// ただし、TagNameはALMタグ名として定義されたもののみしか受け付けず、
		/// 無効な場合は例外が発生する
		/// </summary>
		/// <param name="almTagName">ALMタグ名として定義されたもの</param>
		/// <param name="updateFunc">値を更新する関数</param>
		/// <param name="allAlmTagNameList">ALMタグ名として定義されたものの一覧</param>
		public AlmUsageInfoBase(string almTagName, Func<object, object> updateFunc, IReadOnlyList<string> allAlmTagNameList) : base(almTagName, null, updateFunc)
		{
			this.allAlmTagNameList = allAlmTagNameList;
			// The base constructor has already run, so this check happens after base
			// initialization.
			if (!IsAlmTagName())
			{
				throw new ArgumentException("'almTagName' は ALMタグ名として定義されていません", nameof(almTagName));
			}
		}

		/// <summary>
		/// 設定されているTagNameがALMタグ名の一覧に含まれているかどうか
		/// </summary>
		public bool IsAlmTagName()
		{
			return this.allAlmTagNameList.Contains(this.TagName);
		}

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
