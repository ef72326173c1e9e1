namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common
{
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

  /// <summary>
  /// <para>Search network printer view model base class.</para>
  /// </summary>
  public class SearchNetworkPrinterViewModelBase : EvleBexViewModelBase
  {
    /// <summary>
    /// <para>Initializes a new instance of the <see cref="SearchNetworkPrinterViewModelBase" /> class.</para>
    /// </summary>
    /// <param name="objectArgs">Array of objects.</param>
    public SearchNetworkPrinterViewModelBase(object[] objectArgs) : base(objectArgs, SkipBackState.Show)
    {
      this.MsConnectionUseCase = base.ExtractAppUseCase<IMSetupConnectionUseCase>();
    }

    #region property
    /// <summary>
    /// <para>Gets msConnectionUsecase usecase in viewmodel.</para>
    /// </summary>
    protected IMSetupConnectionUseCase MsConnectionUseCase { get; }
    #endregion property

    #region intput auto command at viewmodel activated async

    /// <summary>
    /// On navigated async.
    /// </summary>
    /// <returns>async info.</returns>
    public override async System.Threading.Tasks.Task OnNavigatedAsync()
    {
      await base.OnNavigatedAsync().ConfigureAwait(false);

      // Moves on automatically as soon as the base navigation has finished.
      this.AutoNavigateCommand.Execute();
    }
    #endregion intput auto command at viewmodel activated async
  }
}
