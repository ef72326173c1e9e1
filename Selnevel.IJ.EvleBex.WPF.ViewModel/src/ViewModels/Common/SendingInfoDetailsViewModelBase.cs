using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using static Selnevel.IJ.EvleBex.WPF.ViewModel.Properties.MessageBoxType;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common
{
    /// <summary>
    /// 送信情報についての説明のベースViewModel
    /// </summary>
    public abstract class SendingInfoDetailsViewModelBase : EulaViewModel
    {
        /// <summary>
        /// ボタンチェック状態のボックス
        /// </summary>
        private bool? checkStatus;

        /// <summary>
        /// 全てチェックの状態
        /// </summary>
        private bool? isCheckedAll = false;

        /// <summary>
        /// EULA同意状況
        /// </summary>
        private bool? isCheckedEULAAgree = false;

        /// <summary>
        /// サービス利用規約同意状況
        /// </summary>
        private bool? isCheckedServiceAgree = false;

        /// <summary>
        /// エラー解析情報の送信の表示状態
        /// </summary>
        private bool? isCheckedAnalysisAgree = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="SendingInfoDetailsViewModelBase"/> class.
        /// </summary>
        /// <param name="objectArgs">コンストラクタ引数</param>
        public SendingInfoDetailsViewModelBase(object[] objectArgs)
            : base(objectArgs)
        {
            // Next only proceeds when the service-terms box is exactly true; null or false shows
            // the warning dialog instead and returns before anything is saved or the wizard
            // advances.
            this.NextButtonCommand = this.RegisterCommand(
                () =>
                {
                    // Compared with != true because the value is a nullable bool, so an
                    // indeterminate (null) state is treated the same as unchecked.
                    if (this.IsCheckedServiceAgree != true)
                    {
                        this.InnerShowWarningDialogCommand.Execute();
                        return;
                    }

                    // EvleBexUseCaseのグラフ等の送信のON/OFFを保存メソッド
                    this.MsUseCase.SaveSendingInformationAgreement(
                        this.IsCheckedServiceAgree == true,
                        this.IsCheckedAnalysisAgree == true);

                    // チェックボックス入力結果を格納
                    this.SetUsageInfo();

                    // ウィザードを次の画面に進める処理　
                    this.GoToNext();
                },
                nameof(this.NextButtonCommand),
                ViewCommandType.GoToNextCommand);

            // The warning dialog's OK path (InnerMessageBoxOkCommand) repeats the save,
            // SetUsageInfo and GoToNext steps of the Next button, so the two paths must be kept in
            // step when either changes.
            this.InnerShowWarningDialogCommand = this.RegisterInnerCommand(
                () => this.ShowMessageBox(DisagreeSendInfo),
                nameof(this.InnerShowWarningDialogCommand),
                ViewCommandType.ShowPopupCommand);

            // メッセージボックスのOK押下時の処理をインナーコマンドとして登録
            this.InnerMessageBoxOkCommand = this.RegisterInnerCommand(
                () =>
                {
                    // EvleBexUseCaseのグラフ等の送信のON/OFFを保存メソッド
                    this.MsUseCase.SaveSendingInformationAgreement(
                        this.IsCheckedServiceAgree == true,
                        this.IsCheckedAnalysisAgree == true);

                    // チェックボックス入力結果を格納
                    this.SetUsageInfo();

                    // ウィザードを次の画面に進める処理　
                    this.GoToNext();
                },
                nameof(this.InnerMessageBoxOkCommand),
                ViewCommandType.GoToNextCommand);

            this.ShowPopupEULACommand = this.RegisterCommand(
                () =>
                {
                    this.ShowPopupDialog(PopupType.CommonEULA);
                },
                nameof(this.ShowPopupEULACommand),
                ViewCommandType.ShowPopupCommand);

            this.ClosePopupCommand = this.RegisterCommand(
                () =>
                {
                    this.HidePopupDialog();
                },
                nameof(this.ClosePopupCommand),
                ViewCommandType.ClosePopupCommand);
        }

        /// <summary>
        /// Gets or sets the NextButton command.
        /// </summary>
        /// <value>NextButton command</value>
        public CommandExecutor NextButtonCommand { get; set; }

        /// <summary>
        /// Gets or sets the SendingInformation on/off button command.
        /// </summary>
        /// <value>ShowPopupEULA command</value>
        public CommandExecutor ShowPopupEULACommand { get; set; }

        /// <summary>
        /// Gets or sets the close popup command.
        /// </summary>
        /// <value>Close popup command</value>
        public CommandExecutor ClosePopupCommand { get; set; }

        /// <summary>
        /// Gets or sets the open browser command to Selnevel privacy policy website.
        /// </summary>
        /// <value>Open privacyPolicy command</value>
        public CommandExecutor OpenPrivacyPolicyCommand { get; set; }

        /// <summary>
        /// Gets or sets the open browser command to Selnevel detail service conditions website.
        /// </summary>
        /// <value>Open detail of service conditions command</value>
        public CommandExecutor OpenDetailServiceCommand { get; set; }

        /// <summary>
        /// Gets or sets the open browser command to Selnevel detail error analysis information sending.
        /// </summary>
        /// <value> Open detail of error analysis information sending command </value>
        public CommandExecutor OpenDetailAnalysisCommand { get; set; }

        /// <summary>
        /// Gets or sets the InnerShowWarningDialog command.
        /// </summary>
        /// <value>ShowWarningDialog command</value>
        public CommandExecutor InnerShowWarningDialogCommand { get; set; }

        /// <summary>
        /// Gets serviceConditions versionInfo.
        /// </summary>
        /// <value> versionInfo</value>
        public IUsageInfo CheckStatus { get; } = new UsageInfo(nameof(CheckStatus));

        /// <summary>
        /// Gets or sets a value indicating whether Check AllCheckBox state
        /// serviceConditions versionInfo.<br></br>
        /// CheckedAll ON : all checkbox CheckedOn<br></br>
        /// CheckedAll OFF : all checkbox CheckedOff
        /// </summary>
        public bool? IsCheckedAll
        {
            get
            {
                return this.isCheckedAll;
            }

            set
            {
                // The backing field is stored before the three boxes are cascaded, so that
                // ControlEachCheckBox, which reads IsCheckedAll indirectly through re-entry, sees
                // the new value.
                this.SetViewStateProperty(ref this.isCheckedAll, value);

                // 全てチェックボックスが入力されたときの実行をする
                if (value == true)
                {
                    // 全てのチェックボックスをtrueにする
                    this.IsCheckedEULAAgree = true;
                    this.IsCheckedServiceAgree = true;
                    this.IsCheckedAnalysisAgree = true;
                }
                else
                {
                    // Any non-true value, including null, clears all three boxes.
                    // ControlEachCheckBox depends on this and restores the individual boxes
                    // afterwards.
                    this.IsCheckedEULAAgree = false;
                    this.IsCheckedServiceAgree = false;
                    this.IsCheckedAnalysisAgree = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether an EULA Checkbox state
        /// serviceConditions versionInfo.<br></br>
        /// CheckedOn : EULACheckBox Checked On<br></br>
        /// CheckedOff : EULACheckBox Checked Off
        /// </summary>
        public bool? IsCheckedEULAAgree
        {
            get
            {
                return this.isCheckedEULAAgree;
            }

            set
            {
                // 値に変更がない場合は何もしない（無限ループ防止）
                if (this.IsCheckedEULAAgree == value)
                {
                    return;
                }

                // Store first, then reconcile, so that ControlEachCheckBox reads the new value of
                // this box when it checks whether all three are true.
                this.SetViewStateProperty(ref this.isCheckedEULAAgree, value);
                this.ControlEachCheckBox(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Sending Information CheckBox state
        /// serviceConditions versionInfo.<br></br>
        /// CheckedOn : ServiceCheckBox Checked On<br></br>
        /// CheckedOff : ServiceCheckBox Checked Off
        /// </summary>
        public bool? IsCheckedServiceAgree
        {
            get
            {
                return this.isCheckedServiceAgree;
            }

            set
            {
                // 値に変更がない場合は何もしない（無限ループ防止）
                if (this.IsCheckedServiceAgree == value)
                {
                    return;
                }

                this.SetViewStateProperty(ref this.isCheckedServiceAgree, value);
                this.ControlEachCheckBox(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Analysis serviceConditions versionInfo.
        /// </summary>
        public bool? IsCheckedAnalysisAgree
        {
            get
            {
                return this.isCheckedAnalysisAgree;
            }

            set
            {
                // 値に変更がない場合は何もしない（無限ループ防止）
                if (this.IsCheckedAnalysisAgree == value)
                {
                    return;
                }

                this.SetViewStateProperty(ref this.isCheckedAnalysisAgree, value);
                this.ControlEachCheckBox(value);
            }
        }

        /// <summary>
        /// Analysis serviceConditions versionInfo.
        /// </summary>
        /// <param name="isChecked"> change serviceConditions</param>
        private void ControlEachCheckBox(bool? isChecked)
        {
            // Keeps IsCheckedAll consistent with the three boxes. It becomes true only when all
            // three are exactly true, and any non-true change clears it.
            if (isChecked == true)
            {
                // 3つの値がtrueになっているのかをチェックして挙動を変更する
                if (this.IsCheckedEULAAgree == true && this.IsCheckedServiceAgree == true && this.IsCheckedAnalysisAgree == true)
                {
                    this.IsCheckedAll = true;
                }
            }
            else
            {
                // Clearing IsCheckedAll also clears every box, so the current values are captured
                // first and written back. For example, unchecking only Analysis leaves EULA and
                // Service checked.
                var isEULACheckedBefore = this.IsCheckedEULAAgree;
                var isFServiceCheckedBefore = this.IsCheckedServiceAgree;
                var isAnalysisCheckedBefore = this.IsCheckedAnalysisAgree;

                this.IsCheckedAll = false;
                this.IsCheckedEULAAgree = isEULACheckedBefore;
                this.IsCheckedServiceAgree = isFServiceCheckedBefore;
                this.IsCheckedAnalysisAgree = isAnalysisCheckedBefore;
            }
        }

        /// <summary>
        /// 各チェックボックスを入力して、NextButtonを押した時にチェックボックスの状態を
        /// ログ情報に格納する
        /// </summary>
        private void SetUsageInfo()
        {
            // checkStatus is true when all boxes are checked and false when only Analysis is among
            // the checked ones. In any other case it keeps its previous value, which starts as
            // null.
            if (this.IsCheckedAll == true)
            {
                this.checkStatus = true;
            }
            else if (this.IsCheckedAnalysisAgree == true)
            {
                this.checkStatus = false;
            }

            this.CheckStatus?.UpdateByValue(this.checkStatus);
        }
    }
}
