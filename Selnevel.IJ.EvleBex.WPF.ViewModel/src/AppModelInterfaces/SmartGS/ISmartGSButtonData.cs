using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS
{
    /// <summary>
    /// ボタンのActionパターン位置情報
    /// </summary>
    public interface ISmartGSButtonData
    {
        /// <summary>
        /// 左下・右下・ダイアログ内ボタン２つ
        /// </summary>
        SmartGSButtonPosition PositionType { get; }

        /// <summary>
        /// 次画面へ・前画面へ・プリンターへ送信
        /// </summary>
        SmartGSButtonType ActionType { get; }

        /// <summary>
        /// ボタンタイトル
        /// </summary>
        string Title { get; }

        /// <summary>
        /// 送信用文字列
        /// </summary>
        string SendData { get; set; }

        /// <summary>
        /// ボタンコマンド
        /// </summary>
        CommandExecutor Command { get; set; }

    }
}
