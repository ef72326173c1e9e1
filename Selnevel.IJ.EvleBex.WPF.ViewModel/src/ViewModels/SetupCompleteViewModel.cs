/*
 * Drives the setup-complete screen, which uses the driver-setup use case and the add-on
 * preparation use case. The screen offers a test print, and a default-printer option whose
 * visibility and initial state come from the driver use case. PreNextProcess applies the
 * default-printer choice, but only when that option is shown. It then returns the reboot
 * requirement and the end-screen type as a two-element array. The test print command sends the job
 * first and only then shows its message box through an inner command.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

    /// <summary>
    ///  SetupCompleteViewModelクラス
    /// </summary>
    public class SetupCompleteViewModel : EvleBexViewModelBase
    {
        /// <summary>
        /// 既定のプリンター画面
        /// </summary>
        private bool isDefaultPrinter;

        /// <summary>
        /// 既定のプリンター画面の表示
        /// </summary>
        private bool isShowDefaultPrinter;

        /// <summary>
        /// テストプリントの表示
        /// </summary>
        private bool isShowTestPrint;

        /// <summary>
        /// 登録画面用ジャンル
        /// </summary>
        private PrinterCategory isPrinterCategory;

        /// <summary>
        /// インスタンス
        /// </summary>
        /// <param name="objectArgs">objectArgs</param>
        public SetupCompleteViewModel(object[] objectArgs) : base(objectArgs)
        {
            // Both use cases must be set before the category assignment below. The property
            // getters and the commands also depend on them.
            this.MsUseCase = this.ExtractAppUseCase<IMSetupDriverSetupUseCase>();

            // ユースケースを受けるプロパティにaddOnのObjectを代入
            this.MsUseCase_addon = this.ExtractAppUseCase<IMSetupAddonPreparationUseCase>();

            // 登録完了画面用ジャンルを定義
            this.IsPrinterCategory = this.MsUseCase.PrinterCategory;

            // テストプリント印刷
            this.TestPrintCommand = this.RegisterCommand(() =>
            {
                // The print is sent before the message box is shown, so the message follows the
                // request rather than preceding it.
                this.MsUseCase.SendTestPrint();
                this.ShowMessageBoxCommand.Execute();
            }, nameof(this.TestPrintCommand), ViewCommandType.Print);

            // 再起動確認処理とend_code保持用変数を次画面へ返す
            this.PreNextProcess = () =>
            {
                // When the option is hidden, the default-printer setting is not touched, whatever
                // IsDefaultPrinter holds.
                if (this.IsShowDefaultPrinter)
                {
                    this.MsUseCase.SetPrinterIconAsDefault(this.IsDefaultPrinter);
                }

                // Both values are read from the add-on use case after any default-printer change
                // has been applied.
                bool isNeedReboot = this.MsUseCase_addon.IsNeedReboot();
                EndScreenType endType = this.MsUseCase_addon.EndScreen;

                // The order is fixed: element 0 is the reboot flag (bool), element 1 is the
                // EndScreenType.
                return new object[] { isNeedReboot, endType };
            };

            // メッセージボックス表示前にしなければならない処理の実行
            this.ShowMessageBoxCommand = this.RegisterInnerCommand(() =>
            {
                this.ShowMessageBox(MessageBoxType.SendTestPrintData);
            }, nameof(this.ShowMessageBoxCommand), ViewCommandType.ShowDialog);
        }

        /// <summary>
        /// テストプリント
        /// </summary>
        public CommandExecutor TestPrintCommand { get; set; }

        /// <summary>
        /// 既定のプリンター画面
        /// </summary>
        public bool IsDefaultPrinter
        {
            // The use case's current setting is passed alongside the backing field. User changes
            // are stored through SetViewStateProperty.
            get => this.GetViewStateProperty(ref this.isDefaultPrinter, this.MsUseCase.IsCheckedDefaultPrinterSetting());
            set => this.SetViewStateProperty(ref this.isDefaultPrinter, value);
        }

        /// <summary>
        /// 既定のプリンター画面の表示
        /// </summary>
        public bool IsShowDefaultPrinter
        {
            // Read-only, with no setter. Its value comes only from GetViewStateProperty and the
            // use case's availability check.
            get => this.GetViewStateProperty(ref this.isShowDefaultPrinter, this.MsUseCase.IsAvailableDefaultPrinterSetting());
        }

        /// <summary>
        /// テストプリントの表示
        /// </summary>
        public bool IsShowTestPrint
        {
            // Read-only, like IsShowDefaultPrinter, and based on whether the use case reports test
            // printing as available.
            get => this.GetViewStateProperty(ref this.isShowTestPrint, this.MsUseCase.IsAvailableTestPrint());
        }

        /// <summary>
        /// 登録画面用ジャンル
        /// </summary>
        public PrinterCategory IsPrinterCategory
        {
            get => this.isPrinterCategory;
            // The getter returns the field directly, unlike the other view-state properties. The
            // value is set once in the constructor from the use case.
            set => this.SetViewStateProperty(ref this.isPrinterCategory, value);
        }

        /// <summary>
        /// インナーコマンド
        /// </summary>
        internal CommandExecutor ShowMessageBoxCommand { get; set; }

        /// <summary>
        /// アプリケーションのユースケース
        /// </summary>
        protected IMSetupDriverSetupUseCase MsUseCase { get; }

        /// <summary>
        /// アプリケーションのユースケース(addon)
        /// </summary>
        protected IMSetupAddonPreparationUseCase MsUseCase_addon { get; }
    }
}
