namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// ボタン画面タイプ
    /// </summary>
    public enum SmartGSButtonType
    {
        /// <summary>
        /// 非アクションボタン
        /// </summary>
        NonActionButton = 0,

        /// <summary>
        /// 次画面へ
        /// </summary>
        Next = 1,

        /// <summary>
        /// 前画面へ
        /// </summary>
        Back = 2,

        /// <summary>
        /// GSへ送信
        /// </summary>
        SendData = 3,

        /// <summary>
        /// プリンターへ送信
        /// </summary>
        SendSelectedData = 4,

        /// <summary>
        /// 掲載WEBマニュアルへ誘導
        /// </summary>
        ShowWebManual = 5,

        /// <summary>
        /// 接続エラー時のWebマニュアル
        /// </summary>
        ShowWebManualForConnectionError = 6,

        /// <summary>
        /// ダイアログを閉じる
        /// </summary>
        CloseDialog = 7

    }
}
