/*
 * Install step that follows agreement on the analytics consent screen. When the view starts, it
 * calls InstallEspAndSetGaAgreement with both arguments true and then reports success.
 */
using System.Diagnostics.CodeAnalysis;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// ESP src : GA EULA から OK ボタンでのインストール View ModelClass
    /// </summary>
    [SuppressMessageAttribute("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodMustNotContainMoreLinesThan", Justification = "This suppression is made in order to maintain consistency of the code just like other views.")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
    public class EspInstallGaViewModel : EspInstallViewModelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">オブジェクト群</param>
        public EspInstallGaViewModel(object[] objectArgs) : base(objectArgs)
        {
            // スタートアッププロセス
            // ReSharper disable once UnusedVariable
            this.StartupProcess = () =>
            {
                // ユーザー使用情報送信「同意して送信」ボタン押下時実装
                // ユースケースを呼び、ESPインストールと、設定値の保存
                this.MsUseCase.InstallEspAndSetGaAgreement(true, true);

                // The result is Ok whatever the call did, because InstallEspAndSetGaAgreement's
                // result is not read. Only an exception thrown by that call keeps this line from
                // running.
                return ViewProcessResult.Ok;
            };
        }
    }
}
