/*
 * What the main window needs to build its pages: a view model by name, the name of the top page,
 * and cleanup.
 */
namespace Selnevel.IJ.Common.ViewModel.FactoryInterfaces
{
    public interface IViewModelFactory
    {
        /// <summary>
        /// Gets the name of the top (first) view model.
        /// </summary>
        string TopViewModelName { get; }

        /// <summary>
        /// Creates the view model whose type name is viewModelName.
        /// </summary>
        /// <param name="viewModelName">Type name of the view model</param>
        /// <param name="windowHandler">The window the view model calls back</param>
        /// <returns>The view model</returns>
        Base.IViewModelBase CreateViewModel(string viewModelName, object windowHandler);

        /// <summary>
        /// Releases what the factory has created.
        /// </summary>
        void Cleanup();
    }
}
