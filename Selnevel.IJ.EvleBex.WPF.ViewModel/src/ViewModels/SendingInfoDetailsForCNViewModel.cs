/*
 * Screen model for the information-sending details screen that registers three commands. Each
 * opens a web page through the use case held by the shared base class, using the CN privacy policy
 * page, the CN service detail page and the CN analysis detail page.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

  /// <summary>
  /// SendingInfoDetailsForCNViewModelクラス
  /// </summary>
  public sealed class SendingInfoDetailsForCNViewModel : SendingInfoDetailsViewModelBase
  {
    /// <summary>
    /// コンストラクタです。
    /// </summary>
    /// <param name="objectArgs">引数配列</param>
    public SendingInfoDetailsForCNViewModel(object[] objectArgs)
      : base(objectArgs)
    {
      // Uses the overload that takes a WebManualPrivacyPolicyType, which has no device ID flag,
      // unlike the WebManualType calls in other screens.
      this.OpenPrivacyPolicyCommand = this.RegisterCommand(
        () =>
        {
          this.MsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_PrivacyPolicyCN);
        },
        nameof(this.OpenPrivacyPolicyCommand),
        ViewCommandType.OpenWebPage);

      // Opens the CN service detail page and is registered as an OpenWebPage command, like the
      // other two.
      this.OpenDetailServiceCommand = this.RegisterCommand(
        () =>
        {
          this.MsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_ServiceDetailCN);
        },
        nameof(this.OpenDetailServiceCommand),
        ViewCommandType.OpenWebPage);

      // Opens the CN analysis detail page through the same use case.
      this.OpenDetailAnalysisCommand = this.RegisterCommand(
        () =>
        {
          this.MsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_AnalysisDetailCN);
        },
        nameof(this.OpenDetailAnalysisCommand),
        ViewCommandType.OpenWebPage);
    }
  }
}
