namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// Webマニュアル用語句
    /// </summary>
    public enum WebManualPrivacyPolicyType
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty = 0,

        /// <summary>
        /// WEB_プライバシーポリシー
        /// </summary>
        WEB_PrivacyPolicy = 1,

        /// <summary>
        /// WEB_プライバシーポリシー(中国向け)
        /// </summary>
        WEB_PrivacyPolicyCN = 2,

        /// <summary>
        /// WEB_サービス機能情報詳細
        /// </summary>
        WEB_ServiceDetail = 3,

        /// <summary>
        /// WEB_サービス機能情報詳細(中国向け)
        /// </summary>
        WEB_ServiceDetailCN = 4,

        /// <summary>
        /// WEB_ご協力のお願い詳細
        /// </summary>
        WEB_AnalysisDetail = 5,

        /// <summary>
        /// WEB_ご協力のお願い詳細(中国向け)
        /// </summary>
        WEB_AnalysisDetailCN = 6,

        // Names the use cases use for the same pages.
        PrivacyPolicy_WW_Browser = WEB_PrivacyPolicy,
        PrivacyPolicy_CN_Browser = WEB_PrivacyPolicyCN,
        ServiceDetail_WW_Browser = WEB_ServiceDetail,
        ServiceDetail_CN_Browser = WEB_ServiceDetailCN,
        AnalysisDetail_WW_Browser = WEB_AnalysisDetail,
        AnalysisDetail_CN_Browser = WEB_AnalysisDetailCN
    }
}
