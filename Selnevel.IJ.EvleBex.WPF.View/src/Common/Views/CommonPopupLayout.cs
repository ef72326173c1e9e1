/*
 * Builds one reusable pop-up frame in code: a shadowed rounded border holding a title, a
 * collapsible rule, a scrolling description, a caller-supplied content element and a sub/main
 * button pair. Public dependency properties are the input side, and one shared change callback
 * copies each new value onto the matching private element, so nothing updates until a property
 * actually changes. The internal tuning properties are different: they are read once in the Loaded
 * handler, which sizes the description to a set number of lines, equalises or widens the buttons,
 * places keyboard focus and picks the default button. Callers must set those internal values
 * before the control loads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.Common.View.Views
{
    /// <summary>
    /// CommonPopupLayout
    /// </summary>
    [ContentProperty("Layout")]
    public class CommonPopupLayout : DirectionFocusUserControl
    {
        /// <summary>
        /// PopupTitleAreaLineNum
        /// </summary>
        internal int PopupTitleAreaLineNum { get; set; } = 1;

        /// <summary>
        /// IsDefaultFocusOnSub
        /// </summary>
        internal bool IsDefaultFocusOnSub { get; set; }

        /// <summary>
        /// IsDefaultFocusOnMain
        /// </summary>
        internal bool IsDefaultFocusOnMain { get; set; } = true;

        /// <summary>
        /// PopupTitleButtomMargin
        /// </summary>
        internal int PopupTitleButtomMargin { get; set; } = 20;

        /// <summary>
        /// PopupDiscriptionAreaLineNum
        /// </summary>
        internal int PopupDiscriptionAreaLineNum { get; set; } = 3;

        /// <summary>
        /// PopupDiscriptionButtomMargin
        /// </summary>
        internal int PopupDiscriptionButtomMargin { get; set; } = 20;

        /// <summary>
        /// PopupDiscripntionFontSize
        /// </summary>
        internal int PopupDiscripntionFontSize { get; set; } = 18;

        /// <summary>
        /// IsMainButtonDefault
        /// </summary>
        internal bool IsMainButtonDefault { get; set; } = true;

        /// <summary>
        /// IsSubButtonDefault
        /// </summary>
        internal bool IsSubButtonDefault { get; set; }

        /// <summary>
        /// uiTitle
        /// </summary>
        private readonly AreaSpecificationTextBlock uiTitle = new AreaSpecificationTextBlock();

        /// <summary>
        /// uiRedLine
        /// </summary>
        private readonly Grid uiRedLine = new Grid();

        /// <summary>
        /// uiDiscription
        /// </summary>
        private readonly TextBox uiDiscription = new TextBox();

        /// <summary>
        /// uiSubButton
        /// </summary>
        private readonly Button uiSubButton = new Button();

        /// <summary>
        /// uiMainButton
        /// </summary>
        private readonly Button uiMainButton = new Button();

        /// <summary>
        /// uiSubButtonText
        /// </summary>
        private readonly TextBlock uiSubButtonText = new TextBlock();

        /// <summary>
        /// uiMainButtonText
        /// </summary>
        private readonly TextBlock uiMainButtonText = new TextBlock();

        /// <summary>
        /// uiLayout
        /// </summary>
        private readonly Grid uiLayout = new Grid();

        /// <summary>
        /// TitleProperty
        /// </summary>
        public static readonly DependencyProperty TitleProperty = RegisterDependency<string>("Title");

        /// <summary>
        /// IsRedLineVisibleProperty
        /// </summary>
        public static readonly DependencyProperty IsRedLineVisibleProperty = RegisterDependency<bool>("IsRedLineVisible");

        /// <summary>
        /// DiscriptionProperty
        /// </summary>
        public static readonly DependencyProperty DiscriptionProperty = RegisterDependency<string>("Discription");

        /// <summary>
        /// MainButtonTextProperty
        /// </summary>
        public static readonly DependencyProperty MainButtonTextProperty = RegisterDependency<string>("MainButtonText");

        /// <summary>
        /// SubButtonTextProperty
        /// </summary>
        public static readonly DependencyProperty SubButtonTextProperty = RegisterDependency<string>("SubButtonText");

        /// <summary>
        /// IsMainButtonVisibleProperty
        /// </summary>
        public static readonly DependencyProperty IsMainButtonVisibleProperty = RegisterDependency<bool>("IsMainButtonVisible");

        /// <summary>
        /// IsSubButtonVisibleProperty
        /// </summary>
        public static readonly DependencyProperty IsSubButtonVisibleProperty = RegisterDependency<bool>("IsSubButtonVisible");

        /// <summary>
        /// MainButtonCommandProperty
        /// </summary>
        public static readonly DependencyProperty MainButtonCommandProperty = RegisterDependency<CommandExecutor>("MainButtonCommand");

        /// <summary>
        /// SubButtonCommandProperty
        /// </summary>
        public static readonly DependencyProperty SubButtonCommandProperty = RegisterDependency<CommandExecutor>("SubButtonCommand");

        /// <summary>
        /// IsMainButtonEnableProperty
        /// </summary>
        public static readonly DependencyProperty IsMainButtonEnableProperty = RegisterDependency<bool>("IsMainButtonEnable");

        /// <summary>
        /// IsSubButtonEnableProperty
        /// </summary>
        public static readonly DependencyProperty IsSubButtonEnableProperty = RegisterDependency<bool>("IsSubButtonEnable");

        /// <summary>
        /// IsPriorityModeProperty
        /// </summary>
        public static readonly DependencyProperty IsPriorityModeProperty = RegisterDependency<bool>("IsPriorityMode");

        /// <summary>
        /// LayoutProperty
        /// </summary>
        public static readonly DependencyProperty LayoutProperty = RegisterDependency<UIElement>("Layout");

        /// <summary>
        /// IsCheckingPasswordProperty
        /// </summary>
        public static readonly DependencyProperty IsCheckingPasswordProperty = RegisterDependency<bool>("IsCheckingPassword");

        /// <summary>
        /// CommonPopupLayout
        /// </summary>
        public CommonPopupLayout()
        {
            // The tree built here is Border, then DockPanel, then title panel, button panel and
            // content grid; only the Border is handed to the control itself at the end.
            var baseBorder = new Border()
            {
                CornerRadius = new CornerRadius(8),
                Background = new SolidColorBrush(Colors.White)
            };

            var dropShadow = new DropShadowEffect()
            {
                BlurRadius = 12,
                Color = Colors.Black,
                Opacity = 0.16
            };
            baseBorder.Effect = dropShadow;

            // The 80 and 32 margins give fixed side and top/bottom padding inside the border for
            // every pop-up that uses this layout.
            var uiMainPanel = new DockPanel()
            {
                Margin = new Thickness(80d, 32d, 80d, 32d)
            };
            baseBorder.Child = uiMainPanel;

            var uiTitlePanel = new StackPanel();
            // Docking at the top and giving tab index 1 makes the title block come first in both
            // layout and Tab order, ahead of the content grid at 2 and the buttons at 3.
            DockPanel.SetDock(uiTitlePanel, Dock.Top);
            KeyboardNavigation.SetTabIndex(uiTitlePanel, 1);
            // The change callback does not run for a property's registered default, so the text
            // written here must equal the Title default for element and property to agree before
            // the first set.
            uiTitle.Text = "★";
            uiTitle.FontSize = 24;
            uiTitle.FontWeight = FontWeights.Bold;

            uiRedLine.Height = 2d;
            uiRedLine.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#D20000");
            // Collapsed matches the false default of IsRedLineVisible; the callback only reveals
            // the rule after that property is set to true.
            uiRedLine.Visibility = Visibility.Collapsed;
            uiRedLine.Margin = new Thickness(0d, 0d, 0d, 20d);

            // Set to the same value as the Discription default for the same reason as the title:
            // the callback never runs for the default itself.
            uiDiscription.Text = "★";
            uiDiscription.Background = new SolidColorBrush(Colors.Transparent);
            // Hit testing stays on while Focusable is off, so the mouse can still scroll the text
            // but keyboard focus, and with it typed input, never lands in the box.
            uiDiscription.IsHitTestVisible = true;
            uiDiscription.Cursor = Cursors.Arrow;
            uiDiscription.BorderThickness = new Thickness(0);
            uiDiscription.TextWrapping = TextWrapping.Wrap;
            uiDiscription.Focusable = false;
            // Needed because Loaded later fixes the box height to a set number of lines; longer
            // text then scrolls instead of pushing the buttons down.
            uiDiscription.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            uiDiscription.ContextMenu = null;
            uiTitlePanel.Children.Add(uiTitle);
            uiTitlePanel.Children.Add(uiRedLine);
            uiTitlePanel.Children.Add(uiDiscription);

            var uiButtonPanel = new StackPanel()
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Center
            };
            DockPanel.SetDock(uiButtonPanel, Dock.Bottom);
            // Tab index 3 puts the buttons last in Tab order even though the panel is added to the
            // DockPanel before the content grid.
            KeyboardNavigation.SetTabIndex(uiButtonPanel, 3);
            uiSubButtonText.Text = "★";
            uiSubButtonText.Margin = new Thickness(12, 0, 12, 0);
            uiSubButton.Content = uiSubButtonText;
            // FindResource throws if the template key cannot be resolved from this control's
            // resource lookup path, so the constructor fails when that resource is absent.
            uiSubButton.Template = (ControlTemplate)FindResource(
                                    "Win10SubButtonControlTemplate");
            // The PreviewKeyDown handler comes from the DirectionFocusUserControl base class and
            // is attached to both buttons so they share the same key handling.
            uiSubButton.PreviewKeyDown += DirectionFocusHorizontal;

            uiMainButtonText.Text = "★";
            uiMainButtonText.Margin = new Thickness(12, 0, 12, 0);
            uiMainButton.Content = uiMainButtonText;
            // Only the main button gets a left margin because it is added after the sub button,
            // leaving a 20-pixel gap between the pair.
            uiMainButton.Margin = new Thickness(20, 0, 0, 0);
            uiMainButton.Template = (ControlTemplate)FindResource(
                                    "Win10MainButtonControlTemplate");
            // These brushes are the main button's own look; IsPriorityMode set to false later
            // replaces this Background with the sub button's.
            uiMainButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF9839");
            uiMainButton.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF9839");
            uiMainButton.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#2B180C");
            uiMainButton.PreviewKeyDown += DirectionFocusHorizontal;

            // Adding the sub button first places it on the left and the main button on the right
            // in the horizontal panel.
            uiButtonPanel.Children.Add(uiSubButton);
            uiButtonPanel.Children.Add(uiMainButton);
            // Contained keeps arrow-key focus movement inside the button panel, so arrows move
            // between the two buttons and never leave the panel.
            KeyboardNavigation.SetDirectionalNavigation(uiButtonPanel, KeyboardNavigationMode.Contained);

            KeyboardNavigation.SetTabIndex(uiLayout, 2);
            uiLayout.Margin = new Thickness(0d, 0d, 0d, 20d);

            // The order of these adds matters: DockPanel fills its remaining space with the last
            // child, so uiLayout must come last to take the area between title and buttons.
            uiMainPanel.Children.Add(uiTitlePanel);
            uiMainPanel.Children.Add(uiButtonPanel);
            uiMainPanel.Children.Add(uiLayout);

            // AddChild hands the finished border to the base control as its content; everything
            // above is only the element tree being prepared.
            AddChild(baseBorder);

            // Sizing, focus and default-button work waits for Loaded because it needs measured
            // sizes such as ActualWidth and ViewportHeight, which are not available while the
            // constructor runs.
            Loaded += CommonPopupLayout_Loaded;
        }

        /// <summary>
        /// Title
        /// </summary>
        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }

            set
            {
                // SetValue fires OnDependencyPropertyChanged only when the new value differs from
                // the current one, so setting the same title twice does not touch uiTitle again.
                SetValue(TitleProperty, value);
            }
        }

        /// <summary>
        /// IsRedLineVisible
        /// </summary>
        public bool IsRedLineVisible
        {
            get
            {
                return (bool)GetValue(IsRedLineVisibleProperty);
            }

            set
            {
                SetValue(IsRedLineVisibleProperty, value);
            }
        }

        /// <summary>
        /// Discription
        /// </summary>
        public string Discription
        {
            get
            {
                return (string)GetValue(DiscriptionProperty);
            }

            set
            {
                SetValue(DiscriptionProperty, value);
            }
        }

        /// <summary>
        /// MainButtonText
        /// </summary>
        public string MainButtonText
        {
            get
            {
                return (string)GetValue(MainButtonTextProperty);
            }

            set
            {
                SetValue(MainButtonTextProperty, value);
            }
        }

        /// <summary>
        /// SubButtonText
        /// </summary>
        public string SubButtonText
        {
            get
            {
                return (string)GetValue(SubButtonTextProperty);
            }

            set
            {
                SetValue(SubButtonTextProperty, value);
            }
        }

        /// <summary>
        /// IsMainButtonVisible
        /// </summary>
        public bool IsMainButtonVisible
        {
            get
            {
                return (bool)GetValue(IsMainButtonVisibleProperty);
            }

            set
            {
                SetValue(IsMainButtonVisibleProperty, value);
            }
        }

        /// <summary>
        /// IsSubButtonVisible
        /// </summary>
        public bool IsSubButtonVisible
        {
            get
            {
                return (bool)GetValue(IsSubButtonVisibleProperty);
            }

            set
            {
                SetValue(IsSubButtonVisibleProperty, value);
            }
        }

        /// <summary>
        /// MainButtonCommand
        /// </summary>
        public CommandExecutor MainButtonCommand
        {
            get
            {
                return (CommandExecutor)GetValue(MainButtonCommandProperty);
            }

            set
            {
                SetValue(MainButtonCommandProperty, value);
            }
        }

        /// <summary>
        /// SubButtonCommand
        /// </summary>
        public CommandExecutor SubButtonCommand
        {
            get
            {
                return (CommandExecutor)GetValue(SubButtonCommandProperty);
            }

            set
            {
                SetValue(SubButtonCommandProperty, value);
            }
        }

        /// <summary>
        /// IsMainButtonEnable
        /// </summary>
        public bool IsMainButtonEnable
        {
            get
            {
                return (bool)GetValue(IsMainButtonEnableProperty);
            }

            set
            {
                SetValue(IsMainButtonEnableProperty, value);
            }
        }

        /// <summary>
        /// IsSubButtonEnable
        /// </summary>
        public bool IsSubButtonEnable
        {
            get
            {
                return (bool)GetValue(IsSubButtonEnableProperty);
            }

            set
            {
                SetValue(IsSubButtonEnableProperty, value);
            }
        }

        /// <summary>
        /// IsPriorityMode
        /// </summary>
        public bool IsPriorityMode
        {
            get
            {
                return (bool)GetValue(IsPriorityModeProperty);
            }

            set
            {
                SetValue(IsPriorityModeProperty, value);
            }
        }

        /// <summary>
        /// Layout
        /// </summary>
        public UIElement Layout
        {
            get
            {
                return (UIElement)GetValue(LayoutProperty);
            }

            set
            {
                SetValue(LayoutProperty, value);
            }
        }

        /// <summary>
        /// IsCheckingPassword
        /// </summary>
        public bool IsCheckingPassword
        {
            get
            {
                return (bool)GetValue(IsCheckingPasswordProperty);
            }

            set
            {
                SetValue(IsCheckingPasswordProperty, value);
            }
        }

        /// <summary>
        /// RegisterDependency
        /// </summary>
        /// <typeparam name="T">T</typeparam>
        /// <param name="propertyName">propertyName</param>
        /// <returns>DependencyProperty</returns>
        private static DependencyProperty RegisterDependency<T>(string propertyName)
        {
            // Each case registers a property with its own default value, and that default must be
            // of type T; a wrong type would make Register throw while the class's static fields
            // are being initialised.
            switch (propertyName)
            {
                case "Title":
                    // The Title default here must stay equal to the text the constructor writes
                    // into uiTitle, since the change callback never runs for a default.
                    return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonPopupLayout),
                            new FrameworkPropertyMetadata("★", new PropertyChangedCallback(OnDependencyPropertyChanged)));
                case "IsRedLineVisible":
                    return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonPopupLayout),
                            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnDependencyPropertyChanged)));
                case "Discription":
                    return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonPopupLayout),
                            new FrameworkPropertyMetadata("★", new PropertyChangedCallback(OnDependencyPropertyChanged)));
                case "Layout":
                    // Layout starts as default(T), which for UIElement is null, so the content
                    // grid stays empty until a caller or XAML child supplies an element.
                    return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonPopupLayout),
                            new FrameworkPropertyMetadata(default(T), new PropertyChangedCallback(OnDependencyPropertyChanged)));
                case "MainButtonText":
                    return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonPopupLayout),
                            new FrameworkPropertyMetadata("★", new PropertyChangedCallback(OnDependencyPropertyChanged)));
                case "SubButtonText":
                    return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonPopupLayout),
                            new FrameworkPropertyMetadata("★", new PropertyChangedCallback(OnDependencyPropertyChanged)));
                case "IsMainButtonVisible":
                    // The true defaults for both visibility properties match the buttons being
                    // visible after construction, so the callback only has to handle hiding them.
                    return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonPopupLayout),
                            new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnDependencyPropertyChanged)));
                case "IsSubButtonVisible":
                    return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonPopupLayout),
                            new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnDependencyPropertyChanged)));
                case "MainButtonCommand":
                    return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonPopupLayout),
                            new FrameworkPropertyMetadata(default(T), new PropertyChangedCallback(OnDependencyPropertyChanged)));
                case "SubButtonCommand":
                    return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonPopupLayout),
                            new FrameworkPropertyMetadata(default(T), new PropertyChangedCallback(OnDependencyPropertyChanged)));
                case "IsMainButtonEnable":
                    // Both enable properties default to true, matching the buttons' initial state,
                    // so the callback only runs once a caller turns one off.
                    return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonPopupLayout),
                            new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnDependencyPropertyChanged)));
                case "IsSubButtonEnable":
                    return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonPopupLayout),
                            new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnDependencyPropertyChanged)));
                case "IsPriorityMode":
                    // With a true default, the first call of the callback for IsPriorityMode is
                    // always a change to false, which recolours the main button.
                    return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonPopupLayout),
                            new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnDependencyPropertyChanged)));
                case "IsCheckingPassword":
                    // False matches the buttons being enabled at construction; the callback acts
                    // only once checking starts.
                    return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonPopupLayout),
                            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnDependencyPropertyChanged)));
                default:
                    // Names without a case get no change callback, so such a property would store
                    // values without ever reaching the visual tree.
                    return DependencyProperty.Register(
                            propertyName,
                            typeof(T),
                            typeof(CommonPopupLayout),
                            new FrameworkPropertyMetadata(default(T)));
            }
        }

        /// <summary>
        /// OnDependencyPropertyChanged
        /// </summary>
        /// <param name="obj">obj</param>
        /// <param name="e">DependencyPropertyChangedEventArgs</param>
        private static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared by every property, so it first recovers the
            // instance whose property changed.
            var commonPopupLayout = obj as CommonPopupLayout;
            if (commonPopupLayout != null)
            {
                // Dispatch is by the registered name string, so each test here must match the name
                // passed to RegisterDependency exactly or that property silently does nothing.
                if (e.Property.Name == "Title")
                {
                    // Reading through the wrapper gives the same value as e.NewValue, since the
                    // callback runs after the new value has been stored.
                    commonPopupLayout.uiTitle.Text = commonPopupLayout.Title;
                }

                if (e.Property.Name == "IsRedLineVisible")
                {
                    // Collapsed rather than Hidden, so a hidden rule takes no height and the
                    // description moves up under the title.
                    commonPopupLayout.uiRedLine.Visibility = commonPopupLayout.IsRedLineVisible
                                                        ? Visibility.Visible : Visibility.Collapsed;
                }

                if (e.Property.Name == "Discription")
                {
                    commonPopupLayout.uiDiscription.Text = commonPopupLayout.Discription;
                }

                if (e.Property.Name == "Layout")
                {
                    // The new element replaces any earlier one in uiLayout, which fills the DockPanel's free
                    // space; because of ContentProperty, a child written inside this control in
                    // XAML arrives here.
                    commonPopupLayout.uiLayout.Children.Clear();
                    if (commonPopupLayout.Layout != null)
                    {
                        commonPopupLayout.uiLayout.Children.Add(commonPopupLayout.Layout);
                    }
                }

                if (e.Property.Name == "MainButtonText")
                {
                    commonPopupLayout.uiMainButtonText.Text = commonPopupLayout.MainButtonText;
                }

                if (e.Property.Name == "SubButtonText")
                {
                    commonPopupLayout.uiSubButtonText.Text = commonPopupLayout.SubButtonText;
                }

                if (e.Property.Name == "IsMainButtonVisible")
                {
                    // Collapsed frees the button's space, so with one button hidden the remaining
                    // one stays centred by the panel's centre alignment.
                    commonPopupLayout.uiMainButton.Visibility
                                        = commonPopupLayout.IsMainButtonVisible ?  Visibility.Visible : Visibility.Collapsed;
                }

                if (e.Property.Name == "IsSubButtonVisible")
                {
                    commonPopupLayout.uiSubButton.Visibility
                                        = commonPopupLayout.IsSubButtonVisible ? Visibility.Visible : Visibility.Collapsed;
                }

                if (e.Property.Name == "MainButtonCommand")
                {
                    // The command is passed straight to the button; a null value leaves the button
                    // with no command.
                    commonPopupLayout.uiMainButton.Command = commonPopupLayout.MainButtonCommand;
                }

                if (e.Property.Name == "SubButtonCommand")
                {
                    commonPopupLayout.uiSubButton.Command = commonPopupLayout.SubButtonCommand;
                }

                if (e.Property.Name == "IsMainButtonEnable")
                {
                    // IsEnabled is also written by the IsCheckingPassword branch, so whichever of
                    // the two properties changed last decides the button's state.
                    commonPopupLayout.uiMainButton.IsEnabled = commonPopupLayout.IsMainButtonEnable;
                }

                if (e.Property.Name == "IsSubButtonEnable")
                {
                    commonPopupLayout.uiSubButton.IsEnabled = commonPopupLayout.IsSubButtonEnable;
                }

                if (e.Property.Name == "IsPriorityMode")
                {
                    // True restores the main button's own Background; false copies whatever Background
                    // the sub button has at that moment onto the main button.
                    commonPopupLayout.uiMainButton.Background = commonPopupLayout.IsPriorityMode
                                        ? (SolidColorBrush)new BrushConverter().ConvertFrom("#FF9839")
                                        : commonPopupLayout.uiSubButton.Background;
                }

                if (e.Property.Name == "IsCheckingPassword")
                {
                    // パスワードチェック中は、ボタン押下を無効にする。
                    if (commonPopupLayout.IsCheckingPassword)
                    {
                        // Both buttons are turned off together so neither can be pressed while the
                        // check is in progress.
                        commonPopupLayout.uiMainButton.IsEnabled = false;
                        commonPopupLayout.uiSubButton.IsEnabled = false;
                    }
                    else
                    {
                        // Ending the check restores each button to its
                        // IsMainButtonEnable or IsSubButtonEnable value.
                        commonPopupLayout.uiMainButton.IsEnabled = commonPopupLayout.IsMainButtonEnable;
                        commonPopupLayout.uiSubButton.IsEnabled = commonPopupLayout.IsSubButtonEnable;
                    }
                }
            }
        }

        /// <summary>
        /// CommonPopupLayout_Loaded
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void CommonPopupLayout_Loaded(object sender, RoutedEventArgs e)
        {
            // 外部から数値変数を読み込んで変更する。
            this.uiTitle.TextAreaLineNum = this.PopupTitleAreaLineNum;
            // The internal Popup* and default/focus properties are read only in this handler, so
            // they must be set before the control loads; changing them afterwards has no effect
            // until the next Loaded.
            this.uiTitle.Margin = new Thickness(0, 0, 0, this.PopupTitleButtomMargin);

            // エリア行数が動的に変えるために、エリアの高さは動的に計算する。
            // メッセージの文字数およびエリアの文字数が予測できないので、外部から渡された行数データにより計算する。
            if (double.IsNaN(this.uiDiscription.Height))
            {
                // Height is NaN until this block first assigns it, so a later Loaded, which WPF
                // raises again when the control re-enters the tree, skips the recalculation and
                // keeps the first result.
                this.uiDiscription.FontSize = this.PopupDiscripntionFontSize;
                // The per-line height comes from the box's current layout: viewport height divided
                // by the number of wrapped lines it now shows.
                int maxLines = this.uiDiscription.LineCount;
                // Example: a viewport of 72 showing 3 lines gives a singleHeight of 24.
                double singleHeight = this.uiDiscription.ViewportHeight / maxLines;
                double marginHeight = 0;

                // 実際の高さと表示領域の高さが異なる場合は、その差分を余白として加算する。
                if ((this.uiDiscription.ActualHeight != this.uiDiscription.ViewportHeight) &&
                    (this.PopupDiscriptionAreaLineNum != 0))
                {
                    // The gap between ActualHeight and ViewportHeight covers the box's own padding
                    // and border, so the final height still fits the requested lines; e.g. 76
                    // minus 72 gives 4.
                    marginHeight = this.uiDiscription.ActualHeight - this.uiDiscription.ViewportHeight;
                }

                // Continuing the example, 24 times 3 lines plus 4 gives a Height of 76; longer
                // text then scrolls within that height.
                this.uiDiscription.Height = singleHeight * this.PopupDiscriptionAreaLineNum + marginHeight;

                // The bottom margin is applied only inside this block, so it also happens only on
                // the first load.
                this.uiDiscription.Margin = new Thickness(0, 0, 0, this.PopupDiscriptionButtomMargin);
            }

            // Buttonの文字列長さに従い、Buttonの幅を合わせる。
            if (this.uiSubButton.ActualWidth > 239 || this.uiMainButton.ActualWidth > 239)
            {
                // When either button is wider than 239, the narrower one is stretched to the wider
                // one's width; e.g. sub 300 and main 200 make the main button 300 wide.
                if (this.uiSubButton.ActualWidth > this.uiMainButton.ActualWidth)
                {
                    this.uiMainButton.Width = this.uiSubButton.ActualWidth;
                }
                else
                {
                    this.uiSubButton.Width = this.uiMainButton.ActualWidth;
                }
            }
            else if (this.uiSubButton.ActualWidth > 159 || this.uiMainButton.ActualWidth > 159)
            {
                // When the widest is between 160 and 239, both become 239; e.g. sub 180 and main
                // 120 both end at 239, and if both are 159 or narrower the natural widths are
                // kept.
                this.uiSubButton.Width = 239;
                this.uiMainButton.Width = 239;
            }

            // フォーカス制御。
            if (this.IsDefaultFocusOnMain)
            {
                // Focus on the main button takes precedence; the sub button gets focus only if
                // IsDefaultFocusOnMain is false and IsDefaultFocusOnSub is true, otherwise focus
                // is left alone.
                Keyboard.Focus(this.uiMainButton);
            }
            else if (this.IsDefaultFocusOnSub)
            {
                Keyboard.Focus(this.uiSubButton);
            }

            // デフォルトボタン設定。
            this.uiMainButton.IsDefault = this.IsMainButtonDefault;
            // IsDefault makes that button respond to Enter; both flags are copied as set, so their
            // values are up to the caller.
            this.uiSubButton.IsDefault = this.IsSubButtonDefault;
        }
    }
}
