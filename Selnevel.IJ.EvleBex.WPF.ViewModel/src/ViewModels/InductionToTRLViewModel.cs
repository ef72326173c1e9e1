using System.Diagnostics.CodeAnalysis;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// InductionToTRLの View Model クラスです。
    /// </summary>
    [SuppressMessageAttribute("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodMustNotContainMoreLinesThan", Justification = "This suppression is made in order to maintain consistency of the code just like other views.")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
    public class InductionToTRLViewModel : InductionToTRLViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InductionToTRLViewModel" /> class.
        /// </summary>
        /// <param name="objectArgs">オブジェクト引数</param>
        public InductionToTRLViewModel(object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
