/*
 * Screen model that guides the user to turn on the location service. One command opens the
 * location settings and enables the Next button. Next checks at click time whether location access
 * is still denied and routes through one of two inner commands. Both of those call GoToNext, so
 * they differ only in which command is recorded. A separate command moves to another connection
 * interface, first running a check on whether a target printer is already set.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using System;
  using Selnevel.IJ.Common.ViewModel.Base;
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

  /// <summary>
  /// InductionLocationServiceViewModelクラス
  /// </summary>
  public class InductionLocationServiceViewModel : EvleBexViewModelBase
  {
    #region メンバー

    /// <summary>
    /// AppModel。
    /// </summary>
    private readonly IMSetupConnectionUseCase msUseCase;

    /// <summary>
    /// 次へ移動できるか。
    /// </summary>
    private bool isNextButtonEnable;

    #endregion

    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="objectArgs">引数</param>
    public InductionLocationServiceViewModel(object[] objectArgs)
      : base(objectArgs, exitButtonState: ExitButtonState.AlwaysEnable)
    {
      // The use case is taken before any command is registered, because every command body below
      // relies on it.
      this.msUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();

      // Next becomes enabled as soon as the settings are opened, whether or not the user actually
      // changes the setting there.
      this.LocationServiceSettingCommand = this.RegisterCommand(
        () =>
        {
          this.IsNextButtonEnable = true;
          this.msUseCase.OpenLocationService();
        },
        nameof(this.LocationServiceSettingCommand),
        ViewCommandType.Permission);

      // The lambda reads the inner commands when it runs, not when it is created, so assigning
      // them further down in the constructor works as long as Next is not executed during
      // construction.
      this.NextButtonCommand = this.RegisterCommand(
        () =>
        {
          // Location access is checked again on every click, so a setting changed since the screen
          // opened is taken into account.
          if (this.msUseCase.IsDeniedLocationService())
          {
            this.InnerNextLocationServiceOffCommand.Execute();
          }
          else
          {
            this.InnerNextLocationServiceOnCommand.Execute();
          }
        },
        nameof(this.NextButtonCommand),
        ViewCommandType.AllwaysEnable);

      this.OtherConnectIFCommand = this.RegisterCommand(
        () =>
        {
          // GoToNext receives PreOtherConnectIFProcess as the pre-next step, along with the
          // pre-next cancellation token.
          this.GoToNext(
            this.PreOtherConnectIFProcess,
            onPreNextCancelToken: this.OnPreNextCancelToken);
        },
        nameof(this.OtherConnectIFCommand),
        ViewCommandType.AllwaysEnable);

      this.InnerNextLocationServiceOffCommand = this.RegisterInnerCommand(
        () =>
        {
          this.GoToNext();
        },
        nameof(this.InnerNextLocationServiceOffCommand),
        ViewCommandType.AllwaysEnable);

      this.InnerNextLocationServiceOnCommand = this.RegisterInnerCommand(
        () =>
        {
          this.GoToNext();
        },
        nameof(this.InnerNextLocationServiceOnCommand),
        ViewCommandType.AllwaysEnable);

      // Returns a boxed bool: true when the use case already has a target printer, false when
      // TargetPrinter is null.
      this.PreOtherConnectIFProcess = () =>
      {
        return this.msUseCase.TargetPrinter != null;
      };
    }

    #endregion

    #region プロパティ

    /// <summary>
    /// IsNextButtonEnableのプロパティ。
    /// </summary>
    public bool IsNextButtonEnable
    {
      get
      {
        return this.isNextButtonEnable;
      }

      set
      {
        // Goes through SetViewStateProperty instead of assigning the field directly, so the change
        // passes through the base class's view-state handling.
        this.SetViewStateProperty(ref this.isNextButtonEnable, value);
      }
    }

    /// <summary>
    /// LocationServiceSettingCommandのプロパティ。
    /// </summary>
    public CommandExecutor LocationServiceSettingCommand { get; set; }

    /// <summary>
    /// NextButtonCommandのプロパティ。
    /// </summary>
    public CommandExecutor NextButtonCommand { get; set; }

    /// <summary>
    /// OtherConnectIFCommandのプロパティ。
    /// </summary>
    public CommandExecutor OtherConnectIFCommand { get; set; }

    /// <summary>
    /// InnerNextLocationServiceOffCommandのプロパティ。
    /// </summary>
    public CommandExecutor InnerNextLocationServiceOffCommand { get; set; }

    /// <summary>
    /// InnerNextLocationServiceOnCommandのプロパティ。
    /// </summary>
    public CommandExecutor InnerNextLocationServiceOnCommand { get; set; }

    /// <summary>
    /// PreOtherConnectIFProcessのプロパティ。
    /// </summary>
    public Func<object> PreOtherConnectIFProcess { get; set; }

    #endregion
  }
}
