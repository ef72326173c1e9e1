namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

  /// <summary>
  /// CLSSendSettingsViaSelectSsidViewModelクラス
  /// </summary>
  public class CLSSendSettingsViaSelectSsidViewModel : CLSSendSettingsViewModel
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="objectArgs">引数</param>
    public CLSSendSettingsViaSelectSsidViewModel(object[] objectArgs)
      : base(objectArgs)
    {
    }
  }
}
