namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// <para>EULAのリソース種別を表します。</para>
    /// </summary>
    [SuppressMessageAttribute("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodMustNotContainMoreLinesThan", Justification = "This suppression is made in order to maintain consistency of the code just like other views.")]
    public enum ESPRecourceType
    {
        /// <summary>
        /// T002ボタン押下EULA
        /// </summary>
        DEFAULT = 0,

        /// <summary>
        /// T004ボタン押下EULA
        /// </summary>
        GA_EULA
    }
}
