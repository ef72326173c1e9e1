/*
 * Has no logic of its own; the screen's content and behaviour come from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// WebTRLWithBackButtonView.xaml 的交互逻辑
    /// </summary>
    public partial class WebTRLWithBackButtonView : UserControl
    {
        public WebTRLWithBackButtonView()
        {
            InitializeComponent();
        }
    }
}
