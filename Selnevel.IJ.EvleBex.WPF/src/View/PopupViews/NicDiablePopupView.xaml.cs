/*
 * Code-behind for the popup about a disabled network adapter; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews {
    /// <summary>
    /// Interaction logic for NicDiablePopupView.xaml
    /// </summary>
    public partial class NicDiablePopupView : UserControl {
        public NicDiablePopupView() {
            this.InitializeComponent();
        }
    }
}
