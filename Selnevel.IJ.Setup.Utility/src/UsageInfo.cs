/*
 * Holds one named usage value reported through UsageInfoCollector, plus an optional function that
 * computes a new value from an argument. The convenience constructors take the tag name from the
 * calling member through CallerMemberName, so new UsageInfo(3) inside a method named Install gets
 * the tag "Install". Every update method stores the new value and then calls
 * UsageInfoCollector.Collect, which replaces any earlier entry with the same tag by this object.
 */
using System;
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.Utility.ICrossModel;

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// ALM tag, Tag valueを保持するクラス
    /// </summary>
    public class UsageInfo : IUsageInfo
    {
        /// <summary>
        /// Set by the first UpdateByFuncOnlyFirstTime call and never cleared, not even by Reset.
        /// </summary>
        private bool isFixedValue = false;

        /// <summary>
        /// ALM tag文とValue, Value 取得するFunc
        /// </summary>
        /// <param name="tagName">Tag name</param>
        /// <param name="value">Tag value</param>
        /// <param name="updateFunc">Value 取得するFunc</param>
        public UsageInfo(string tagName, object value, Func<object, object> updateFunc)
        {
            // Every constructor chains here, so an empty tag passed explicitly through any
            // overload throws ArgumentException.
            if (string.IsNullOrEmpty(tagName))
            {
                throw new ArgumentException("'tagName' を null または空にすることはできません", nameof(tagName));
            }

            TagName = tagName;
            Value = value;
            UpdateFunc = updateFunc;
        }


        /// <summary>
        /// ALM tag文（呼び出し時メソッド名）
        /// </summary>
        /// <param name="caller">コンストラクタを呼び出したメソッドのメソッド名</param>
        /// <remarks>コンストラクタが呼び出し時もメソッド名をTagNameにセットする</remarks>
        public UsageInfo([CallerMemberName] string caller = null) 
            : this(caller, (object)null)
        {
        }

        /// <summary>
        /// ALM tag文とALM Tag valueを渡し、初期化する
        /// </summary>
        /// <param name="tagName">Tag name</param>
        /// <param name="value">Tag value</param>
        public UsageInfo(string tagName, object value)
            : this(tagName, value, null)
        {
        }

        /// <summary>
        /// ALM tag文とALM Tag valueを渡し、初期化する
        /// </summary>
        /// <param name="value">Tag value</param>
        /// <param name="caller">コンストラクタを呼び出したメソッドのメソッド名</param>
        /// <remarks>コンストラクタが呼び出し時もメソッド名をTagNameにセットする</remarks>
        public UsageInfo(object value, [CallerMemberName] string caller = null)
            : this(caller, value, null)
        {
        }

        /// <summary>
        /// ALM tag文とALM Tag valueを渡し、初期化する
        /// </summary>
        /// <param name="value">Tag value</param>
        /// <param name="updateFunc">Value を取得する関数</param>
        /// <param name="caller">コンストラクタを呼び出したメソッドのメソッド名</param>
        /// <remarks>コンストラクタが呼び出し時もメソッド名をTagNameにセットする</remarks>
        public UsageInfo(object value, Func<object, object> updateFunc, [CallerMemberName] string caller = null)
            : this(caller, value, updateFunc)
        {
        }

        /// <summary>
        /// updateFunc に よって 新しいValueを取得する
        /// </summary>
        /// <param name="updateFunc">新しいValueを取得する関数</param>
        /// <param name="caller">コンストラクタを呼び出したメソッドのメソッド名</param>
        /// <remarks>コンストラクタが呼び出し時もメソッド名をTagNameにセットする</remarks>
        public UsageInfo(Func<object, object> updateFunc, [CallerMemberName] string caller = null)
            : this(caller, null, updateFunc)
        {
        }

        public string TagName { get; }
        public object Value { get; private set; }
        /// <summary>
        /// Never null: a null Value gives an empty string, which ToString relies on.
        /// </summary>
        public string ValueStr => Value?.ToString() ?? string.Empty;

        /// <summary>
        /// 新しいUsageInfo.Valueを取得する関数
        /// </summary>
        public Func<object, object> UpdateFunc { get; private set; }

        /// <summary>
        /// Value を 指定の値に更新
        /// </summary>
        /// <param name="updateValue"></param>
        public void UpdateByValue(object updateValue)
        {
            Value = updateValue;
            UsageInfoCollector.Collect(this);
        }

        /// <summary>
        /// UpdateFuncに従ってUsageInfo.Valueを取得する
        /// </summary>
        public void UpdateByFunc(object arg)
        {
            // When UpdateFunc is null or returns null, the old Value stays; for example, a
            // function returning null leaves 3 as 3, and the item is still collected.
            Value = UpdateFunc?.Invoke(arg) ?? Value;
            UsageInfoCollector.Collect(this);
        }

        /// <summary>
        /// UpdateFuncに従ってUsageInfo.Valueを取得する
        /// UsageInfo.updateFunc から取得したValueが残るように設定する
        /// 設定を行った一回目のみ<see cref="UpdateFunc"/>で取得して、
        /// それ以後は一回目に取得した値が常に残る
        /// </summary>
        public void UpdateByFuncOnlyFirstTime(object arg)
        {
            // Once fixed, later calls neither change Value nor collect again.
            if (isFixedValue)
            {
                return;
            }

            UpdateByFunc(arg);
            // Set even when the function returned null and Value did not change, so only the first
            // call ever counts.
            isFixedValue = true;
        }

        /// <summary>
        /// Clears only Value; the entry stays in the collector with an empty ValueStr, and
        /// isFixedValue keeps its state.
        /// </summary>
        internal void Reset()
        {
            Value = null;
        }

        public override string ToString()
        {
            // Example: tag "Count" with Value 3 gives "Count:3", and with a null Value gives
            // "Count:".
            return TagName + ":" + ValueStr;
        }

    }
}
