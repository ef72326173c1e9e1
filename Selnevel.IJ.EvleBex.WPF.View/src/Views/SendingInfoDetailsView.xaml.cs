/*
 * Code-behind for a user control whose content is declared wholly in XAML.
 */
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// SendingInfoDetailsView.xaml の相互作用ロジック
    /// </summary>
    public partial class SendingInfoDetailsView : UserControl
    {
        public SendingInfoDetailsView()
        {
            InitializeComponent();
        }
    }
}
