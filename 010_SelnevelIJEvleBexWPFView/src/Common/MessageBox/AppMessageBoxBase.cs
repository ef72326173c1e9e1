/*
 * Shows localized message boxes. It looks up the registered info for a message type, refreshes its
 * text for the current culture, fills the sub-message into the main text and converts the WPF
 * result into the view-model return type. Right-to-left reading is chosen once, in the static
 * constructor, so a later language change does not alter it.
 */
using System.Windows;
using System.Globalization;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.View
{
    /// <summary>
    /// メッセージボックスの表示に関するクラス
    /// </summary>
    public static class EvleBexMessageBox
    {
        static EvleBexMessageBox()
        {
            // Uses the resource culture's LCID when a culture is set, and the current app language
            // ID otherwise. Any other language leaves Options at None.
            var currentLangID = Properties.Resources.Culture?.LCID.ToString(CultureInfo.InvariantCulture) ?? AppSettingHandler.CurrentLangID;
            if (currentLangID == Properties.AppConstants.ArabicLangID)
            {
                Options = MessageBoxOptions.RtlReading;
            }
        }

        private static MessageBoxOptions Options { get; }

        public static MessageBoxReturnType Show(Window owner, MessageBoxType messageBoxType, string subMessage)
        {
            // 現在のカルチャ情報に整合した文言に更新する
            var info = AppDictionaries.MessageBoxTypeInfoDictonary[messageBoxType].Update();

            // A %s placeholder becomes {0}, so "Code %s" with "12" yields "Code 12". Any other
            // braces in the resource text would be read as format items. An unregistered message
            // type throws KeyNotFoundException at the lookup above.
            var mainMessage = info.MainMessage.Replace("%s", "{0}");
            var mainMessageFixed = string.Format(CultureInfo.CurrentCulture, mainMessage, subMessage);

            var result = MessageBox.Show(owner, mainMessageFixed,
                info.Caption, info.ButtonType, info.IconType, MessageBoxResult.None, Options);

            // MessageBoxResultは疎結合対策でViewModelのMessageBoxReturnTypeへ変換し返却する
            return ConvertMessageBoxReturn(result);
        }

        private static MessageBoxReturnType ConvertMessageBoxReturn(MessageBoxResult messageBoxResult)
        {
            switch (messageBoxResult)
            {
                case MessageBoxResult.None:
                    return MessageBoxReturnType.None;

                case MessageBoxResult.Cancel:
                    return MessageBoxReturnType.Cancel;

                case MessageBoxResult.No:
                    return MessageBoxReturnType.No;

                case MessageBoxResult.OK:
                    return MessageBoxReturnType.OK;

                case MessageBoxResult.Yes:
                    return MessageBoxReturnType.Yes;

                // Any result not listed above is reported as None.
                default:
                    return MessageBoxReturnType.None;
            }
        }
    }
}
