namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

  /// <summary>
  /// CLSFailAfterReturnPCSsidViewModelクラス
  /// </summary>
  public class CLSFailAfterReturnPCSsidViewModel : CLSFailViewModel
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="objectArgs">引数</param>
    public CLSFailAfterReturnPCSsidViewModel(object[] objectArgs)
      : base(objectArgs)
    {
    }
  }
}
