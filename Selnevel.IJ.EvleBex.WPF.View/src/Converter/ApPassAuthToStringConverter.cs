/*
 * Turns an access point authentication value into a localized label for WPF bindings. It compares
 * the value's ToString text against each ApPassAuth member name and returns the resource string
 * for the first match. Because the match is by name, an enum value and a plain string with the
 * same text map the same way. Null and unmatched values yield an empty string, and only one-way
 * conversion is supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.View.Converter
{
    /// <summary>
    /// Enum値のApPassAuthに対応する文字列を検索するコンバーター。
    /// </summary>
    [ValueConversion(typeof(Enum), typeof(string))]
    public class ApPassAuthToStringConverter : IValueConverter
    {
        /// <summary>
        /// Enum値のApPassAuthに対応する文字列を返す。
        /// </summary>
        /// <param name="value">設定値。</param>
        /// <param name="targetType">ターゲットタイプ。</param>
        /// <param name="parameter">パラメータ。</param>
        /// <param name="culture">カルチャー。</param>
        /// <returns>Enum値のApPassAuthに対応する文字列。</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // valueがnullならば何もしない。
            if (value == null)
            {
                return string.Empty;
            }
            // Comparing names rather than enum values lets a string such as "WpaWpa2" match as
            // well; the checks run in this order and the first equal name wins.
            if (ApPassAuth.None.ToString() == value.ToString())
            {
                return Resources.MSID_LABEL_020;
            }
            if (ApPassAuth.WpaWpa2.ToString() == value.ToString())
            {
                return Resources.MSID_LABEL_021;
            }
            if (ApPassAuth.Wpa3.ToString() == value.ToString())
            {
                return Resources.MSID_LABEL_045;
            }
            if (ApPassAuth.Wpa2Wpa3.ToString() == value.ToString())
            {
                return Resources.MSID_LABEL_046;
            }
            // Unknown names, including members of other enums that happen to be passed in, show as
            // a blank label rather than raising an error.
            return string.Empty;
        }

        /// <summary>
        /// 逆変換はサポートしていないので、NotSupportedException例外を出す。
        /// </summary>
        /// <param name="value">設定値。</param>
        /// <param name="targetType">ターゲットタイプ。</param>
        /// <param name="parameter">パラメータ。</param>
        /// <param name="culture">カルチャー。</param>
        /// <returns>何も返さない。</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
