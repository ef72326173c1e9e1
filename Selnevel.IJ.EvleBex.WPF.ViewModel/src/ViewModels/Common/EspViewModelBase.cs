/*
 * Shared base for the two usage-data consent screens. Derived view models fetch a table of texts
 * keyed by resource ID and call SetResouceText for each control, which unescapes the text and
 * stores it in that control's property. The static helpers turn an ESPRecourceType into its
 * control-to-resource-ID table, list all of its IDs for the lookup request, or pick the single ID
 * for one control. The constructor wires the commands: Agree moves straight on, while Disagree
 * first shows a dialog built from EspDisagreeDlg and moves on only when it returns Ok. Derived
 * constructors must therefore fill EspDisagreeDlg before the user can press Disagree.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

    /// <summary>
    /// T002ボタン押下、T004ボタン押下画面の ViewModelBase クラスです。
    /// </summary>
    [SuppressMessageAttribute("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodMustNotContainMoreLinesThan", Justification = "This suppression is made in order to maintain consistency of the code just like other views.")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
    public abstract class EspViewModelBase : EvleBexViewModelBase
    {
        /// <summary>
        /// 鑑賞促進、設定ユースケース
        /// </summary>
        private readonly IMSetupMyPreparationUseCase msUseCase;

        /// <summary>
        /// EULA本文
        /// </summary>
        private string espEulaText;

        /// <summary>
        /// EULAタイトル
        /// </summary>
        private string espTitle;

        /// <summary>
        /// EULAメッセージ
        /// </summary>
        private string espMessage;

        /// <summary>
        /// EULAフッター
        /// </summary>
        private string espFooter;

        /// <summary>
        /// EULA同意ボタンの表記
        /// </summary>
        private string espAgreeButton;

        /// <summary>
        /// EULA不同意ボタンの表記
        /// </summary>
        private string espDisagreeButton;

        /// <summary>
        /// Initializes a new instance of the <see cref="EspViewModelBase" /> class.
        /// </summary>
        /// <param name="objectArgs">オブジェクト引数</param>
        /// <param name="caller">This Parameter is Set by CompilerServices.</param>
        public EspViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null) : base(objectArgs, ExitButtonState.Show, caller)
        {
            //// 鑑賞促進、設定ユースケース
            this.msUseCase = ExtractAppUseCase<IMSetupMyPreparationUseCase>();

            //// 送信ボタンのコマンド
            this.AgreeCommand = this.RegisterCommand(
                () =>
                {
                    ////本同意画面に遷移する
                    this.GoToNext();
                },
                "AgreeCommand",
                ViewCommandType.Next);

            //// 未送信ボタンのコマンド
            this.DisagreeCommand = this.RegisterCommand(
                () =>
                {
                    ////未送信ダイアログを表示し、OKなら本同意画面に遷移する
                    if (this.ShowMessageBox(MessageBoxType.DisagreeSendInfo, this.EspDisagreeDlg)
                        == MessageBoxReturnType.Ok)
                    {
                        // This runs GoToNext through the inner command registered below. That
                        // property is read when the button is pressed, not when this lambda is
                        // built, so registering it afterwards works as long as Disagree cannot
                        // fire during construction. Any dialog result other than Ok leaves the
                        // user on this screen.
                        this.InnerCommandForSelectOk.Execute();
                    }
                },
                "DisagreeCommand",
                ViewCommandType.HomeIcon);

            //// ダイアログOKボタンを押したらじゃあ同意したら出来ることから先にやってしまおう
            //// （本同意画面に遷移する）
            // 来た理由は、 ShowMessageBoxから呼ぶ際のprocessResultForOkが効かず、
            //// 呼ぶと同時に遷移するための手段がなかったため。
            this.InnerCommandForSelectOk = this.RegisterInnerCommand(
                () =>
                {
                    ////本同意画面に遷移する
                    this.GoToNext();
                },
                "InnerCommandForSelectOk",
                ViewCommandType.Next);
        }

        /// <summary>
        ///  送信とコマンドを反応させます。
        /// </summary>
        public CommandExecutor AgreeCommand { get; set; }

        /// <summary>
        /// 未送信ボタンのコマンド
        /// PG設定による不同意選択から＜T010＞－２の情報送信確認メッセージ表示を行うため
        /// </summary>
        public CommandExecutor DisagreeCommand { get; set; }

        /// <summary>
        /// ダイアログでのOK押下時
        /// </summary>
        public CommandExecutor InnerCommandForSelectOk { get; set; }

        /// <summary>
        /// 送信しませんボタンダイアログ内容
        /// </summary>
        public string EspDisagreeDlg { get; set; }

        /// <summary>
        /// EULA本文
        /// </summary>
        public string EspEulaText
        {
            get
            {
                return this.espEulaText;
            }

            set
            {
                // Both derived screens store the body here through SetResouceText. The analytics
                // screen then sets it a second time with the joined, placeholder-filled text, and
                // that later value is the one shown.
                this.SetViewStateProperty(ref this.espEulaText, value);
            }
        }

        /// <summary>
        /// EULAタイトル
        /// </summary>
        public string EspTitle
        {
            get
            {
                return this.espTitle;
            }

            set
            {
                // Title, message, footer and button captions follow the same pattern: only
                // SetResouceText fills them. They stay null when their resource is missing,
                // because that method returns early without assigning anything.
                this.SetViewStateProperty(ref this.espTitle, value);
            }
        }

        /// <summary>
        /// EULAメッセージ
        /// </summary>
        public string EspMessage
        {
            get
            {
                return this.espMessage;
            }

            set
            {
                this.SetViewStateProperty(ref this.espMessage, value);
            }
        }

        /// <summary>
        /// EULAフッター
        /// </summary>
        public string EspFooter
        {
            get
            {
                return this.espFooter;
            }

            set
            {
                this.SetViewStateProperty(ref this.espFooter, value);
            }
        }

        /// <summary>
        /// EULA同意ボタンの表記
        /// </summary>
        public string EspAgreeButton
        {
            get
            {
                return this.espAgreeButton;
            }

            set
            {
                this.SetViewStateProperty(ref this.espAgreeButton, value);
            }
        }

        /// <summary>
        /// EULA不同意ボタンの表記
        /// </summary>
        public string EspDisagreeButton
        {
            get
            {
                return this.espDisagreeButton;
            }

            set
            {
                this.SetViewStateProperty(ref this.espDisagreeButton, value);
            }
        }

        /// <summary>
        /// EULAから設定値を決定する
        /// </summary>
        /// <param name="resources">リソース定義値</param>
        /// <param name="eulaType">EULAの規約種別</param>
        /// <param name="targetControl">EULAのコントロール種別</param>
        /// <returns>決定したテキスト</returns>
        internal string SetResouceText(Dictionary<string, string> resources, ESPRecourceType eulaType, ESPControlType targetControl)
        {
            // A null table from the use case means nothing is assigned and the caller gets an
            // empty string, so concatenations in derived classes still work.
            if (resources == null)
            {
                return string.Empty;
            }

            // GetESPTargetResID returns an empty ID when the type has no table or when the control
            // has no entry in it.
            string resourceID = EspViewModelBase.GetESPTargetResID(eulaType, targetControl);

            string outValue;

            // A missing ID returns early without touching any property, so the control keeps
            // whatever value it had before.
            if (!resources.TryGetValue(resourceID, out outValue))
            {
                return string.Empty;
            }

            // Resource text carries escapes as literal two-character sequences. Backslash-n
            // becomes a real line break and backslash-quote becomes a plain quote; for example,
            // raw text A\nB (backslash, n) is shown as A and B on two lines.
            string replaseveTarget = outValue.Replace("\\n", "\n").Replace("\\\"", "\"");

            // ESP_EULATEXT_ADD has no property of its own and falls to the default branch, so its
            // text is only returned. The analytics screen joins it to the main body itself.
            switch (targetControl)
            {
                case ESPControlType.ESP_TITLE:
                    this.EspTitle = replaseveTarget;
                    break;
                case ESPControlType.ESP_MESSAGE:
                    this.EspMessage = replaseveTarget;
                    break;
                case ESPControlType.ESP_FOOTER:
                    this.EspFooter = replaseveTarget;
                    break;
                case ESPControlType.ESP_EULATEXT:
                    this.EspEulaText = replaseveTarget;
                    break;
                case ESPControlType.ESP_AGREEBTN:
                    this.EspAgreeButton = replaseveTarget;
                    break;
                case ESPControlType.ESP_DISAGREEBTN:
                    this.EspDisagreeButton = replaseveTarget;
                    break;
                case ESPControlType.ESP_DISAGREE_DLG:
                    this.EspDisagreeDlg = replaseveTarget;
                    break;
                default:
                    //// リソースとして取得したが指定箇所がこの中にないので、特にここで設定はしない
                    break;
            }

            // The unescaped text is returned for every control, including those assigned above, so
            // callers can combine parts without reading the properties back.
            return replaseveTarget;
        }

        /// <summary>
        /// ESPリソース種別に対応するリソースID文字列リストを取得する
        /// </summary>
        /// <param name="eulaType">EULAの規約種別</param>
        /// <returns>ESPリソースIDのリスト</returns>
        internal static List<string> GetESPResourceIDList(ESPRecourceType eulaType)
        {
            var targetTable = GetEspTable(eulaType);

            if (targetTable == null)
            {
                // An unknown type has no table, so callers get null rather than an empty list.
                return null;
            }

            var resourceList = new List<string>();

            // Only the resource IDs are collected, in the table's enumeration order. The control
            // keys are dropped because the returned text table is looked up by resource ID.
            foreach (var item in targetTable)
            {
                resourceList.Add(item.Value);
            }

            return resourceList;
        }

        /// <summary>
        /// ESPリソース種別とコントロール種別に対応するリソースID文字列を取得する
        /// </summary>
        /// <param name="eulaType">EULAの規約種別</param>
        /// <param name="targetControl">EULAのコントロール種別</param>
        /// <returns>ESPリソースID</returns>
        internal static string GetESPTargetResID(ESPRecourceType eulaType, ESPControlType targetControl)
        {
            var targetTable = GetEspTable(eulaType);

            if (targetTable == null)
            {
                return string.Empty;
            }

            // This is a linear scan for the matching key. Dictionary keys are unique, so at most
            // one entry can match, and no match yields an empty ID.
            foreach (var item in targetTable)
            {
                if (item.Key == targetControl)
                {
                    return item.Value;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Getting ESP Resource Table information from class based on eulaType
        /// </summary>
        /// <param name="eulaType">EULAの規約種別</param>
        /// <returns>IReadOnlyDictionary&lt;ESPControlType, string&gt;.</returns>
        private static IReadOnlyDictionary<ESPControlType, string> GetEspTable(ESPRecourceType eulaType)
        {
            // Only the two defined ESPRecourceType values have tables. Any other value, such as a
            // cast integer, gives null, which every caller above treats as nothing found.
            if (eulaType == ESPRecourceType.DEFAULT)
            {
                return ViewModelDictionaries.ESPDefaultResouceDictionary;
            }
            else if (eulaType == ESPRecourceType.GA_EULA)
            {
                return ViewModelDictionaries.ESPGAResouceDictionary;
            }
            else
            {
                return null;
            }
        }
    }
}
