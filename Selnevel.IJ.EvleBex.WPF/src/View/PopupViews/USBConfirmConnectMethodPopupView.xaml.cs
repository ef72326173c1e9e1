/*
 * Code-behind for the popup confirming a USB connection method; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews {

    /// <summary>
    /// USBConfirmConnectMethodPopupView.xaml の相互作用ロジック
    /// </summary>
    public partial class USBConfirmConnectMethodPopupView : UserControl {
        public USBConfirmConnectMethodPopupView() {
            this.InitializeComponent();
        }
    }
}
