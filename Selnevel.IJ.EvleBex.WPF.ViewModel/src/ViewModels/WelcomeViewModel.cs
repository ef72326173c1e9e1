namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using System;
  using Selnevel.IJ.Common.Utility;
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
  /// <summary>Setup message window start viewmodel definition of class</summary>
  public sealed class WelcomeViewModel : EvleBexViewModelBase
  {
    /// <summary>Myプリンタの準備use case</summary>
    private readonly IMSetupMyPreparationUseCase msUseCase;

    /// <summary>Initializes a new instance of the <see cref="WelcomeViewModel" /> class.</summary>
    /// <param name="objectArgs">Array of objects</param>
    public WelcomeViewModel(object[] objectArgs) : base(objectArgs, ExitButtonState.Show)
    {
      this.msUseCase = base.ExtractAppUseCase<IMSetupMyPreparationUseCase>();

      // Agreement to app analysis starts out as false each time this step is built.
      CrossModelHandler.SetAppAnalyzeAgreement(false);

      // The firewall exception is registered when the user moves past this step, not when the step
      // is built.
      this.PreNextProcess = this.CallUseCaseRegisterFirewallUnblockAsync;
    }

    #region context binding
    /// <summary>
    /// <para>Gets call usecase register firewall unblock async value.</para>
    /// </summary>
    /// <returns>Return is process result.</returns>
    private object CallUseCaseRegisterFirewallUnblockAsync()
    {
      this.msUseCase.RegisterFirewallUnblock();
      // Starts the ALM update task once, at the start of the cross-model setup.
      CrossModelHandler.ResetAlmOnSetupStart(); // クロスモデルセットアップ開始時にALM更新タスクを一度だけ開始する

      // Returning true lets navigation go on.
      return true;
    }
    #endregion context binding
  }
}
