/*
 * Code-behind that only loads this view's XAML.
 */
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// ArrivalErrorNotifyView.xaml の相互作用ロジック
    /// </summary>
    public partial class ArrivalErrorNotifyView : UserControl
    {
        public ArrivalErrorNotifyView()
        {
            InitializeComponent();
        }
    }
}
