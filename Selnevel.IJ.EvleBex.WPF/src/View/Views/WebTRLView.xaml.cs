/*
 * Only loads its XAML; the screen has no code-behind logic.
 */
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// WebTRLView.xaml の相互作用ロジック
    /// </summary>
    public partial class WebTRLView : UserControl
    {
        public WebTRLView()
        {
            InitializeComponent();
        }
    }
}
