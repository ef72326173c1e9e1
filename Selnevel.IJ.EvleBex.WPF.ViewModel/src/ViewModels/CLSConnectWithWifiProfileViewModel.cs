/*
 * Screen model whose startup work asks the connection use case to reconnect using the Wi-Fi
 * profile during CLS, returning that call's result as the startup result. After the base
 * navigation handling has been awaited, it triggers automatic navigation onward without user
 * action.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using System.Threading.Tasks;
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

  /// <summary>
  /// CLSConnectWithWifiProfileViewModelクラス
  /// </summary>
  public class CLSConnectWithWifiProfileViewModel : EvleBexViewModelBase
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
    public CLSConnectWithWifiProfileViewModel(object[] objectArgs)
      : base(objectArgs, SkipBackState.SkipOlderHistory)
    {
      this.msUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
      this.StartupProcess = () =>
      {
        // No other startup work is done; whatever result the reconnect reports is what the screen
        // ends up with.
        return this.msUseCase.ReConnectWithWifiProfileInCls();
      };
    }

    #endregion

    #region パブリックメソッド

    /// <inheritdoc />
    public override async Task OnNavigatedAsync()
    {
      await base.OnNavigatedAsync().ConfigureAwait(false);
      // Runs only after the base handling completes, and possibly off the UI context because of
      // ConfigureAwait(false).
      this.AutoNavigateCommand.Execute();
    }

    #endregion
  }
}
