using Selnevel.IJ.Common.ViewModel.Base;
using System.Diagnostics.CodeAnalysis;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// HeadAlignmentGuideRouteNavigator
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class HeadAlignmentGuideRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// This methods returns next ViewModel name.
        /// </summary>
        /// <returns>view model name</returns>
        public override string GetNextViewModelName()
        {
            // The head alignment guide always continues to the EISR decision screen, whatever
            // command or result came last.
            return Constants.ViewModelName.InstallEISRDecisionViewModel;
        }
    }
}
