namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

  /// <summary>
  /// <para>WCKey Push Instruction View Model.</para>
  /// </summary>
  public class WCKeyPushInstructionViewModel : SearchCLSBackgroundViewModelBase
  {
    /// <summary>
    /// <para>Initializes a new instance of the <see cref="WCKeyPushInstructionViewModel" /> class.</para>
    /// </summary>
    /// <param name="objectArgs">Array of objects.</param>
    public WCKeyPushInstructionViewModel(object[] objectArgs) : base(objectArgs)
    {
      this.StartupProcess = () =>
      {
        // Starts regular searching for the Wi-Fi printer while the instruction is shown.
        return this.DetectSpecificClsPrinter(); //定期的にWiFi Printer探索開始
      };
    }
  }
}
