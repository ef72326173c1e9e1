/*
 * View-side navigation: go to the page for a view model name, or to the top page.
 */
namespace Selnevel.IJ.Common.ViewModel.ViewInterfaces
{
    public interface INavigationHandler
    {
        void Navigate(string viewModelName);

        void NavigateToTop();
    }
}
