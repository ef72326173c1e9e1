/*
 * Base for subscription screens. It takes three use cases from the injected list at construction
 * and passes SkipBackState.Skip to the base. UpdateSubscriptionStatus refreshes the subscription
 * state through the initial-setup use case; when the state is inactive or unknown, it resets the
 * printer icon through the driver-setup use case. GetSubscriptionStatus reads the same use-case
 * state that the update refreshes.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// Subscriptionの基底クラス
    /// </summary>
    public abstract class SubScriptionViewModelBase : ViewModelBase {

        /// <summary>
        /// Subscriptionの基底クラスのコンストラクタ
        /// </summary>
        /// <param name="windowHandler"></param>
        /// <param name="evlebexUseCaseList"></param>
        /// <param name="caller"></param>
        public SubScriptionViewModelBase(object windowHandler, IEnumerable<object> evlebexUseCaseList, [CallerFilePath] string caller = null)
            : base(windowHandler, evlebexUseCaseList, SkipBackState.Skip, caller) {
            // All three are looked up once here, and the methods below call them without further
            // checks.
            MsInitialSetupUseCase = ExtractEvleBexUseCase<IMSetupInitialSetupUseCase>();
            MsAddonPreparationUseCase = ExtractEvleBexUseCase<IMSetupAddonPreparationUseCase>();
            MsDriverSetupUseCase = ExtractEvleBexUseCase<IMSetupDriverSetupUseCase>();
        }

        /// <summary>
        /// 機能のステータスを更新する
        /// </summary>
        public void UpdateSubscriptionStatus() {
            MsInitialSetupUseCase.UpdateSubScriptionState();
            // The state is tested only after the refresh above, so these two calls must stay in
            // this order.
            if (IsSkipSetupComplete(MsInitialSetupUseCase.SubScriptionState)) {
                SetPrinterIconAsDefault();
            }
        }

        /// <summary>
        /// 機能のステータスを取得する
        /// </summary>
        /// <returns></returns>
        public SubScriptionState GetSubscriptionStatus() {
            return MsInitialSetupUseCase.SubScriptionState;
        }

        /// <summary>
        /// セットアップ結果表示画面でPC再起動ボタンをスキップすれば
        /// </summary>
        /// <returns></returns>
        public bool IsSkipToRebootPC() {
            // The result is the add-on preparation use case's reboot-needed flag, passed through
            // as it is.
            return MsAddonPreparationUseCase.IsNeedReboot();
        }

        /// <summary>
        /// ステータスチェックのご確認
        /// </summary>
        private static bool IsSkipSetupComplete(SubScriptionState subStatus) {
            // Only the inactive and unknown states return true; every other value leaves the
            // printer icon untouched.
            if (subStatus.Equals(SubScriptionState.SUB_SUPPORT_INACTIVE) ||
                subStatus.Equals(SubScriptionState.SUB_SUPPORT_UNKNOWN)) {
                return true;
            }
            return false;
        }

        /// <summary>
        ///     PC上のプリンターアイコンをデフォルト状態にする
        /// </summary>
        private void SetPrinterIconAsDefault() {
            MsDriverSetupUseCase.SetPrinterIconAsDefault(true);
        }

        /// <summary>
        /// プロパティUseCase初期化機能のユースケース
        /// </summary>
        protected IMSetupInitialSetupUseCase MsInitialSetupUseCase { get; }

        /// <summary>
        /// アドオン機能のユースケース
        /// </summary>
        protected IMSetupAddonPreparationUseCase MsAddonPreparationUseCase { get; }

        /// <summary>
        /// ドライバインストールユースケース
        /// </summary>
        protected IMSetupDriverSetupUseCase MsDriverSetupUseCase { get; }
    }
}
