/*
 * What the window needs from the page's view model without knowing its generic base.
 */
using System.Threading.Tasks;

namespace Selnevel.IJ.Common.ViewModel.Base
{
    public interface IViewModelBase
    {
        bool IsPopupShow { get; set; }

        bool IsEnableFocusAndDefaultInWindowContents { get; set; }

        CommandExecutor DefaultQuitButtonCommand { get; }

        Task OnNavigatedAsync();
    }
}
