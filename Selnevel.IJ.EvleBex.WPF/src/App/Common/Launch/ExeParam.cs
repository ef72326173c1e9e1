/*
 * Parses one command-line argument made of a name, a delimiter and a value into a validated name
 * and value pair. Unknown names, and values that fail the check for their name, are rejected. The
 * constructor throws on any problem, and the CreateInstance factories turn that into a null
 * result. Equality and hashing use only the name, which lets Distinct collapse repeated names.
 * The application wraps it in its own subclass through the protected copy constructor.
 */
namespace Selnevel.IJ.Common.App.Launch
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// exeファイルの実行パラメータの情報を表す
    /// </summary>
    /// <typeparam name="TMode">起動モードの列挙型</typeparam>
    /// <typeparam name="TParam">実行パラメータ名の列挙型</typeparam>
    public class ExeParam<TMode, TParam>
    {
        /// <summary>
        /// パラメータにおける区切り文字
        /// </summary>
        private const string EXEPARAM_DELIMITER = ":";

        private ExeParam(string arg, IReadOnlyDictionary<string, TParam> exeParamDictionary, IReadOnlyDictionary<TParam, Predicate<string>> exeParamNameValueConditionDictionary)
        {
            // Only the first character of the delimiter is used for splitting. An argument without
            // one is a bare name whose value is null, which only a check accepting null (Default)
            // lets through; a null argument throws.
            var exeParam = arg?.Split(EXEPARAM_DELIMITER.ToCharArray()[0]);
            if (exeParam != null)
            {
                TParam exeParamName;
                if (exeParamDictionary.TryGetValue(exeParam[0], out exeParamName))
                {
                    this.ParamName = exeParamName;
                }
                else
                {
                    throw new ArgumentException(exeParam[0]);
                }

                // The value is everything after the first delimiter, so any further delimiters
                // remain part of the value instead of being cut off.
                var value = exeParam.Length > 1 ? arg.Substring(exeParam[0].Length + 1) : null;
                if (IsValidParamValue(this.ParamName, value, exeParamNameValueConditionDictionary))
                {
                    this.ParamValue = value;
                }
                else
                {
                    throw new ArgumentException(value);
                }
            }
            else
            {
                throw new ArgumentException(arg);
            }
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="exeParam">ExeParam。nullの場合ArgumentNullException</param>
        protected ExeParam(ExeParam<TMode, TParam> exeParam)
        {
            if (exeParam == null)
            {
                throw new ArgumentNullException(nameof(exeParam));
            }

            this.ParamName = exeParam.ParamName;
            this.ParamValue = exeParam.ParamValue;
        }

        /// <summary>
        /// 実行パラメータ名
        /// </summary>
        public TParam ParamName { get; }

        /// <summary>
        /// 実行パラメータ値
        /// </summary>
        public string ParamValue { get; }

        /// <summary>
        /// Equalsメソッドのオーバーライド
        /// </summary>
        /// <param name="obj">objectとの比較</param>
        /// <returns>objectと等しいかどうか</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ExeParam<TMode, TParam>);
        }

        /// <summary>
        /// このインスタンスの値を取得する
        /// </summary>
        public bool Equals(ExeParam<TMode, TParam> other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Two parameters with the same name but different values count as equal, which matches
            // GetHashCode using only the name.
            if (EqualityComparer<TParam>.Default.Equals(this.ParamName, other.ParamName))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// GetHashCodeメソッドのオーバーライド
        /// </summary>
        /// <returns>ハッシュコード</returns>
        public override int GetHashCode()
        {
            return this.ParamName.GetHashCode();
        }

        /// <summary>
        /// このインスタンスのToString()オーバーライド
        /// </summary>
        /// <returns>フォーマットされた文字列</returns>
        public override string ToString() => $"{this.ParamName}:{this.ParamValue}";

        /// <summary>
        /// 実行パラメータ1つからExeParamを生成する
        /// </summary>
        /// <param name="arg">実行パラメータ (名前:値)</param>
        /// <param name="exeModeDictionary">起動モードの辞書 (起動モードと同じ辞書一式で呼ぶためのもの)</param>
        /// <param name="exeParamDictionary">実行パラメータ名の辞書</param>
        /// <param name="exeParamNameValueConditionDictionary">実行パラメータ値の判定辞書</param>
        /// <returns>ExeParam。不正な場合null</returns>
        public static ExeParam<TMode, TParam> CreateInstance(string arg, IReadOnlyDictionary<string, TMode> exeModeDictionary, IReadOnlyDictionary<string, TParam> exeParamDictionary, IReadOnlyDictionary<TParam, Predicate<string>> exeParamNameValueConditionDictionary)
        {
            try
            {
                return new ExeParam<TMode, TParam>(arg, exeParamDictionary, exeParamNameValueConditionDictionary);
            }
            catch (ArgumentException)
            {
                // Only ArgumentException is caught, and that is the only type the constructor
                // throws for a rejected argument.
                return null;
            }
        }

        /// <summary>
        /// 実行パラメータ名と値からExeParamを生成する
        /// </summary>
        /// <returns>ExeParam。不正な場合null</returns>
        public static ExeParam<TMode, TParam> CreateInstance(TParam paramName, string paramValue, IReadOnlyDictionary<string, TMode> exeModeDictionary, IReadOnlyDictionary<string, TParam> exeParamDictionary, IReadOnlyDictionary<TParam, Predicate<string>> exeParamNameValueConditionDictionary)
        {
            //paramNameからParamNameのstringを取得
            string paramNameString = exeParamDictionary.ToList().Find(pair => EqualityComparer<TParam>.Default.Equals(pair.Value, paramName)).Key;
            return CreateInstance(paramNameString + EXEPARAM_DELIMITER + paramValue, exeModeDictionary, exeParamDictionary, exeParamNameValueConditionDictionary);
        }

        private static bool IsValidParamValue(TParam paramName, string paramValue, IReadOnlyDictionary<TParam, Predicate<string>> exeParamNameValueConditionDictionary)
        {
            // A name with no predicate in the condition table is always rejected, so every
            // accepted parameter name needs an entry there.
            if (exeParamNameValueConditionDictionary.TryGetValue(paramName, out Predicate<string> checkParameter))
            {
                if (checkParameter(paramValue))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
