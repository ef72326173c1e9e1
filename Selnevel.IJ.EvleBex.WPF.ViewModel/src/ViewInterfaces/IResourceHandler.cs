/*
 * View-side hook that view models call to have resources changed.
 */
namespace Selnevel.IJ.Common.ViewModel.ViewInterfaces
{
    public interface IResourceHandler
    {
        void ChangeResource();
    }
}
