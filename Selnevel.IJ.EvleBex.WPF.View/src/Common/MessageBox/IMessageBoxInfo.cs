/*
 * What a message box needs to be shown: its texts for the current culture, its buttons and its
 * icon.
 */
using System.Windows;

namespace Selnevel.IJ.Common.View.MessageBox
{
    /// <summary>
    /// メッセージボックスに必要な情報
    /// </summary>
    public interface IMessageBoxInfo
    {
        /// <summary>
        /// 本文
        /// </summary>
        string MainMessage { get; }

        /// <summary>
        /// タイトル
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// ボタンの種類
        /// </summary>
        MessageBoxButton ButtonType { get; }

        /// <summary>
        /// アイコンの種類
        /// </summary>
        MessageBoxImage IconType { get; }

        /// <summary>
        /// 現在のカルチャ情報に整合した文言に更新する
        /// </summary>
        IMessageBoxInfo Update();
    }
}
