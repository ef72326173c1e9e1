/*
 * Network picker popup for the not-connected case; once loaded, it gives keyboard focus to the
 * combo box of its embedded ssidViewBase.
 */
using System.Windows;
using System.Windows.Input;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews {
    /// <summary>
    /// SelectSsidNotConnectedPopupView.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectSsidNotConnectedPopupView {
        public SelectSsidNotConnectedPopupView() {
            this.InitializeComponent();

            this.Loaded += new RoutedEventHandler(SelectSsidNotConnectedPopupView_Loaded);
        }

        void SelectSsidNotConnectedPopupView_Loaded(object sender, RoutedEventArgs e) {
            Keyboard.Focus(this.ssidViewBase.comboBox);
        }
    }
}
