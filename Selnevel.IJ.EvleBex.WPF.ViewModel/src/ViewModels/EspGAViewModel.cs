/*
 * Builds the analytics variant of the usage-data consent screen. It asks the use case for the
 * GA_EULA texts in the current UI language, using the resource IDs the base class lists for that
 * type. It then passes each text through SetResouceText, which unescapes it and stores it in the
 * base class's property for that control. The main and additional EULA bodies are joined, and the
 * use case's opt-out address replaces every %s placeholder. Agree and disagree handling come
 * entirely from the base class.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

    /// <summary>
    /// GAEULAの View Model クラスです。
    /// </summary>
    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodMustNotContainMoreLinesThan", Justification = "This suppression is made in order to maintain consistency of the code just like other views.")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
    public sealed class EspGAViewModel : EspViewModelBase
    {
        /// <summary>
        /// 鑑賞促進、設定ユースケース
        /// </summary>
        private readonly IMSetupMyPreparationUseCase msUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="EspGAViewModel" /> class.
        /// </summary>
        /// <param name="objectArgs">オブジェクト引数</param>
        public EspGAViewModel(object[] objectArgs) : base(objectArgs)
        {
            //// 鑑賞促進、設定ユースケース
            this.msUseCase = ExtractAppUseCase<IMSetupMyPreparationUseCase>();

            //// 顧客情報使用に関するに対応リソースID取得
            Dictionary<string, string> resourceIdTable = this.msUseCase.GetShowSendInfoEULA(
                CommonViewModelSettings.ExeLangCultureID,
                GetESPResourceIDList(ESPRecourceType.GA_EULA));

            //// EULA画面(GA)タイトル設定
            this.SetResouceText(resourceIdTable, ESPRecourceType.GA_EULA, ESPControlType.ESP_TITLE);

            //// EULA画面(GA)メッセージ
            this.SetResouceText(resourceIdTable, ESPRecourceType.GA_EULA, ESPControlType.ESP_MESSAGE);

            //// EULA画面(GA)フッタ
            this.SetResouceText(resourceIdTable, ESPRecourceType.GA_EULA, ESPControlType.ESP_FOOTER);

            //// EULA画面(GA)「同意して送信」ボタン
            this.SetResouceText(resourceIdTable, ESPRecourceType.GA_EULA, ESPControlType.ESP_AGREEBTN);

            //// EULA画面(GA)「送信しない」ボタン
            this.SetResouceText(resourceIdTable, ESPRecourceType.GA_EULA, ESPControlType.ESP_DISAGREEBTN);

            //// EULA画面(GA)ダイアログ「送信しない」ボタン
            this.SetResouceText(resourceIdTable, ESPRecourceType.GA_EULA, ESPControlType.ESP_DISAGREE_DLG);

            //// EULA本文と追加EULA本文の結合
            string espText = this.SetResouceText(resourceIdTable, ESPRecourceType.GA_EULA, ESPControlType.ESP_EULATEXT) + this.SetResouceText(resourceIdTable, ESPRecourceType.GA_EULA, ESPControlType.ESP_EULATEXT_ADD);

            //// プレースホルダ置換
            string gaURLString = this.msUseCase.GetGAOptoutURL();
            // This write replaces the main body that the ESP_EULATEXT call above already stored,
            // so the screen shows the joined text. A missing part comes back as an empty string,
            // so the join still works. For example, "Terms " + "Opt out: %s" becomes "Terms Opt
            // out: " followed by the address.
            this.EspEulaText = espText.Replace("%s", gaURLString);
        }
    }
}
