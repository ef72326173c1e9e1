namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common
{
  using Selnevel.IJ.Common.ViewModel.Base;
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

  /// <summary>
  /// <para>Arrival error nofity view model base definition of class.</para>
  /// </summary>
  public class ArrivalErrorNotifyViewModelBase : EvleBexViewModelBase
  {
    private string description;
    private bool? isChecked = false;

    /// <summary>
    /// <para>Initializes a new instance of the <see cref="ArrivalErrorNotifyViewModelBase" /> class.</para>
    /// </summary>
    /// <param name="objectArgs">Arrival object array.</param>
    public ArrivalErrorNotifyViewModelBase(object[] objectArgs) : base(objectArgs)
    {
      this.EvleBexInitialSetupUseCase = base.ExtractAppUseCase<IMSetupInitialSetupUseCase>();
      // The support code is read once, at construction, for display. CurrentSupportCode reads it
      // again each time it is used.
      this.Description = this.EvleBexInitialSetupUseCase.GetCurrentSupportCode();

      this.OpenWebManualCommand = this.RegisterCommand(
       () =>
       {
         // The manual is opened with the PDR and the support code current at the time of the
         // click.
         var pdr = this.EvleBexInitialSetupUseCase.GetPDR();
         this.EvleBexInitialSetupUseCase.OpenWebViaBrowser(
            WebManualType.WEB_InitialSetupError,
            pdr,
            this.CurrentSupportCode);
       },
        "OpenWebManualCommand",
        ViewCommandType.Request);
    }

    #region Property

    /// <summary>
    /// <para>Gets or sets description.</para>
    /// </summary>
    public string Description
    {
      get
      {
        return this.description;
      }
      set
      {
        this.SetProperty(ref this.description, value);
      }
    }

    /// <summary>
    /// <para>Gets or sets open web manual command.</para>
    /// </summary>
    public CommandExecutor OpenWebManualCommand { get; set; }

    /// <summary>
    /// <para>Gets or sets a viewmodel of next command.</para>
    /// </summary>
    public CommandExecutor NextButtonCommand { get; set; }

    /// <summary>
    /// <para>Gets or sets the value for ischecked.</para>
    /// </summary>
    public bool? IsChecked
    {
      get
      {
        return this.isChecked;
      }

      set
      {
        // Stored as view state, unlike Description, which is a plain bound property.
        this.SetViewStateProperty(ref this.isChecked, value);
      }
    }

    /// <summary>
    /// <para>Gets msUsecase.</para>
    /// </summary>
    protected IMSetupInitialSetupUseCase EvleBexInitialSetupUseCase { get; }

    /// <summary>
    /// <para>Gets current support code from msUseCase.GetCurrentSupportCode.</para>
    /// </summary>
    protected string CurrentSupportCode
    {
      get
      {
        return this.EvleBexInitialSetupUseCase.GetCurrentSupportCode();
      }
    }
    #endregion Property
  }
}
