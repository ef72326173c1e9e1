/*
 * Code-behind for the popup shown when the address search finds a printer that is not supported;
 * it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews {
    /// <summary>
    /// IPSearchFailUnsupportPopupView.xaml の相互作用ロジック
    /// </summary>
    public partial class IPSearchFailUnsupportPopupView : UserControl {
        public IPSearchFailUnsupportPopupView() {
            this.InitializeComponent();
        }
    }
}
