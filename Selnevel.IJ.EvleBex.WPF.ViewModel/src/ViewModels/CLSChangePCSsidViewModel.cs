/*
 * Screen model that, as its startup work, sends the GA event for the start of the SSID switch
 * during CLS and then asks the connection use case to move the PC's SSID to the temporary one
 * selected for CLS. That call's result becomes the startup result. Once navigation to the screen
 * is handled, it moves on by itself with no user input.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using System.Threading.Tasks;
  using Selnevel.IJ.Common.Utility;
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

  /// <summary>
  /// CLSChangePCSsidViewModelクラス
  /// </summary>
  public class CLSChangePCSsidViewModel : EvleBexViewModelBase
  {
    #region メンバー

    /// <summary>AppModel</summary>
    private readonly IMSetupConnectionUseCase msUseCase;

    #endregion

    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="objectArgs">引数</param>
    public CLSChangePCSsidViewModel(object[] objectArgs)
      : base(objectArgs, SkipBackState.SkipOlderHistory)
    {
      this.msUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
      this.StartupProcess = () =>
      {
        // GA送信:CLS中SSID切り替え開始
        CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_cls_change_ssid_start);
        // The use case's result is passed through unchanged. The GA event above is sent before the
        // switch is attempted, so it is recorded even when the switch fails.
        return this.msUseCase.ChangePCSsidToSelectedTemporaryInCls();
      };
    }

    #endregion

    #region パブリックメソッド

    /// <inheritdoc />
    public override async Task OnNavigatedAsync()
    {
      await base.OnNavigatedAsync().ConfigureAwait(false);
      // Automatic navigation is triggered only after the base navigation handling has been
      // awaited. Because of ConfigureAwait(false), this line may run off the original
      // synchronization context.
      this.AutoNavigateCommand.Execute();
    }

    #endregion
  }
}
