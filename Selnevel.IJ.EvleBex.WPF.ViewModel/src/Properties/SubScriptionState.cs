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
        SUB_SUPPORT_INACTIVE = 5,

        // Names the route navigators, use cases and analytics use; the subscription step has succeeded when activation is still to be done on the web (finish screens).
        SubscrpitionStepSucceeded = SUB_SUPPORT_INACTIVE,
        NONE = Empty,
        UNKNOWN = SUB_UNKNOWN,
        NONE_SUPPORT_SUBSCRIPTION = SUB_NOTSUPPORT,
        UNKNOWN_ACTIVATE = SUB_SUPPORT_UNKNOWN,
        NO_ACTIVATE = SUB_SUPPORT_ACTIVE,
        TARGET = SUB_SUPPORT_INACTIVE,
        Subscription_Avarable_Active = SUB_SUPPORT_ACTIVE,
        Subscription_Avarable_Inactive = SUB_SUPPORT_INACTIVE,
        Subscription_Avarable_Unknown = SUB_SUPPORT_UNKNOWN,
        Subscription_Unavarable = SUB_NOTSUPPORT
    }
}
