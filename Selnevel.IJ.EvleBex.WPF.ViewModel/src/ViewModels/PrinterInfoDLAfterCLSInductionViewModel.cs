/*
 * Screen model for downloading printer information after the CLS induction, created with the
 * post-CLS download error popup type. After navigation is handled, and after every retry, the last
 * process result recorded in the activity history is checked: Success triggers automatic
 * navigation, and any other value runs the error popup command.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using System.Threading.Tasks;
  using Selnevel.IJ.Common.ViewModel.Activity;
  using Selnevel.IJ.Common.ViewModel.Base;
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

  /// <summary>
  ///   PrinterInfoDLAfterCLSInductionViewModelクラス
  /// </summary>
  public class PrinterInfoDLAfterCLSInductionViewModel : PrinterInfoDLViewModelBase
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="objectArgs">引数</param>
    public PrinterInfoDLAfterCLSInductionViewModel(object[] objectArgs)
      : base(objectArgs, PopupType.PrinterInfoDownloadErrorAfterCLS)
    {
    }

    /// <inheritdoc />
    public override async Task OnNavigatedAsync()
    {
      // The decision waits for the base navigation handling to finish first.
      await base.OnNavigatedAsync().ConfigureAwait(false);
      this.ExecuteCommand();
    }

    /// <summary>
    /// エラー場面から再開する前に呼ばれる処理
    /// </summary>
    protected override async Task RetryStartupAsync()
    {
      // Closes the error popup before starting again.
      this.HidePopupDialog();
      // Runs the startup process again and waits for it, so the check that follows sees this
      // attempt's result and not the earlier failure.
      await WaitForOnNavigatedAsync(this.RunStartupProcessAsync()).ConfigureAwait(false);
      this.ExecuteCommand();
    }

    /// <summary>
    /// コマンドを実行する
    /// </summary>
    private void ExecuteCommand()
    {
      // Only an exact Success moves on. For example, a retry that ends in TimeOut shows the error
      // popup again.
      if (ActivityHistory.LastProcessAsClone.ProcessResult.Equals(ViewProcessResult.Success))
      {
        this.AutoNavigateCommand.Execute();
        return;
      }

      this.ShowErrorPopupCommand.Execute();
    }
  }
}
