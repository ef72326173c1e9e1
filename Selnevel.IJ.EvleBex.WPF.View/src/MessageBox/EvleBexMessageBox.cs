/*
 * Shows application message boxes on top of AppMessageBoxBase, supplying content per message type
 * and translating WPF results into the application's own return type. Callers use the static Show,
 * which builds an instance with the current language setting from CommonViewSettings. Show also
 * prefixes the extra message with a left-to-right mark and hands everything to ShowBase with an
 * optional owner window. Two protected overrides complete the base class: one looks up the box's
 * display information by type, and one maps the button result.
 */
using System.Windows;
using Selnevel.IJ.Common.View.MessageBox;
using Selnevel.IJ.Common.View.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.View.MessageBox
{
    /// <summary>
    /// MSetup用の表示情報を保持するメッセージボックス。
    /// </summary>
    public class EvleBexMessageBox : AppMessageBoxBase<MessageBoxReturnType, MessageBoxType>
    {
        #region Constructors
        
        /// <summary>
        /// EvleBexMessageBoxクラスの新しいインスタンスを初期化する。
        /// </summary>
        /// <param name="exeLangID">現在の言語環境。</param>
        public EvleBexMessageBox(string exeLangID) : base(exeLangID) { }
        
        #endregion

        /// <summary>
        /// メッセージボックスを表示する。
        /// </summary>
        /// <param name="messageBoxType">メッセージボックスの種類。</param>
        /// <param name="subMessage">追加で表示するメッセージ。</param>
        /// <param name="owner">オーナー。</param>
        /// <returns>メッセージボックスの返り値。</returns>
        public static MessageBoxReturnType Show(MessageBoxType messageBoxType, string subMessage, Window owner = null)
        {
            // For normal string, add the Left-to-right-Mark to every string, so the is always displayed from left to right.
            return new EvleBexMessageBox(CommonViewSettings.ExeLangID).ShowBase(messageBoxType, GeneralPurposeOperator.AddStringLRM(subMessage), owner);
        }

        #region ProtectedMethods

        /// <summary>
        /// メッセージボックスの情報作成する。
        /// </summary>
        /// <param name="messageBoxType">メッセージボックスの種類。</param>
        /// <returns>メッセージボックスの情報。</returns>
        protected override IMessageBoxInfo CreateMessgeBoxInfo(MessageBoxType messageBoxType)
        {
            // Indexing throws KeyNotFoundException if a MessageBoxType has no entry in the
            // dictionary; Update is called on the stored entry and its result is what the base
            // receives.
            return ViewDictionaries.MessageBoxTypeInfoDictonary[messageBoxType].Update();
        }

        /// <summary>
        /// メッセージボックスの結果を返す。
        /// </summary>
        /// <param name="messageBoxResult">WPFMessageBoxの返り値。</param>
        /// <returns>メッセージボックスの返り値。</returns>
        protected override MessageBoxReturnType ConvertMessageBoxReturn(System.Windows.MessageBoxResult messageBoxResult)
        {
            // Each listed WPF result has a direct counterpart, with OK becoming Ok. None and any
            // value outside the listed cases both become MessageBoxReturnType.None, so a caller
            // cannot tell them apart.
            switch (messageBoxResult)
            {
                case System.Windows.MessageBoxResult.None:
                    return MessageBoxReturnType.None;
                case System.Windows.MessageBoxResult.Cancel:
                    return MessageBoxReturnType.Cancel;
                case System.Windows.MessageBoxResult.No:
                    return MessageBoxReturnType.No;
                case System.Windows.MessageBoxResult.OK:
                    return MessageBoxReturnType.Ok;
                case System.Windows.MessageBoxResult.Yes:
                    return MessageBoxReturnType.Yes;
                default:
                    return MessageBoxReturnType.None;
            }
        }

        #endregion
    }
}
