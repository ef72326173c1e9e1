/*
 * Code-behind for the popup confirming a wired connection method; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews {
    /// <summary>
    /// WiredConfirmConnectMethodPopupView.xaml の相互作用ロジック
    /// </summary>
    public partial class WiredConfirmConnectMethodPopupView : UserControl {
        public WiredConfirmConnectMethodPopupView() {
            this.InitializeComponent();
        }
    }
}
