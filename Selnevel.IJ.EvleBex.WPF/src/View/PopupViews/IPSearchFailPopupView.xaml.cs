/*
 * Code-behind for the popup shown when the network address search fails; it only loads its XAML
 * layout.
 */
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews {
    /// <summary>
    /// IPSearchFailPopupView.xaml の相互作用ロジック
    /// </summary>
    public partial class IPSearchFailPopupView : UserControl {
        public IPSearchFailPopupView() {
            this.InitializeComponent();
        }
    }
}
