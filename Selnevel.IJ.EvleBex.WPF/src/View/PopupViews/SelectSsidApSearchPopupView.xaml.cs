/*
 * Network picker popup for the access point search step; once loaded, it gives keyboard focus to
 * the combo box of its embedded ssidViewBase.
 */
using System.Windows;
using System.Windows.Input;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews {
    /// <summary>
    /// SelectSsidApSearchPopupView.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectSsidApSearchPopupView {
        public SelectSsidApSearchPopupView() {
            this.InitializeComponent();

            this.Loaded += new RoutedEventHandler(SelectSsidApSearchPopupView_Loaded);
        }

        void SelectSsidApSearchPopupView_Loaded(object sender, RoutedEventArgs e) {
            Keyboard.Focus(this.ssidViewBase.comboBox);
        }
    }
}
