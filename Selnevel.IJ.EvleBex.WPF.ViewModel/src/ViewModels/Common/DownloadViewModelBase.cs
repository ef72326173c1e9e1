namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common
{
  using Selnevel.IJ.Common.ViewModel.Base;
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

  /// <summary>
  /// <para>Product download screen common base class.</para>
  /// </summary>
  public abstract class DownloadViewModelBase : EvleBexViewModelBase
  {
    /// <summary>
    /// <para>Initializes a new instance of the <see cref="DownloadViewModelBase" /> class.</para>
    /// </summary>
    /// <param name="objectArgs">Array of objects.</param>
    /// <param name="popupType">Popup dialog type.</param>
    public DownloadViewModelBase(object[] objectArgs, PopupType popupType) : base(objectArgs, SkipBackState.Show)
    {
      // Every download screen shares this online process use case; derived classes depend on it in
      // their startup processes.
      this.MsOnlineProcessUseCase = base.ExtractAppUseCase<IMSetupOnlineProcessUseCase>();

      this.BackToTopCommand = this.RegisterCommand(
        () =>
        {
          this.BackToTop();
        },
        "BackToTopCommand",
        ViewCommandType.Exit);

      this.ExitSetupCommand = this.RegisterCommand(
        () =>
        {
          this.CloseWindow();
        },
        "ExitSetupCommand",
        ViewCommandType.CloseWindow);

      // Retrying runs the subclass startup again through RetryStartupAsync.
      this.RetryCommand = this.RegisterCommand(
        async () =>
        {
          await this.RetryStartupAsync().ConfigureAwait(false);
        },
        "RetryCommand",
        ViewCommandType.OnlyStartup);

      // OnlyOnce, so repeated failures do not stack error popups; the popup type comes from the
      // subclass constructor.
      this.ShowErrorPopupCommand = this.RegisterCommand(
        () =>
        {
          this.ShowPopupDialog(popupType);
        },
        "ShowErrorPopupCommand",
        ViewCommandType.OnlyOnce);
    }

    #region Property

    /// <summary>
    /// <para>Gets or sets back to top command.</para>
    /// </summary>
    public CommandExecutor BackToTopCommand { get; set; }

    /// <summary>
    /// <para>Gets or sets exit setup command.</para>
    /// </summary>
    public CommandExecutor ExitSetupCommand { get; set; }

    /// <summary>
    /// <para>Gets or sets retry command.</para>
    /// </summary>
    public CommandExecutor RetryCommand { get; set; }

    /// <summary>
    /// <para>Gets or sets show error popup command.</para>
    /// </summary>
    internal CommandExecutor ShowErrorPopupCommand { get; set; }

    /// <summary>
    /// <para>Gets evleBexOnlineProcessUseCase usecase in viewmodel.</para>
    /// </summary>
    protected IMSetupOnlineProcessUseCase MsOnlineProcessUseCase { get; }

    #endregion Property

    #region async/await process

    /// <summary>
    /// <para>Retry startup asynchronous.</para>
    /// </summary>
    /// <returns>Retry startup async info.</returns>
    protected abstract System.Threading.Tasks.Task RetryStartupAsync();
    #endregion async/await process
  }
}
