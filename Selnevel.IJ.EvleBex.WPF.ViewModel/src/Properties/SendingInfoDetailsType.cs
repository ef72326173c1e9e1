namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// 送信情報詳細の表示有無
    /// </summary>
    public enum SendingInfoDetailsType
    {
        /// <summary>
        /// 空文字
        /// </summary>
        Empty = 0,

        /// <summary>
        /// 表示しない
        /// </summary>
        NoNeed,

        /// <summary>
        /// 年齢確認後表示
        /// </summary>
        NeedAskAgeBeforeShowDetails,

        /// <summary>
        /// 表示
        /// </summary>
        ShowSendingInfoDetails,

        /// <summary>
        /// 中国向け表示
        /// </summary>
        ShowSendingInfoDetailsForChina,

        // Names the use cases use for the same values.
        Skip = NoNeed,
        WithAge = NeedAskAgeBeforeShowDetails,
        PrivacyPolicy = ShowSendingInfoDetails,
        PrivacyPolicyCn = ShowSendingInfoDetailsForChina
    }
}
