/*
 * Code-behind for the popup confirming a wireless connection method; it only loads its XAML
 * layout.
 */
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews {
    /// <summary>
    /// WirelessConfirmConnectMethodPopupView.xaml の相互作用ロジック
    /// </summary>
    public partial class WirelessConfirmConnectMethodPopupView : UserControl {
        public WirelessConfirmConnectMethodPopupView() {
            this.InitializeComponent();
        }
    }
}
