namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// <para>EULAリソースが定義されているコントロールを表します。</para>
    /// </summary>
    [SuppressMessageAttribute("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodMustNotContainMoreLinesThan", Justification = "This suppression is made in order to maintain consistency of the code just like other views.")]
    public enum ESPControlType
    {
        /// <summary>
        /// EULAタイトル
        /// </summary>
        ESP_TITLE = 0,

        /// <summary>
        /// EULAメッセージ
        /// </summary>
        ESP_MESSAGE,

        /// <summary>
        /// EULAフッター
        /// </summary>
        ESP_FOOTER,

        /// <summary>
        /// EULA同意ボタン
        /// </summary>
        ESP_AGREEBTN,

        /// <summary>
        /// EULA不同意ボタン
        /// </summary>
        ESP_DISAGREEBTN,

        /// <summary>
        /// EULA本文
        /// </summary>
        ESP_EULATEXT,

        /// <summary>
        /// EULA本文追加分
        /// </summary>
        ESP_EULATEXT_ADD,

        /// <summary>
        /// EULA不同意ダイアログ
        /// </summary>
        ESP_DISAGREE_DLG
    }
}
