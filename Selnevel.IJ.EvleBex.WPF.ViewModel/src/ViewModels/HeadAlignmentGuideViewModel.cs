using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// Head Alignment Guide ViewModel.
    /// </summary>
    public class HeadAlignmentGuideViewModel : EvleBexViewModelBase
    {
        /// <inheritdoc/>
        public HeadAlignmentGuideViewModel(params object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
