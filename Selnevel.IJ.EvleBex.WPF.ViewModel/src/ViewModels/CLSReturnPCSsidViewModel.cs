/*
 * Screen model whose startup work asks the connection use case to put the PC back on its original
 * SSID during CLS, returning that call's result as the startup result. Once the base navigation
 * handling has been awaited, it triggers automatic navigation onward.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using System.Threading.Tasks;
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

  /// <summary>
  /// CLSReturnPCSsidViewModelクラス
  /// </summary>
  public class CLSReturnPCSsidViewModel : EvleBexViewModelBase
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
    public CLSReturnPCSsidViewModel(object[] objectArgs)
      : base(objectArgs, SkipBackState.SkipOlderHistory)
    {
      this.msUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
      this.StartupProcess = () =>
      {
        // The use case's result is returned unchanged; this screen does no checking of its own.
        return this.msUseCase.ReturnPCSsidToOriginalInCls();
      };
    }

    #endregion

    #region パブリックメソッド

    /// <inheritdoc />
    public override async Task OnNavigatedAsync()
    {
      await base.OnNavigatedAsync().ConfigureAwait(false);
      // Automatic navigation follows the awaited base handling without any condition on the
      // result.
      this.AutoNavigateCommand.Execute();
    }

    #endregion
  }
}
