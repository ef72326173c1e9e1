using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// 事前準備画面 UseCase
    /// </summary>
    public interface IMSetupMyPreparationUseCase
    {
        /// <summary>
        /// Firewall設定
        /// </summary>
        void RegisterFirewallUnblock();

        /// <summary>
        /// Firewall設定の削除
        /// </summary>
        void ResetFirewallUnblock();

        /// <summary>
        /// EULAバージョン保存
        /// </summary>
        void SaveEULAVersion(string path);

        /// <summary>
        /// 送信情報詳細表示有無
        /// </summary>
        /// <returns></returns>
        SendingInfoDetailsType GetShowSendingInformationDetailsType();

        /// <summary>
        /// 送信情報同意保存
        /// </summary>
        /// <returns></returns>
        void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis);

        /// <summary>
        /// 送信情報保存
        /// </summary>
        void SaveAskAgeResultForSendingInformation(bool isAgree);

        /// <summary>
        /// プライバシーポリシーをブラウザで開く
        /// </summary>
        /// <param name="webManualType"></param>
        void OpenWebViaBrowser(WebManualPrivacyPolicyType webManualType);

        /// <summary>
        /// ESP状態確認＋インストール
        /// </summary>
        /// <returns></returns>
        ViewProcessResult InstallESP();

    }
}
