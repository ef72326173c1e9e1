/*
 * Install step reached after the user declines sending usage data and confirms the dialog. At view
 * start it calls the same use-case method as the agree step, but with both arguments false.
 */
using System.Diagnostics.CodeAnalysis;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// ESP src : EULA から「送信しない」ボタンからのインストール ViewModelClass
    /// </summary>
    [SuppressMessageAttribute("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodMustNotContainMoreLinesThan", Justification = "This suppression is made in order to maintain consistency of the code just like other views.")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
    public class EspInstallDisagreeViewModel : EspInstallViewModelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">オブジェクト群</param>
        public EspInstallDisagreeViewModel(object[] objectArgs) : base(objectArgs)
        {
            // スタートアッププロセス
            // ReSharper disable once UnusedVariable
            this.StartupProcess = () =>
            {
                //// ユーザー使用情報送信「送信しない」ボタン押下時実装
                //// ユースケースを呼び、ESPインストールと、設定値の保存
                this.MsUseCase.InstallEspAndSetGaAgreement(false, false);

                // Same unconditional Ok as the agree step. The only difference between the two
                // steps is the pair of false arguments passed above.
                return ViewProcessResult.Ok;
            };
        }
    }
}
