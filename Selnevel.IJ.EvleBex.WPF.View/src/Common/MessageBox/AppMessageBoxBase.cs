/*
 * Shows localized message boxes. A subclass supplies the info registered for a message type, with
 * its text refreshed for the current culture, and converts the WPF result into its own return type;
 * this base fills the sub-message into the main text and shows the box. Right-to-left reading is
 * chosen once, from the language ID given to the constructor.
 */
using System.Globalization;
using System.Windows;
using Selnevel.IJ.Common.View.Properties;

namespace Selnevel.IJ.Common.View.MessageBox
{
    /// <summary>
    /// メッセージボックスの表示に関するクラス
    /// </summary>
    /// <typeparam name="TMessageBoxReturn">メッセージボックスの返り値の型</typeparam>
    /// <typeparam name="TMessageBoxType">メッセージボックスの種類の型</typeparam>
    public abstract class AppMessageBoxBase<TMessageBoxReturn, TMessageBoxType>
    {
        protected AppMessageBoxBase(string exeLangID)
        {
            // A language in the right-to-left list gets RtlReading; any other language leaves
            // Options at None.
            if (CommonViewConstants.RTLLangIDList.Contains(exeLangID))
            {
                Options = MessageBoxOptions.RtlReading;
            }
        }

        private MessageBoxOptions Options { get; }

        protected TMessageBoxReturn ShowBase(TMessageBoxType messageBoxType, string subMessage, Window owner)
        {
            // 現在のカルチャ情報に整合した文言に更新する
            var info = CreateMessgeBoxInfo(messageBoxType);

            // A %s placeholder becomes {0}, so "Code %s" with "12" yields "Code 12". Any other
            // braces in the resource text would be read as format items.
            var mainMessage = info.MainMessage.Replace("%s", "{0}");
            var mainMessageFixed = string.Format(CultureInfo.CurrentCulture, mainMessage, subMessage);

            // Without an owner the box is shown on its own, since an owner window needs a handle.
            var result = owner == null
                ? System.Windows.MessageBox.Show(mainMessageFixed,
                    info.Caption, info.ButtonType, info.IconType, MessageBoxResult.None, Options)
                : System.Windows.MessageBox.Show(owner, mainMessageFixed,
                    info.Caption, info.ButtonType, info.IconType, MessageBoxResult.None, Options);

            // MessageBoxResultは疎結合対策でViewModelのMessageBoxReturnTypeへ変換し返却する
            return ConvertMessageBoxReturn(result);
        }

        /// <summary>
        /// メッセージボックスの情報作成する。
        /// </summary>
        protected abstract IMessageBoxInfo CreateMessgeBoxInfo(TMessageBoxType messageBoxType);

        /// <summary>
        /// メッセージボックスの結果を返す。
        /// </summary>
        protected abstract TMessageBoxReturn ConvertMessageBoxReturn(MessageBoxResult messageBoxResult);
    }
}
