/*
 * Lays out a description area above a content area: a DockPanel docks a non-focusable TextBox at
 * the top and fills the space below with a Grid that receives the Layout element. One shared
 * change callback copies changes to Discription and Layout into those two children. On Loaded, the
 * TextBox height is fixed from the line height measured at that moment and from the internal
 * line-count settings. Those settings are read only once, so they must be set before Loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace Selnevel.IJ.Common.View.Views
{
    /// <summary>
    /// 解説文エリアと挿入レイアウトを持つ共通レイアウト
    /// </summary>
    [ContentProperty("Layout")]
    public class CommonLayout : CommonControlBase
    {
        #region fields

        /// <summary>
        /// The Grid is added to the DockPanel after the TextBox, so as the last child it fills all
        /// the space below the text area (DockPanel's LastChildFill defaults to true).
        /// </summary>
        private readonly DockPanel dockPanel = new DockPanel();
        private readonly TextBox textBox = new TextBox();
        private readonly Grid grid = new Grid();

        #endregion fields

        #region constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommonLayout()
        {
            /* 「 TextBox[解説文エリア] 」と「 Grid[Layout挿入エリア] 」のレイアウト制御 */
            // DockPanelのChildrenにTextBoxとGridを格納し、
            // 「 DockPanelにTextBoxを「 Top」で設定する 」ことで[解説文エリア]の解説文と依存プロパティ(Layout)からの挿入Layoutを整理している。

            // 「DockPanelのChildrenにGridが格納され、GridにLayoutが挿入される」のと
            // Gridを使わずに直に「DockPanelのChildrenにLayoutが格納される」のは別物

            // レイアウト全体の余白
            dockPanel.Margin = new Thickness(100, 0, 100, 20);
            AddChild(dockPanel);

            // TextBox[解説文エリア]をレイアウトの上部へ
            DockPanel.SetDock(textBox, Dock.Top);
            // TextBoxの背景を透明化
            textBox.Background = new SolidColorBrush(Colors.Transparent);
            // ヒットテストの対象とする
            textBox.IsHitTestVisible = true;
            // 矢印カーソル
            textBox.Cursor = Cursors.Arrow;
            // 罫線[0] 
            textBox.BorderThickness = new Thickness(0);
            // テキストを折り返して表示する
            textBox.TextWrapping = TextWrapping.Wrap;
            // フォーカス外
            textBox.Focusable = false;
            // 表示領域を超えた場合は縦スクロールバーを表示
            textBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            // 右クリックメニューを表示しない
            textBox.ContextMenu = null;

            // DockPanel の Childrenに Visual要素を追加　DockのTopで上部に表示される

            // TextBox[解説文エリア]の要素をDockPanelに追加する
            dockPanel.Children.Add(textBox);
            // Layout挿入用のGridエリア
            dockPanel.Children.Add(grid);

            // Sizing waits for Loaded, when the TextBox has been measured and LineCount and
            // ViewportHeight carry real values.
            Loaded += CommonLayout_Loaded;
        }

        #endregion constructor

        #region properties

        /// <summary>
        /// 解説文部分
        /// </summary>
        public string Discription
        {
            get { return (string)GetValue(DiscriptionProperty); }
            set { SetValue(DiscriptionProperty, value); }
        }
        /// <summary>
        /// VMプロパティから挿入される部分 Xamlコントロールのみ記載可能
        /// </summary>
        public UIElement Layout
        {
            // [ContentProperty("Layout")] means an element written inside this control in XAML
            // becomes this value.
            get { return (UIElement)GetValue(LayoutProperty); }
            set { SetValue(LayoutProperty, value); }
        }
        /// <summary>
        /// 解説文表示行数の設定
        /// </summary>
        internal int DiscriptionAreaLineNum { get; set; } = 3;
        /// <summary>
        /// 解説文表示形式の行数設定
        /// </summary>
        internal int DiscriptionAreaMinLineNum { get; set; } = 0;
        /// <summary>
        /// 解説文表示形式の行数設定 
        /// </summary>
        internal int DiscriptionAreaMaxLineNum { get; set; } = 0;
        /// <summary>
        /// 解説文のボタンレイアウト判別用 標準40
        /// </summary>
        internal int DiscriptionButtonMargin { get; set; } = 40;
        /// <summary>
        /// 解説文の文字サイズ標準18
        /// </summary>
        internal int DiscriptionFontSize { get; set; } = 18;

        #endregion properties

        #region private methods

        /// <summary>
        /// 依存プロパティの登録を行います。
        /// </summary>
        /// <typeparam name="T">依存プロパティの型。</typeparam>
        /// <param name="propertyName">依存プロパティの名前。</param>
        /// <returns>登録された依存プロパティ。</returns>
        private static DependencyProperty RegisterDependency<T>(string propertyName)
        {
            // 依存プロパティのメタデータを作成します。
            var metadata = new FrameworkPropertyMetadata(
                default(T),
                OnDependencyPropertyChanged
                );

            // 依存プロパティを生成
            return DependencyProperty.Register(
                propertyName,
                typeof(T),
                typeof(CommonLayout),
                metadata);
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

            // The type test picks the instance, and each branch matches the changed property by
            // name, so the registered names must equal the CLR property names.
            if (obj is CommonLayout header)
            { // 各種プロパティに値が更新されたらViewに反映を行います。
                // 「解説文」に当てはまるVMプロパティのEvent
                if (e.Property.Name == "Discription")
                {
                    // Only the text is replaced; the TextBox height fixed on Loaded is not
                    // recomputed when Discription changes later.
                    header.textBox.Text = header.Discription;
                }
                // 「 Layout」に当てはまるVMプロパティのEvent
                if (e.Property.Name == "Layout")
                {
                    // The previous element is removed and the new one, if any, takes its place.
                    if (e.OldValue is UIElement oldLayout)
                    {
                        header.grid.Children.Remove(oldLayout);
                    }
                    if (e.NewValue is UIElement newLayout)
                    {
                        header.grid.Children.Add(newLayout);
                    }
                }
            }
        }
        #endregion private methods

        #region event callback

        /// <summary>
        /// DiscriptionArea領域のカスタマイズ記載領域
        /// </summary>
        /// <remarks>
        /// <para> 設定項目一覧と初期値</para>
        /// <para> - DiscriptionFontSize:18</para>
        /// <para> - DiscriptionButtonMargin:40</para>
        /// <para> - DiscriptionAreaLineNum:3</para>
        /// <para> - DiscriptionAreaMinLineNum:0</para>
        /// <para> - DiscriptionAreaMaxLineNum:0</para>
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommonLayout_Loaded(object sender, RoutedEventArgs e)
        {
            //[設定項目]
            textBox.FontSize = DiscriptionFontSize;
            textBox.UpdateLayout();

            //[pram定義]
            int DiscriptionAreaTextLineCount = textBox.LineCount;
            // Height of one text line: the viewport height divided by the wrapped line count at
            // load. For example, a 72-pixel viewport holding 3 lines gives 24.
            double DiscriptionAreaTextHeight = textBox.ViewportHeight / DiscriptionAreaTextLineCount;

            //[解説文の設定]
            textBox.Margin = new Thickness(0, 0, 0, DiscriptionButtonMargin);

            // 表示領域と実際の高さの差分
            double DiscriptionAreaTextHeightGap = 0;
            // The gap is the part of the TextBox outside its text viewport, such as border and
            // padding. For example, ActualHeight 76 with a 72-pixel viewport gives 4, which is
            // added to every computed height so that the whole lines fit.
            if (textBox.ActualHeight != textBox.ViewportHeight)
            {
                DiscriptionAreaTextHeightGap = textBox.ActualHeight - textBox.ViewportHeight;
            }
            //[解説文行数 min行数が優先される] 
            if (DiscriptionAreaMinLineNum != 0)
            {
                // Min and max are applied independently, each only when its setting is non-zero.
                // With 24 per line, a gap of 4 and a minimum of 2 lines, MinHeight becomes 52.
                textBox.MinHeight = (DiscriptionAreaTextHeight * DiscriptionAreaMinLineNum) + DiscriptionAreaTextHeightGap;
            }
            if (DiscriptionAreaMaxLineNum != 0)
            {
                textBox.MaxHeight = (DiscriptionAreaTextHeight * DiscriptionAreaMaxLineNum) + DiscriptionAreaTextHeightGap;
            }
            //[解説文行数]
            if ((textBox.MinHeight == 0) & (textBox.MaxHeight == double.PositiveInfinity))
            {
                // The fixed line count is used only when MinHeight and MaxHeight are still at
                // WPF's defaults of 0 and PositiveInfinity. With the default of 3 lines, 24 per
                // line and a gap of 4, Height becomes 76; a line count of 0 collapses the area to
                // height 0.
                if (DiscriptionAreaLineNum != 0)
                {
                    textBox.Height = (DiscriptionAreaTextHeight * DiscriptionAreaLineNum) + DiscriptionAreaTextHeightGap;
                }
                else
                {
                    textBox.Height = 0;
                }
            }
        }
        #endregion event callback

        #region dependency properties

        /// <summary>
        /// Both properties use the shared helper, so each defaults to default(T), which is null for
        /// both, and each carries the change callback.
        /// </summary>
        public static readonly DependencyProperty DiscriptionProperty = RegisterDependency<string>("Discription");
        public static readonly DependencyProperty LayoutProperty = RegisterDependency<UIElement>("Layout");

        #endregion dependency properties
    }
}
