using System;
using System.Globalization;
using System.Windows.Data;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Prop = Selnevel.IJ.EvleBex.WPF.View.Properties.Resources;

namespace Selnevel.IJ.EvleBex.WPF.View.Converter
{
    /// <summary>
    /// PrinterCategoryトドライバ名文字列への変換のコンバータ
    /// </summary>
    [ValueConversion(typeof(System.Enum), typeof(string))]
    public class PrinterCategoryToDriverStringConverter : IValueConverter
    {
        /// <summary>
        /// Binding元の値からBindingの変換後の値を計算して返す。
        /// </summary>
        /// <param name="value">Binding元の値</param>
        /// <param name="targetType">Bindingの変換後の値のタイプ</param>
        /// <param name="parameter">コンバートパラメータ文字列</param>
        /// <param name="culture">カルチャー情報</param>
        /// <returns>Bindingの変換後の値</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Without a category or a template there is nothing to format, so the bound text is
            // empty.
            if (value == null || parameter == null)
            {
                return String.Empty;
            }

            // Selnevel.IJ.EvleBex.WPF.ViewModel.Properties.PrinterCategory 
            // 型との直接比較ができないため、文字列で比較を行います。

            // MFP
            if (PrinterCategory.MFP.ToString() == value.ToString())
            {
                // The MFP category inserts MSID_APPNAME_001 into the template passed as the
                // converter parameter.
                return SetText(parameter.ToString(), Prop.MSID_APPNAME_001);
            }

            // SFP
            if (PrinterCategory.SFP.ToString() == value.ToString())
            {
                return SetText(parameter.ToString(), Prop.MSID_APPNAME_002);
            }

            // Any category other than MFP or SFP yields empty text.
            return String.Empty;
        }

        /// <summary>
        /// Bindingの変換後の値からBinding元の値を計算して返す。
        /// </summary>
        /// <param name="value">Bindingの変換後の値</param>
        /// <param name="targetType">変換前の値のタイプ</param>
        /// <param name="parameter">コンバートパラメータ文字列</param>
        /// <param name="culture">カルチャー情報</param>
        /// <returns>Bindingの変換前の値</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding is one way only; a two-way binding that writes back will throw.
            throw new NotImplementedException();
        }

        /// <summary>
        /// テキストの書式を適用する。
        /// </summary>
        /// <param name="baseText">書式指定子に変換した文字列</param>
        /// <param name="setText">文字列を結合させる文字列</param>
        /// <returns>ターゲットに指定した文字列</returns>
        private static string SetText(string baseText, string setText)
        {
            string str = baseText?.Replace("%s", "{0}");
            // "%s" placeholders become "{0}" first; other braces in the template are still read as
            // format items, and a null template throws here.
            string target = string.Format(CultureInfo.CurrentCulture, str, setText);

            return target;
        }

    };
}
