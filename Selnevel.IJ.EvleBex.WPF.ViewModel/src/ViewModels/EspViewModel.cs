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
    /// EULAの View Model クラスです。
    /// </summary>
    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodMustNotContainMoreLinesThan", Justification = "This suppression is made in order to maintain consistency of the code just like other views.")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
    public sealed class EspViewModel : EspViewModelBase
    {
        /// <summary>
        /// 鑑賞促進、設定ユースケース
        /// </summary>
        private readonly IMSetupMyPreparationUseCase msUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="EspViewModel" /> class.
        /// </summary>
        /// <param name="objectArgs">オブジェクト引数</param>
        public EspViewModel(object[] objectArgs) : base(objectArgs)
        {
            //// 鑑賞促進、設定ユースケース
            this.msUseCase = ExtractAppUseCase<IMSetupMyPreparationUseCase>();

            //// 顧客情報使用に関するに対応リソースID取得
            Dictionary<string, string> resourceIdTable = this.msUseCase.GetShowSendInfoEULA(
                CommonViewModelSettings.ExeLangCultureID,
                GetESPResourceIDList(ESPRecourceType.DEFAULT));

            //// EULA画面(通常EULA)タイトル設定
            this.SetResouceText(resourceIdTable, ESPRecourceType.DEFAULT, ESPControlType.ESP_TITLE);

            //// EULA画面(通常EULA)メッセージ
            this.SetResouceText(resourceIdTable, ESPRecourceType.DEFAULT, ESPControlType.ESP_MESSAGE);

            //// EULA画面(通常EULA)本文
            this.SetResouceText(resourceIdTable, ESPRecourceType.DEFAULT, ESPControlType.ESP_EULATEXT);

            //// EULA画面(通常EULA)フッタ
            this.SetResouceText(resourceIdTable, ESPRecourceType.DEFAULT, ESPControlType.ESP_FOOTER);

            //// EULA画面(通常EULA)「同意して送信」ボタン
            this.SetResouceText(resourceIdTable, ESPRecourceType.DEFAULT, ESPControlType.ESP_AGREEBTN);

            //// EULA画面(通常EULA)「送信しない」ボタン
            this.SetResouceText(resourceIdTable, ESPRecourceType.DEFAULT, ESPControlType.ESP_DISAGREEBTN);

            //// EULA画面(通常EULA)ダイアログ「送信しない」ボタン
            this.SetResouceText(resourceIdTable, ESPRecourceType.DEFAULT, ESPControlType.ESP_DISAGREE_DLG);
        }
    }
}
