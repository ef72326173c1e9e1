namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// 接続先選択・パスワード入力後の処理結果
    /// </summary>
    public enum SelectSsidErrorState
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty = 0,

        /// <summary>
        /// パスワードが間違ってる
        /// </summary>
        PasswordError = 1,

        /// <summary>
        /// パスワード形式エラー
        /// </summary>
        PasswordFormatError = 2
    }
}
