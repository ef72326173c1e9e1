namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

  /// <summary>
  /// ViewModel of "GetDeviceStatusForInitalSetupView".
  /// </summary>
  /// <seealso cref="EvleBexViewModelBase" />
  public class GetDeviceStatusForInitialSetupViewModel : ShowWiFiInductionPopupViewModelBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="GetDeviceStatusForInitialSetupViewModel"/> class.
    /// </summary>
    /// <param name="objectArgs">The object arguments.</param>
    public GetDeviceStatusForInitialSetupViewModel(object[] objectArgs)
      : base(objectArgs)
    {
    }

    /// <inheritdoc/>
    protected override WifiOrUsbDeterminationResult GetDeterminationResult()
    {
      // A nullable result: false means not yet set up, null means unknown, and true means already
      // set up.
      bool? isPrinterInitialSetup = this.MsInitialSetupUseCase.IsPrinterInitialSetup();

      // Uses explicit comparisons, because a plain if cannot test a bool? directly.
      if (isPrinterInitialSetup == false)
      {
        return WifiOrUsbDeterminationResult.WifiInduction;
      }

      if (isPrinterInitialSetup == null)
      {
        return WifiOrUsbDeterminationResult.UsbInduction;
      }

      // A printer that is already set up opens no popup, and the base class navigates
      // automatically.
      return WifiOrUsbDeterminationResult.Indeterminant;
    }
  }
}
