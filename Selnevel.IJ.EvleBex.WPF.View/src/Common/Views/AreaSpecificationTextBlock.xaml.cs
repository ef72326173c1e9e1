/*
 * A TextBox styled as a text block that, once loaded, sizes itself to a set number of lines from
 * its measured line height while keeping mouse input for its scrollbar.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

namespace Selnevel.IJ.Common.View.Views
{
    /// <summary>
    /// AreaSpecificationTextBlock.xaml の相互作用ロジック
    /// </summary>
    public partial class AreaSpecificationTextBlock : TextBox
    {
        internal int TextAreaLineNum { get; set; } = 1;

        /// <summary>
        /// The constructor.
        /// </summary>
        public AreaSpecificationTextBlock()
        {
            InitializeComponent();
            // Focus is off but hit testing stays on, so the automatic vertical scrollbar still
            // responds to the mouse.
            IsHitTestVisible = true;
            Cursor = Cursors.Arrow;
            BorderThickness = new Thickness(0, 0, 0, 0);
            TextWrapping = TextWrapping.Wrap;
            Focusable = false;
            Background = new SolidColorBrush(Colors.Transparent);
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            ContextMenu = null;
            this.Loaded += AreaSpecificationTextBlock_Loaded;
        }

        internal int TextAreaMinLineNum { get; set; }

        private void AreaSpecificationTextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            // エリア高さをTextAreaLineNumの分だけ増やすやつ
            // 非整数になってることも考えられるので、
            // とりあえず、どの型にも入りそうな型で計算する
            int originTextLineCount = this.LineCount;
            // Line height is the viewport height divided by the line count, and the adjustment is
            // the height outside the viewport; e.g. a viewport of 60 with 3 lines gives 20, an
            // actual height of 64 gives 4, so two lines give a Height of 44.
            var lineHeight_2 = this.ViewportHeight / originTextLineCount;
            var fieldHeightAdjust_2 = 0d;

            if (this.ActualHeight != this.ViewportHeight)
            {
                fieldHeightAdjust_2 = this.ActualHeight - this.ViewportHeight; 
            }

            // A non-zero minimum sets only MinHeight and leaves Height free; otherwise Height is
            // fixed, and zero lines collapse it.
            if (TextAreaMinLineNum == 0)
            {
                if (TextAreaLineNum != 0)
                {
                    this.Height = (lineHeight_2 * TextAreaLineNum) + fieldHeightAdjust_2;
                }
                else
                {
                    this.Height = 0d;
                }
            }
            else
            {
                this.MinHeight = (lineHeight_2 * TextAreaMinLineNum) + fieldHeightAdjust_2;
            }
        }
    }
}
