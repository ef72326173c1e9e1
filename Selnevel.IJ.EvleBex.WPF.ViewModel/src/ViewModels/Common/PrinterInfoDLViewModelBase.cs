namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common
{
  using Selnevel.IJ.Common.ViewModel.Base;
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

  /// <summary>
  /// <para>Printer Information Download Common View Model.</para>
  /// </summary>
  public class PrinterInfoDLViewModelBase : DownloadViewModelBase
  {
    /// <summary>
    /// <para>Initializes a new instance of the <see cref="PrinterInfoDLViewModelBase" />class.</para>
    /// </summary>
    /// <param name="objectArgs">array of object.</param>
    /// <param name="popupType">popup dialog type.</param>
    public PrinterInfoDLViewModelBase(object[] objectArgs, PopupType popupType) : base(objectArgs, popupType)
    {
      this.MsConnectionUsecase = base.ExtractAppUseCase<IMSetupConnectionUseCase>();

      this.StartupProcess = () =>
      {
        // Interface support is set only after a successful download and parse. The Wi-Fi result is
        // not used, so res holds only the result of SetIFSupportInfoOfTargetPrinter.
        var res = this.MsOnlineProcessUseCase.ExecuteOnlyModelLatestDLAndParse();
        if (res == ViewProcessResult.Success)
        {
          res = this.MsConnectionUsecase.SetIFSupportInfoOfTargetPrinter();
          this.MsConnectionUsecase.SetWifiIFSupportInfoOfTargetPrinter();
        }

        return res;
      };
    }

    #region Property

    /// <summary>
    /// <para>Gets msConnectionUsecase usecase in viewmodel.</para>
    /// </summary>
    protected IMSetupConnectionUseCase MsConnectionUsecase { get; }
    #endregion Property

    #region async/await

    /// <summary>
    /// <para>printer information retry startup async.</para>
    /// </summary>
    /// <returns>startup async info.</returns>
    protected override System.Threading.Tasks.Task RetryStartupAsync()
    {
      // Returns null rather than a task, so anyone awaiting this must handle null.
      return null;
    }
    #endregion async/await
  }
}
