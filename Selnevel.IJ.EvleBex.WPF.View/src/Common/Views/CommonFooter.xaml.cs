/*
 * Gives the wizard a shared footer: one main button on the right and three side buttons on the
 * left. Each button has text, command, visibility, default and enabled state, all exposed as
 * dependency properties. The side buttons' text, commands, default and enabled values reach them
 * through ElementName bindings in the markup. Main-button text, the main command, all four
 * visibilities and the priority mode are instead written onto the named elements by one static
 * change callback. A single helper registers every property by name, its switch choosing each
 * default and whether the callback is attached, and on Loaded keyboard focus goes to one button
 * picked from four internal flags.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Selnevel.IJ.Common.ViewModel.Base;

#pragma warning disable CS0618
namespace Selnevel.IJ.Common.View.Views
{
    /// <summary>
    /// CommonFooter.xaml の相互作用ロジック
    /// </summary>
    public partial class CommonFooter : CommonControlBase
    {
        #region properties
        /// <summary>
        /// フォーカス設定 Mainボタン
        /// </summary>
        public bool IsDefaultFocusOnMain { get; set; } = true;

        #endregion properties

        #region constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommonFooter()
        {
            // InitializeComponent must run before any of these properties is set, because the
            // change callback writes straight into mainButton, mainButtonText and the side buttons
            // that are created here.
            InitializeComponent();
            // Focus is chosen on Loaded rather than here, because the buttons must be in a live
            // visual tree before Keyboard.Focus can move to them; the IsDefaultFocusOn flags must
            // therefore be set before the control loads.
            Loaded += OnLoaded;
        }
        #endregion constructor

        #region properties

        /// <summary>
        /// Not bound in the markup: the value reaches the screen only when
        /// OnDependencyPropertyChanged copies it into the mainButtonText TextBlock inside
        /// mainButton. The registered default is "★".
        /// </summary>
        public string MainButtonText
        {
            get { return (string)GetValue(MainButtonTextProperty); }
            set { SetValue(MainButtonTextProperty, value); }
        }

        /// <summary>
        /// Side-button texts are read by the markup bindings on the side buttons, so they have no
        /// change callback; each defaults to "★".
        /// </summary>
        public string SubLeftButtonText
        {
            get { return (string)GetValue(SubLeftButtonTextProperty); }
            set { SetValue(SubLeftButtonTextProperty, value); }
        }

        public string SubMiddleButtonText
        {
            get { return (string)GetValue(SubMiddleButtonTextProperty); }
            set { SetValue(SubMiddleButtonTextProperty, value); }
        }

        public string SubRightButtonText
        {
            get { return (string)GetValue(SubRightButtonTextProperty); }
            set { SetValue(SubRightButtonTextProperty, value); }
        }

        /// <summary>
        /// The change callback maps each Visible flag to Visible or Hidden, never Collapsed, so a
        /// hidden button keeps its place and the remaining buttons do not shift. Main defaults to
        /// true and the side buttons to false.
        /// </summary>
        public bool IsMainButtonVisible
        {
            get { return (bool)GetValue(IsMainButtonVisibleProperty); }
            set { SetValue(IsMainButtonVisibleProperty, value); }
        }

        public bool IsSubLeftButtonVisible
        {
            get { return (bool)GetValue(IsSubLeftButtonVisibleProperty); }
            set { SetValue(IsSubLeftButtonVisibleProperty, value); }
        }

        public bool IsSubMiddleButtonVisible
        {
            get { return (bool)GetValue(IsSubMiddleButtonVisibleProperty); }
            set { SetValue(IsSubMiddleButtonVisibleProperty, value); }
        }

        public bool IsSubRightButtonVisible
        {
            get { return (bool)GetValue(IsSubRightButtonVisibleProperty); }
            set { SetValue(IsSubRightButtonVisibleProperty, value); }
        }

        /// <summary>
        /// The main command is assigned to mainButton.Command by the change callback, while the
        /// three side commands are bound in markup. All four default to null, which leaves that
        /// button without a command.
        /// </summary>
        public CommandExecutor MainButtonCommand
        {
            get { return (CommandExecutor)GetValue(MainButtonCommandProperty); }
            set { SetValue(MainButtonCommandProperty, value); }
        }

        public CommandExecutor SubLeftButtonCommand
        {
            get { return (CommandExecutor)GetValue(SubLeftButtonCommandProperty); }
            set { SetValue(SubLeftButtonCommandProperty, value); }
        }

        public CommandExecutor SubMiddleButtonCommand
        {
            get { return (CommandExecutor)GetValue(SubMiddleButtonCommandProperty); }
            set { SetValue(SubMiddleButtonCommandProperty, value); }
        }

        public CommandExecutor SubRightButtonCommand
        {
            get { return (CommandExecutor)GetValue(SubRightButtonCommandProperty); }
            set { SetValue(SubRightButtonCommandProperty, value); }
        }

        /// <summary>
        /// Bound to Button.IsDefault, which lets the button respond to Enter in its window. Main
        /// defaults to true and the three side buttons to false; none of these has a change
        /// callback.
        /// </summary>
        public bool IsMainButtonDefault
        {
            get { return (bool)GetValue(IsMainButtonDefaultProperty); }
            set { SetValue(IsMainButtonDefaultProperty, value); }
        }

        public bool IsSubLeftButtonDefault
        {
            get { return (bool)GetValue(IsSubLeftButtonDefaultProperty); }
            set { SetValue(IsSubLeftButtonDefaultProperty, value); }
        }

        public bool IsSubMiddleButtonDefault
        {
            get { return (bool)GetValue(IsSubMiddleButtonDefaultProperty); }
            set { SetValue(IsSubMiddleButtonDefaultProperty, value); }
        }

        public bool IsSubRightButtonDefault
        {
            get { return (bool)GetValue(IsSubRightButtonDefaultProperty); }
            set { SetValue(IsSubRightButtonDefaultProperty, value); }
        }

        /// <summary>
        /// Bound to Button.IsEnabled through the markup; all four default to true.
        /// </summary>
        public bool IsMainButtonEnable
        {
            get { return (bool)GetValue(IsMainButtonEnableProperty); }
            set { SetValue(IsMainButtonEnableProperty, value); }
        }

        public bool IsSubLeftButtonEnable
        {
            get { return (bool)GetValue(IsSubLeftButtonEnableProperty); }
            set { SetValue(IsSubLeftButtonEnableProperty, value); }
        }

        public bool IsSubMiddleButtonEnable
        {
            get { return (bool)GetValue(IsSubMiddleButtonEnableProperty); }
            set { SetValue(IsSubMiddleButtonEnableProperty, value); }
        }

        public bool IsSubRightButtonEnable
        {
            get { return (bool)GetValue(IsSubRightButtonEnableProperty); }
            set { SetValue(IsSubRightButtonEnableProperty, value); }
        }

        /// <summary>
        /// 優先可能モードのボタン
        /// </summary>
        public bool IsPriorityMode
        {
            // Defaults to true. Only a change to false does anything: the callback then restyles
            // the main button after the left side button.
            get { return (bool)GetValue(IsPriorityModeProperty); }
            set { SetValue(IsPriorityModeProperty, value); }
        }
        #endregion properties

        #region Private Members

        /// <summary>
        /// フォーカス設定 SubLeftボタン
        /// </summary>
        internal bool IsDefaultFocusOnSubLeft { get; set; }

        /// <summary>
        /// フォーカス設定 SubMiddleボタン
        /// </summary>
        internal bool IsDefaultFocusOnSubMiddle { get; set; }

        /// <summary>
        /// フォーカス設定 SubRightボタン
        /// </summary>
        internal bool IsDefaultFocusOnSubRight { get; set; }

        #endregion Private Members

        #region private methods

        /// <summary>
        /// 依存プロパティの登録を行います。
        /// </summary>
        /// <typeparam name="T">依存プロパティの型。</typeparam>
        /// <param name="propertyName">依存プロパティの名前。</param>
        /// <returns>登録された依存プロパティ。</returns>
        private static DependencyProperty RegisterDependency<T>(string propertyName)
        {
                // Each case registers one property with its own default and decides whether
                // OnDependencyPropertyChanged is attached. A name without its own case falls to
                // the default branch, which gets default(T) and no callback. The names must equal
                // the CLR property names, because the callback identifies the changed property by
                // comparing e.Property.Name strings.
                switch (propertyName)
                {
                    // The callback is attached here because mainButtonText is filled only in code,
                    // never by a binding.
                    case "MainButtonText":
                        return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonFooter),
                            new FrameworkPropertyMetadata(
                                "★",
                                OnDependencyPropertyChanged
                                )
                            );
                    // No callback: the markup binding carries this text to the left side button.
                    case "SubLeftButtonText":
                        return DependencyProperty.Register(
                        propertyName,
                        typeof(T),
                        typeof(CommonFooter),
                        new FrameworkPropertyMetadata(
                            "★"
                            )
                        );
                    case "SubRightButtonText":
                            return DependencyProperty.Register(
                        propertyName,
                        typeof(T),
                        typeof(CommonFooter),
                        new FrameworkPropertyMetadata(
                            "★"
                            )
                        );
                    case "SubMiddleButtonText":
                        return DependencyProperty.Register(
                        propertyName,
                        typeof(T),
                        typeof(CommonFooter),
                        new FrameworkPropertyMetadata(
                            "★"
                            )
                        );
                    // The main button starts visible, and it has a callback because its Visibility
                    // is set only in code.
                    case "IsMainButtonVisible":
                            return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonFooter),
                            new FrameworkPropertyMetadata(
                                true,
                                OnDependencyPropertyChanged
                                )
                            );
                    // The side buttons default to false; each has a callback that turns the flag
                    // into Visible or Hidden.
                    case "IsSubLeftButtonVisible":
                            return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonFooter),
                            new FrameworkPropertyMetadata(
                                false,
                                OnDependencyPropertyChanged
                                )
                            );
                    case "IsSubRightButtonVisible":
                            return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonFooter),
                            new FrameworkPropertyMetadata(
                                false,
                                OnDependencyPropertyChanged
                                )
                            );
                    case "IsSubMiddleButtonVisible":
                            return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonFooter),
                            new FrameworkPropertyMetadata(
                                false,
                                OnDependencyPropertyChanged
                                )
                            );
                    // For CommandExecutor, default(T) is null; the callback copies each new value
                    // onto mainButton.Command.
                    case "MainButtonCommand":
                            return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonFooter),
                            new FrameworkPropertyMetadata(
                                default(T),
                                OnDependencyPropertyChanged
                                )
                            );
                    // No callback: the side commands travel through the markup bindings.
                    case "SubLeftButtonCommand":
                        return DependencyProperty.Register(
                        propertyName,
                        typeof(T),
                        typeof(CommonFooter),
                        new FrameworkPropertyMetadata(
                            default(T)
                            )
                        );
                    case "SubRightButtonCommand":
                        return DependencyProperty.Register(
                        propertyName,
                        typeof(T),
                        typeof(CommonFooter),
                        new FrameworkPropertyMetadata(
                            default(T)
                            )
                        );
                    case "SubMiddleButtonCommand":
                        return DependencyProperty.Register(
                        propertyName,
                        typeof(T),
                        typeof(CommonFooter),
                        new FrameworkPropertyMetadata(
                            default(T)
                            )
                        );
                    // A default of true makes the main button the Enter button unless a caller
                    // clears it.
                    case "IsMainButtonDefault":
                        return DependencyProperty.Register(
                        propertyName,
                        typeof(T),
                        typeof(CommonFooter),
                        new FrameworkPropertyMetadata(
                            true
                            )
                        );
                    case "IsSubLeftButtonDefault":
                        return DependencyProperty.Register(
                        propertyName,
                        typeof(T),
                        typeof(CommonFooter),
                        new FrameworkPropertyMetadata(
                            false
                            )
                        );
                    case "IsSubRightButtonDefault":
                        return DependencyProperty.Register(
                        propertyName,
                        typeof(T),
                        typeof(CommonFooter),
                        new FrameworkPropertyMetadata(
                            false
                            )
                        );
                    case "IsSubMiddleButtonDefault":
                        return DependencyProperty.Register(
                        propertyName,
                        typeof(T),
                        typeof(CommonFooter),
                        new FrameworkPropertyMetadata(
                            false
                            )
                        );
                    // The enabled flags need no callback because the markup binds them directly to
                    // IsEnabled.
                    case "IsMainButtonEnable":
                        return DependencyProperty.Register(
                        propertyName,
                        typeof(T),
                        typeof(CommonFooter),
                        new FrameworkPropertyMetadata(
                            true
                            )
                        );
                    case "IsSubLeftButtonEnable":
                        return DependencyProperty.Register(
                        propertyName,
                        typeof(T),
                        typeof(CommonFooter),
                        new FrameworkPropertyMetadata(
                            true
                            )
                        );
                    case "IsSubRightButtonEnable":
                        return DependencyProperty.Register(
                        propertyName,
                        typeof(T),
                        typeof(CommonFooter),
                        new FrameworkPropertyMetadata(
                            true
                            )
                        );
                    case "IsSubMiddleButtonEnable":
                        return DependencyProperty.Register(
                        propertyName,
                        typeof(T),
                        typeof(CommonFooter),
                        new FrameworkPropertyMetadata(
                            true
                            )
                        );
                    // The callback fires only when the value changes, so a restyle happens only on
                    // a change to false; with the default true, nothing is applied at startup.
                    case "IsPriorityMode":
                        return DependencyProperty.Register(
                        propertyName,
                        typeof(T),
                        typeof(CommonFooter),
                        new FrameworkPropertyMetadata(
                            true,
                            OnDependencyPropertyChanged
                            )
                        );
                    // Any name without its own case is registered with default(T) and no change
                    // callback.
                    default:
                        return DependencyProperty.Register(
                        propertyName,
                        typeof(T),
                        typeof(CommonFooter),
                        new FrameworkPropertyMetadata(
                            default(T)
                            )
                        );
             
                } 
        }
        /// <summary>
        /// 依存プロパティが変更されたときのイベントハンドラ。
        /// </summary>
        /// <param name="obj">依存オブジェクト。</param>
        /// <param name="e">依存プロパティが変更されたときに発生したイベントの情報が格納されている EventArgs。</param>
        private static void OnDependencyPropertyChanged(
            DependencyObject obj,
            DependencyPropertyChangedEventArgs e
            )
        {
    
            // One static handler serves every property registered with this callback. The type
            // test picks the footer instance, and each if compares the changed property's name, so
            // exactly one branch acts per change. Values are read back through the CLR getters,
            // which already return the new value.
            if (obj is CommonFooter footer)
            { // 各種プロパティに値が更新されたらViewに反映を行います。
                if (e.Property.Name == "MainButtonText")
                {
                    footer.mainButtonText.Text = footer.MainButtonText;
                }
                // Assigned here rather than bound, so a Command set directly on mainButton
                // elsewhere is replaced the next time MainButtonCommand changes.
                if (e.Property.Name == "MainButtonCommand")
                {
                    footer.mainButton.Command = footer.MainButtonCommand;
                }
                // Hidden keeps the main button's Auto column at its width, so the side-button
                // panel stays the same size.
                if (e.Property.Name == "IsMainButtonVisible")
                {
                    footer.mainButton.Visibility = footer.IsMainButtonVisible ? Visibility.Visible : Visibility.Hidden;
                }
                if (e.Property.Name == "IsSubLeftButtonVisible")
                {
                    footer.subLeftButton.Visibility = footer.IsSubLeftButtonVisible ? Visibility.Visible : Visibility.Hidden;
                }
                if (e.Property.Name == "IsSubRightButtonVisible")
                {
                    footer.subRightButton.Visibility = footer.IsSubRightButtonVisible ? Visibility.Visible : Visibility.Hidden;
                }
                if (e.Property.Name == "IsSubMiddleButtonVisible")
                {
                    footer.subMiddleButton.Visibility = footer.IsSubMiddleButtonVisible ? Visibility.Visible : Visibility.Hidden;
                    footer.subMiddleButton.Visibility = footer.IsSubMiddleButtonVisible ? Visibility.Visible : Visibility.Hidden;
                }
                if (e.Property.Name == "IsPriorityMode")
                {//優先可能モードでない場合
                    // Only the non-priority case is handled: the main button takes the left side
                    // button's Background, BorderBrush, Template and Foreground so that it looks
                    // like a side button. No branch restores the earlier look when the value
                    // returns to true.
                    if (!footer.IsPriorityMode)
                    {
                        // The values are copied once, at the moment of the change, so later
                        // changes to subLeftButton's brushes or template do not reach the main
                        // button.
                        footer.mainButton.Background = footer.subLeftButton.Background;
                        footer.mainButton.BorderBrush = footer.subLeftButton.BorderBrush;
                        footer.mainButton.Template = footer.subLeftButton.Template;
                        footer.mainButton.Foreground = footer.subLeftButton.Foreground;
                    }
                }

            }
        }
        #endregion

        #region event callback

        /// <summary>
        /// Applies the focus flags once per load in the fixed order main, left, middle, right and
        /// stops at the first true one. IsDefaultFocusOnMain starts true, so a side flag takes
        /// effect only if the main flag is set to false before Loaded. If all four flags are false,
        /// focus is left where it was.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // デフォルトフォーカスが設定されるボタンを一つだけ　以下の優先順位で設定
            if (IsDefaultFocusOnMain)
            {
                Keyboard.Focus(mainButton);
            }
            else if (IsDefaultFocusOnSubLeft)
            {
                Keyboard.Focus(subLeftButton);
            }
            else if (IsDefaultFocusOnSubMiddle)
            {
                Keyboard.Focus(subMiddleButton);
            }
            else if (IsDefaultFocusOnSubRight)
            {
                Keyboard.Focus(subRightButton);
            }
        }
        #endregion event callback

        #region dependency properties

        /// <summary>
        /// The registrations sit at the end of the class. Static field initializers run in textual
        /// order and each one only calls the static RegisterDependency, so their place after the
        /// members that use them does not matter. Each string must match both the CLR property name
        /// and a case in the switch.
        /// </summary>
        public static readonly DependencyProperty MainButtonTextProperty = RegisterDependency<string>("MainButtonText");
        public static readonly DependencyProperty SubLeftButtonTextProperty = RegisterDependency<string>("SubLeftButtonText");
        public static readonly DependencyProperty SubMiddleButtonTextProperty = RegisterDependency<string>("SubMiddleButtonText");
        public static readonly DependencyProperty SubRightButtonTextProperty = RegisterDependency<string>("SubRightButtonText");
        public static readonly DependencyProperty IsMainButtonVisibleProperty = RegisterDependency<bool>("IsMainButtonVisible");
        public static readonly DependencyProperty IsSubLeftButtonVisibleProperty = RegisterDependency<bool>("IsSubLeftButtonVisible");
        public static readonly DependencyProperty IsSubMiddleButtonVisibleProperty = RegisterDependency<bool>("IsSubMiddleButtonVisible");
        public static readonly DependencyProperty IsSubRightButtonVisibleProperty = RegisterDependency<bool>("IsSubRightButtonVisible");
        public static readonly DependencyProperty MainButtonCommandProperty = RegisterDependency<CommandExecutor>("MainButtonCommand");
        public static readonly DependencyProperty SubLeftButtonCommandProperty = RegisterDependency<CommandExecutor>("SubLeftButtonCommand");
        public static readonly DependencyProperty SubMiddleButtonCommandProperty = RegisterDependency<CommandExecutor>("SubMiddleButtonCommand");
        public static readonly DependencyProperty SubRightButtonCommandProperty = RegisterDependency<CommandExecutor>("SubRightButtonCommand");
        public static readonly DependencyProperty IsMainButtonDefaultProperty = RegisterDependency<bool>("IsMainButtonDefault");
        public static readonly DependencyProperty IsSubLeftButtonDefaultProperty = RegisterDependency<bool>("IsSubLeftButtonDefault");
        public static readonly DependencyProperty IsSubMiddleButtonDefaultProperty = RegisterDependency<bool>("IsSubMiddleButtonDefault");
        public static readonly DependencyProperty IsSubRightButtonDefaultProperty = RegisterDependency<bool>("IsSubRightButtonDefault");
        public static readonly DependencyProperty IsMainButtonEnableProperty = RegisterDependency<bool>("IsMainButtonEnable");
        public static readonly DependencyProperty IsSubLeftButtonEnableProperty = RegisterDependency<bool>("IsSubLeftButtonEnable");
        public static readonly DependencyProperty IsSubMiddleButtonEnableProperty = RegisterDependency<bool>("IsSubMiddleButtonEnable");
        public static readonly DependencyProperty IsSubRightButtonEnableProperty = RegisterDependency<bool>("IsSubRightButtonEnable");
        public static readonly DependencyProperty IsPriorityModeProperty = RegisterDependency<bool>("IsPriorityMode");

        #endregion dependency properties
    }
}
#pragma warning restore CS0618
