namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using System;
  using System.Threading.Tasks;
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

  /// <summary>
  /// CheckLocationService ViewModel
  /// </summary>
  public class CheckLocationServiceViewModel : EvleBexViewModelBase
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
    public CheckLocationServiceViewModel(object[] objectArgs)
      : base(objectArgs, SkipBackState.SkipOlderHistory)
    {
      this.msUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
      // Startup always reports Success; the denial check is called only for its side effects, and
      // its result is not used.
      this.StartupProcess = () =>
      {
        this.msUseCase.IsDeniedLocationService();
        return ViewProcessResult.Success;
      };
    }

    #endregion

    #region パブリックメソッド

    /// <inheritdoc />
    public override async Task OnNavigatedAsync()
    {
      await base.OnNavigatedAsync().ConfigureAwait(false);
      // Moves on at once when navigation completes; this screen has no user interaction.
      this.AutoNavigateCommand.Execute();
    }

    #endregion
  }
}
