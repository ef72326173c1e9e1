/*
 * Asks whether a wireless communication key exists and routes on the answer. The next button reads
 * the selected answer when it runs and fires the inner command for Yes or No; the other-connection
 * button fires one of two inner commands depending on whether the connection use case already
 * holds a target printer. Every inner command's body is the same GoToNext call, so they differ
 * only by the name they are registered under.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using Selnevel.IJ.Common.ViewModel.Base;
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

  /// <summary>
  /// Wireless Communication Key Exists?
  /// </summary>
  public class WCKeyCheckViewModel : EvleBexViewModelBase
  {
    /// <summary>
    /// Backing field for the view-state property SelectedYesNo.
    /// </summary>
    private IsWCKeyExist selectedYesNo;
    public WCKeyCheckViewModel(object[] objectArgs) : base(objectArgs, ExitButtonState.Show)
    {
      this.MsUseCase = base.ExtractAppUseCase<IMSetupConnectionUseCase>();

      this.NextButtonCommand = this.RegisterCommand(
        () =>
        {
          // The answer is read when the command runs, so inner commands registered after this one
          // are already assigned by then.
          switch (this.SelectedYesNo)
          {
            case IsWCKeyExist.Yes:
              this.InnerGotoWCYesCommand.Execute();
              break;
            case IsWCKeyExist.No:
              this.InnerGotoWCNoCommand.Execute();
              break;
            // An Empty or any other answer does nothing, so pressing Next without a choice stays
            // on the screen.
            default:
              break; // nothing
          }
        },
        "NextButtonCommand",
        ViewCommandType.Normal);

      this.InnerGotoWCYesCommand = this.RegisterInnerCommand(
        () =>
        {
          this.GoToNext();
        },
        "InnerGotoWCYesCommand",
        ViewCommandType.Normal);

      this.InnerGotoWCNoCommand = this.RegisterInnerCommand(
        () =>
        {
          this.GoToNext();
        },
        "InnerGotoWCNoCommand",
        ViewCommandType.Normal);

      this.OtherConnectIFCommand = this.RegisterCommand(
        () =>
        {
          // No target printer chosen leads to the common-products path; a chosen printer leads to
          // the unique-products path.
          if (this.MsUseCase.TargetPrinter == null)
          {
            this.InnerSelectIFForCommonProductsCommand.Execute();
          }
          else
          {
            this.InnerSelectIFForUniqueProductsCommand.Execute();
          }
        },
        "OtherConnectIFCommand",
        ViewCommandType.Normal);

      this.InnerSelectIFForUniqueProductsCommand = this.RegisterInnerCommand(
        () =>
        {
          this.GoToNext();
        },
        "InnerSelectIFForUniqueProductsCommand",
        ViewCommandType.Normal);

      this.InnerSelectIFForCommonProductsCommand = this.RegisterInnerCommand(
        () =>
        {
          this.GoToNext();
        },
        "InnerSelectIFForCommonProductsCommand",
        ViewCommandType.Normal);
    }

    #region Property
    /// <summary>Is WCKeyExist?</summary>
    public IsWCKeyExist SelectedYesNo
    {
      get
      {
        // Returns IsWCKeyExist.Empty when no answer has been stored.
        return this.GetViewStateProperty(ref this.selectedYesNo, IsWCKeyExist.Empty);
      }

      set
      {
        this.SetViewStateProperty(ref this.selectedYesNo, value);
      }
    }

    /// <summary>
    /// <para>Gets or sets command for next button.</para>
    /// </summary>
    public CommandExecutor NextButtonCommand { get; set; }

    /// <summary>
    /// <para>Gets or sets InnerGotoWCYesCommand.</para>
    /// </summary>
    public CommandExecutor InnerGotoWCYesCommand { get; set; }
    /// <summary>
    /// <para>Gets or sets InnerGotoWCNoCommand.</para>
    /// </summary>
    public CommandExecutor InnerGotoWCNoCommand { get; set; }

    /// <summary>
    /// <para>Gets or sets OtherConnectIFCommand.</para>
    /// </summary>
    public CommandExecutor OtherConnectIFCommand { get; set; }

    /// <summary>
    /// <para>Gets or sets InnerSelectIFForUniqueProductsCommand.</para>
    /// </summary>
    public CommandExecutor InnerSelectIFForUniqueProductsCommand { get; set; }

    /// <summary>
    /// <para>Gets or sets InnerSelectIFForCommonProductsCommand.</para>
    /// </summary>
    public CommandExecutor InnerSelectIFForCommonProductsCommand { get; set; }

    /// <summary>
    /// Gets msUsecase
    /// </summary>
    protected IMSetupConnectionUseCase MsUseCase { get; }
    #endregion Property
  }
}
