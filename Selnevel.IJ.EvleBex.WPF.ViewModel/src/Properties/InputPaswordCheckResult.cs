namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// パスワード入力結果
    /// </summary>
    public enum InputPaswordCheckResult
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty = 0,

        /// <summary>
        /// パスワード入力をしていない
        /// </summary>
        NotInputPassword = 1,

        /// <summary>
        /// 成功：パスワードあり
        /// </summary>
        SuccessConnect = 2,

        /// <summary>
        /// 失敗(パスワードなしの可能性あり)
        /// </summary>
        FailForPasswordError = 3,

        /// <summary>
        /// 失敗：形式チェックエラー
        /// </summary>
        FailForPasswordFormatError = 4,

        /// <summary>
        /// WPA3認証をスキップ
        /// </summary>
        SkipForWPA3 = 5,

        /// <summary>
        /// 対象SSIDが検出できていない
        /// </summary>
        SkipForNotDetectSSID = 6,

        /// <summary>
        /// パスワード入力が要らない場合
        /// </summary>
        NotNeedInputPassword = 7,

        // Names the statistics and analytics use for the same values.
        Success = SuccessConnect,
        Success_Connect = SuccessConnect,
        Success_Skip = NotNeedInputPassword,
        Failed = FailForPasswordError,
        Invalid_Password = FailForPasswordError,
        FormatError = FailForPasswordFormatError,
        Invalid_IncorrenctLength = FailForPasswordFormatError,
        PasswordNotInput = NotInputPassword,
        Invalid_Empty = NotInputPassword,
        SsidNotDetect = SkipForNotDetectSSID,
        NotDetectSSID = SkipForNotDetectSSID,
        SkipBecauseWpa3FailConnect = SkipForWPA3
    }
}
