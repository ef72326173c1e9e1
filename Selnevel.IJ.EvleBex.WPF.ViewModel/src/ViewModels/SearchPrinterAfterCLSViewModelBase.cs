/*
 * Base screen model that searches for the target Wi-Fi LAN printer after CLS, repeating the search
 * until it reports Success or the timeout given to the constructor runs out. If the startup
 * process is cancelled, the use case's CLS fail result is set to Fail. After the base navigation
 * handling, it always navigates on automatically.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using System;
  using System.Threading.Tasks;
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

  /// <summary>
  /// SearchPrinterAfterCLS ViewModel基本クラス
  /// </summary>
  public class SearchPrinterAfterCLSViewModelBase : EvleBexViewModelBase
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
    /// <param name="timeout">タイムアウトの時間（ミリ秒）</param>
    public SearchPrinterAfterCLSViewModelBase(object[] objectArgs, int timeout)
      : base(objectArgs, SkipBackState.SkipOlderHistory)
    {
      this.msUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
      this.StartupProcess = () =>
      {
        // The timeout is in milliseconds, as the constructor parameter states.
        this.OnStartupCancelToken.CancelAfter(timeout);
        // A do-while loop searches at least once, even if the token is already cancelled when the
        // loop starts.
        do
        {
          var result = this.msUseCase.SearchTargetWifiLanPrinterAfterCLS();
          // Only Success ends the search early. Every other result leads to another attempt, with
          // no delay, until cancellation.
          if (result == ViewProcessResult.Success)
          {
            return result;
          }
        }
        while (!this.IsStartupCancelledOrDisposed());

        // Returned once the timeout has passed or the screen model has been disposed.
        return ViewProcessResult.TimeOut;
      };

      this.CancelStartupProcess = () =>
      {
        // Skipped when ClsFailResult is null, thanks to the null-conditional call.
        this.msUseCase.ClsFailResult?.UpdateByValue(ViewProcessResult.Fail);
      };
    }

    #endregion

    #region パブリックメソッド

    /// <inheritdoc />
    public override async Task OnNavigatedAsync()
    {
      await base.OnNavigatedAsync().ConfigureAwait(false);
      // Navigates on whatever the startup returned; the outcome is not checked here.
      this.AutoNavigateCommand.Execute();
    }

    #endregion
  }
}
