/*
 * Parses one command-line argument made of a name, a delimiter and a value into a validated name
 * and value pair. Unknown names, and values that fail the check for their name, are rejected. The
 * constructor throws on any problem, and the CreateInstance factories turn that into a null
 * result. Equality and hashing use only the name, which lets Distinct collapse repeated names.
 */
namespace Selnevel.IJ.EvleBex.WPF.View
{
    using System;
    using System.Linq;
    using Selnevel.IJ.EvleBex.WPF.View.Properties;

    /// <summary>
    /// exeファイルの実行パラメータの情報を表す
    /// </summary>
    internal sealed class ExeParam
    {
        private ExeParam(string arg)
        {
            // Only the first character of the delimiter is used for splitting, and at least one
            // delimiter is required; an argument without one, or a null argument, throws.
            var exeParam = arg?.Split(AppConstants.EXEPARAM_DELIMITER.ToCharArray()[0]);
            if (exeParam != null && exeParam.Length > 1)
            {
                ExeParamName exeParamName;
                if (AppDictionaries.ExeParamDictionary.TryGetValue(exeParam[0], out exeParamName))
                {
                    this.ParamName = exeParamName;
                }
                else
                {
                    throw new ArgumentException(exeParam[0]);
                }

                // The value is everything after the first delimiter, so any further delimiters
                // remain part of the value instead of being cut off.
                var value = arg.Substring(exeParam[0].Length + 1);
                if (this.IsValidParamValue(value))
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
        /// 実行パラメータ名
        /// </summary>
        internal ExeParamName ParamName { get; }

        /// <summary>
        /// 実行パラメータ値
        /// </summary>
        internal string ParamValue { get; }

        /// <summary>
        /// Equalsメソッドのオーバーライド
        /// </summary>
        /// <param name="obj">objectとの比較</param>
        /// <returns>objectと等しいかどうか</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ExeParam);
        }

        /// <summary>
        /// このインスタンスの値を取得する
        /// </summary>
        public bool Equals(ExeParam other)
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
            if (this.ParamName == other.ParamName)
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

        internal static ExeParam CreateInstance(string arg)
        {
            try
            {
                return new ExeParam(arg);
            }
            catch (ArgumentException)
            {
                // Only ArgumentException is caught, and that is the only type the constructor
                // throws for a rejected argument.
                return null;
            }
        }

        internal static ExeParam CreateInstance(ExeParamName paramName, string paramValue)
        {
            //paramNameからParamNameのstringを取得
            string paramNameString = AppDictionaries.ExeParamDictionary.ToList().Find(pair => pair.Value == paramName).Key;
            return CreateInstance(paramNameString + AppConstants.EXEPARAM_DELIMITER + paramValue);
        }

        private bool IsValidParamValue(string paramValue)
        {
            // A name with no predicate in the condition table is always rejected, so every
            // accepted parameter name needs an entry there.
            if (AppDictionaries.ExeParamNameValueConditionDictionary.TryGetValue(this.ParamName, out Predicate<string> checkParameter))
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
