using Selnevel.IJ.Common.AppModel.Base;
using System;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.ALM
{
    /// <summary>
    /// EvleBex ALMログ取得用クラス
    /// </summary>
    public class EvleBexAlmUsageInfo : AlmUsageInfoBase
    {
        #region クラスメソッド

        /// <summary>
        /// ALMコード取得クラスを生成し,値を更新します
        /// </summary>
        /// <param name="almTagName">ALMタグ名</param>
        /// <param name="almValue">ALMコード値</param>
        public static void CreateAndUpdate(string almTagName, object almValue)
        {
            // The null-conditional call skips the update when the tag is undefined, so unknown
            // tags are silently ignored.
            CreateInstance(almTagName)
            ?.UpdateByValue(almValue);
        }

        public static EvleBexAlmUsageInfo CreateInstance(string almTagName, Func<object, object> updateFunc)
        {
            try
            {
                return new EvleBexAlmUsageInfo(almTagName, updateFunc);
            }
            catch (ArgumentException)
            {
                // An undefined tag yields null instead of an exception, so callers must null-check
                // the result.
                return null;
            }
        }

        public static EvleBexAlmUsageInfo CreateInstance(string almTagName)
        {
            // Passes a null update function, so UpdateByValue gets the value with no custom update
            // step.
            return CreateInstance(almTagName, null);
        }

        #endregion クラスメソッド

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="almTagName">ALMタグ名</param>
        /// <param name="updateFunc">ALM更新処理</param>
        public EvleBexAlmUsageInfo(string almTagName, Func<object, object> updateFunc) : base(almTagName, updateFunc, EvleBexAlmTags.AllAlmTagNameList)
        {
            // Rejecting a tag absent from EvleBexAlmTags.AllAlmTagNameList here is what lets
            // CreateInstance return null for undefined tags.
            if (!IsAlmTagName()) { throw new ArgumentException("'almTagName' は ALMタグ名として定義されていません", nameof(almTagName));}

        }

        #endregion コンストラクタ
    }
}
