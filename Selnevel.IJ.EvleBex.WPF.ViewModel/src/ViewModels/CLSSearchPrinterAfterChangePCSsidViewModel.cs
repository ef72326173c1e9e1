/*
 * Screen model that, after the PC has switched SSID during CLS, repeatedly searches for the target
 * printer and checks internet access until the search gives a final answer or a time limit runs
 * out. The startup delegate stores the outcome in a field, and OnNavigatedAsync reads it: on
 * Success the user sees a popup naming the SSID being switched to, and otherwise the screen
 * navigates on automatically. The popup's continue and return commands both just call GoToNext,
 * and a further command opens the web manual page for changing the PC SSID.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using System;
  using System.Threading.Tasks;
  using Selnevel.IJ.Common.ViewModel.Base;
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

  /// <summary>
  /// CLSSearchPrinterAfterChangePCSsidViewModelクラス
  /// </summary>
  public class CLSSearchPrinterAfterChangePCSsidViewModel : EvleBexViewModelBase
  {
    #region メンバー

    /// <summary>AppModel</summary>
    private readonly IMSetupConnectionUseCase msUseCase;

    /// <summary>CLS中プリンタ検索結果</summary>
    private ViewProcessResult result;

    #endregion

    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="objectArgs">引数</param>
    public CLSSearchPrinterAfterChangePCSsidViewModel(object[] objectArgs)
      : base(objectArgs, SkipBackState.SkipOlderHistory)
    {
      this.msUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
      this.StartupProcess = () =>
      {
        // Arms the startup cancellation token with the configured timeout, so
        // IsStartupCancelledOrDisposed becomes true once that time has passed.
        this.OnStartupCancelToken.CancelAfter(ViewModelSettings.TimeoutForPrinterSearchAfterChangePCSsid);

        // NeedToDoFurtherProcess means "try again". Every other result ends the loop at once.
        // There is no wait between attempts, and cancellation is checked only after an attempt has
        // returned.
        while (true)
        {
          // The result is stored in the field rather than a local because OnNavigatedAsync chooses
          // its action from it later.
          this.result = this.msUseCase.SearchTargetCLSPrinterAndCheckInternet();

          if (this.result == ViewProcessResult.NeedToDoFurtherProcess)
          {
            // Example: the first two searches return NeedToDoFurtherProcess before the timeout, so
            // the loop runs again; the third returns it after the timeout, so TimeOut is returned.
            if (this.IsStartupCancelledOrDisposed())
            {
              // The field still holds NeedToDoFurtherProcess at this point, while the delegate
              // itself returns TimeOut.
              return ViewProcessResult.TimeOut;
            }

            continue;
          }

          break;
        }

        // Reached only with a result other than NeedToDoFurtherProcess, for example Success or
        // Fail, which is returned as it is.
        return this.result;
      };

      // Registered as an inner command, so it is executed from OnNavigatedAsync rather than bound
      // to a button.
      this.ShowCheckPCSsidChangePopupCommand = this.RegisterInnerCommand(
        () =>
        {
          // Falls back to an empty string when the use case, its ApSelectedForCls or that entry's
          // Ssid is null. The property is set before the popup is shown so the popup can display
          // it.
          this.TargetChangeSsid = this.msUseCase?.ApSelectedForCls?.Ssid ?? string.Empty;
          this.ShowPopupDialog(PopupType.CheckChangePCSsid);
        },
        nameof(this.ShowCheckPCSsidChangePopupCommand),
        ViewCommandType.HasPermission);

      // Continue and ReturnToOriginalSsid both call GoToNext with no arguments. Which screen
      // follows is decided outside this class, not by any argument given here.
      this.ContinueCommand = this.RegisterCommand(
        () =>
        {
          this.GoToNext();
        },
        nameof(this.ContinueCommand),
        ViewCommandType.AllwaysEnable);

      this.ReturnToOriginalSsidCommand = this.RegisterCommand(
        () =>
        {
          this.GoToNext();
        },
        nameof(this.ReturnToOriginalSsidCommand),
        ViewCommandType.AllwaysEnable);

      this.OpenWebManualCommand = this.RegisterCommand(
        () =>
        {
          // The web manual is opened without the device ID.
          this.msUseCase.OpenWebViaBrowser(WebManualType.WEB_ChangePCSsid, isNeedDeviceID: false);
        },
        nameof(this.OpenWebManualCommand),
        ViewCommandType.OpenWebPage);
    }

    #endregion

    #region パブリックプロパティ

    /// <summary>
    /// ContinueCommandのプロパティ。
    /// </summary>
    public CommandExecutor ContinueCommand { get; set; }

    /// <summary>
    /// ReturnToOriginalSsidCommandのプロパティ。
    /// </summary>
    public CommandExecutor ReturnToOriginalSsidCommand { get; set; }

    /// <summary>
    /// OpenWebManualCommandのプロパティ。
    /// </summary>
    public CommandExecutor OpenWebManualCommand { get; set; }

    /// <summary>
    /// 変更を試みているSSID
    /// </summary>
    public string TargetChangeSsid { get; private set; }

    #endregion

    #region プロパティ

    /// <summary>
    /// ShowCheckPCSsidChangePopupCommandのプロパティ。
    /// </summary>
    internal CommandExecutor ShowCheckPCSsidChangePopupCommand { get; set; }

    #endregion

    #region パブリックメソッド

    /// <inheritdoc />
    public override async Task OnNavigatedAsync()
    {
      await base.OnNavigatedAsync().ConfigureAwait(false);

      // Only Success shows the popup. TimeOut, Fail and any other value navigate on automatically.
      // If the startup delegate has not run, the field keeps its default value.
      if (this.result == ViewProcessResult.Success)
      {
        this.ShowCheckPCSsidChangePopupCommand.Execute();
      }
      else
      {
        this.AutoNavigateCommand.Execute();
      }
    }

    #endregion
  }
}
