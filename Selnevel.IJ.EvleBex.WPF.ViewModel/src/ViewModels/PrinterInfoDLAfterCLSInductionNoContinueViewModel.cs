/*
 * Screen model for downloading printer information after the CLS induction. The base is given the
 * post-CLS download error popup type. Once navigation is handled, and again after each retry, the
 * result of the most recent process in the activity history decides the outcome: Success moves on
 * automatically, and anything else runs the error popup command.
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
  ///   PrinterInfoDLAfterCLSInductionNoContinueViewModelクラス
  /// </summary>
  public class PrinterInfoDLAfterCLSInductionNoContinueViewModel : PrinterInfoDLViewModelBase
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="objectArgs">引数</param>
    public PrinterInfoDLAfterCLSInductionNoContinueViewModel(object[] objectArgs)
      : base(objectArgs, PopupType.PrinterInfoDownloadErrorAfterCLS)
    {
    }

    /// <inheritdoc />
    public override async Task OnNavigatedAsync()
    {
      // The decision is made only after the base navigation handling has been awaited.
      await base.OnNavigatedAsync().ConfigureAwait(false);
      this.ExecuteCommand();
    }

    /// <summary>
    /// エラー場面から再開する前に呼ばれる処理
    /// </summary>
    protected override async Task RetryStartupAsync()
    {
      // The error popup is hidden first, so it is not left open while the startup process runs
      // again.
      this.HidePopupDialog();
      // Waits for the rerun of the startup process through WaitForOnNavigatedAsync before
      // deciding, so the history holds the retry's result.
      await WaitForOnNavigatedAsync(this.RunStartupProcessAsync()).ConfigureAwait(false);
      this.ExecuteCommand();
    }

    /// <summary>
    /// コマンドを実行する
    /// </summary>
    private void ExecuteCommand()
    {
      // Reads ProcessResult from a clone of the last recorded process. Any value other than
      // Success, such as Fail or TimeOut, falls through to the error popup.
      if (ActivityHistory.LastProcessAsClone.ProcessResult.Equals(ViewProcessResult.Success))
      {
        this.AutoNavigateCommand.Execute();
        return;
      }

      this.ShowErrorPopupCommand.Execute();
    }
  }
}
