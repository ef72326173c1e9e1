/*
 * Interface-choice screen for wireless connection; like the other choice screens, it derives from
 * DirectionFocusUserControl and only loads its XAML.
 */
using Selnevel.IJ.Common.View.Views;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// SelectIFForWirelessView.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectIFForWirelessView : DirectionFocusUserControl
    {
        public SelectIFForWirelessView()
        {
            InitializeComponent();
        }
    }
}
