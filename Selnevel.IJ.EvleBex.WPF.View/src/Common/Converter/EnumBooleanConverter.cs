/*
 * Binds a radio button to one value of an enum property: the converter parameter names the enum
 * member the button stands for.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Selnevel.IJ.Common.View.Converter
{
    /// <summary>
    /// 列挙型とboolの相互変換を行うコンバーター
    /// </summary>
    public class EnumBooleanConverter : IValueConverter
    {
        /// <summary>
        /// 列挙値がパラメーターの名前と一致する場合にtrueを返す
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing value or parameter never matches, so the button shows unchecked.
            if (value == null || parameter == null)
            {
                return false;
            }

            return value.ToString() == parameter.ToString();
        }

        /// <summary>
        /// trueの場合にパラメーターの名前の列挙値を返す
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a check writes back; unchecking leaves the source as it is, because the newly
            // checked button writes its own value.
            if (value is bool isChecked && isChecked && parameter != null)
            {
                return Enum.Parse(targetType, parameter.ToString());
            }

            return Binding.DoNothing;
        }
    }
}
