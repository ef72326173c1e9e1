namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// APPで読み取ったサブスク対応の状態
    /// </summary>
    public enum SubScriptionState
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty = 0,

        /// <summary>
        /// 怪しい
        /// </summary>
        SUB_UNKNOWN = 1,

        /// <summary>
        /// ASOが非対応
        /// </summary>
        SUB_NOTSUPPORT = 2,

        /// <summary>
        /// ASO対応、かつ、サブスクアクティベート要否が怪しい
        /// </summary>
        SUB_SUPPORT_UNKNOWN = 3,

        /// <summary>
        /// ASO対応、かつ、サブスクアクティベート実施済(未要)
        /// </summary>
        SUB_SUPPORT_ACTIVE = 4,

        /// <summary>
        /// ASO対応、かつ、サブスクアクティベート未実施
        /// </summary>
        SUB_SUPPORT_INACTIVE = 5
    }
}
