/*
 * Success screen for the network printer search whose next button commits the chosen printer:
 * SelectedPrinter becomes the use case's TargetPrinter, IgnorePrinters is called with false, and
 * the wizard moves on.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common
{
    /// <summary>
    /// 結果表示画面で選択されたプリンター情報をセットします。次の画面へ進む。
    /// </summary>
    public class SearchNetworkPrinterSuccessViewModelBase : SearchPrinterSuccessViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchNetworkPrinterSuccessViewModelBase"/> class.
        /// </summary>
        /// <param name="objectArgs">コンストラクタ引数</param>
        public SearchNetworkPrinterSuccessViewModelBase(object[] objectArgs)
            : base(objectArgs)
        {
            // 次画面へ進む
            this.NextButtonCommand = this.RegisterCommand(
                () =>
                {
                    // The target is assigned before GoToNext so it is already in place when
                    // navigation starts; SelectedPrinter is used as it is, null included.
                    this.MsUseCase.TargetPrinter = this.SelectedPrinter;
                    this.IgnorePrinters(false);
                    this.GoToNext();
               },
                nameof(this.NextButtonCommand),
                ViewCommandType.GoToNextCommand);
        }
    }
}
