/*
 * Screen model for the information-sending details screen that registers three commands. Through
 * the base class's use case, these open the privacy policy page, the service detail page and the
 * analysis detail page, each one registered as an OpenWebPage command.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

  /// <summary>
  /// SendingInfoDetailsViewModelクラス
  /// </summary>
  public sealed class SendingInfoDetailsViewModel : SendingInfoDetailsViewModelBase
  {
    /// <summary>
    /// コンストラクタです。
    /// </summary>
    /// <param name="objectArgs">引数配列</param>
    public SendingInfoDetailsViewModel(object[] objectArgs)
      : base(objectArgs)
    {
      // Uses the WebManualPrivacyPolicyType overload, which takes no device ID flag.
      this.OpenPrivacyPolicyCommand = this.RegisterCommand(
        () =>
        {
          this.MsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_PrivacyPolicy);
        },
        nameof(this.OpenPrivacyPolicyCommand),
        ViewCommandType.OpenWebPage);

      // Opens the service detail page.
      this.OpenDetailServiceCommand = this.RegisterCommand(
        () =>
        {
          this.MsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_ServiceDetail);
        },
        nameof(this.OpenDetailServiceCommand),
        ViewCommandType.OpenWebPage);

      // Opens the analysis detail page through the same use case as the other two commands.
      this.OpenDetailAnalysisCommand = this.RegisterCommand(
        () =>
        {
          this.MsUseCase.OpenWebViaBrowser(WebManualPrivacyPolicyType.WEB_AnalysisDetail);
        },
        nameof(this.OpenDetailAnalysisCommand),
        ViewCommandType.OpenWebPage);
    }
  }
}
