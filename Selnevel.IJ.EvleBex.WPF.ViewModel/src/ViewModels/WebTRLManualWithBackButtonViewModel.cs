/*
 * A variant of the interface-guide screen that shows the back button by default and starts with
 * the next button disabled.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// 「インターフェイスガイドを見ながら設定を進める」初期画面
    /// </summary>
    /// <remarks>「戻る」ボタンあり</remarks>
    public class WebTRLManualWithBackButtonViewModel : WebTRLManualViewModel
    {
        public WebTRLManualWithBackButtonViewModel(object[] objectArgs) : base(objectArgs)
        {
            this.DefaulBackButtonVisibility = true;
            this.IsNextButtonEnable = false;
        }
    }
}
