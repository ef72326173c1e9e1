/*
 * Network picker popup for the 5 GHz case; once loaded, it gives keyboard focus to the combo box
 * of its embedded ssidViewBase.
 */
using System.Windows;
using System.Windows.Input;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews {
    /// <summary>
    /// SelectSsid5GHzPopupView.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectSsid5GHzPopupView {
        public SelectSsid5GHzPopupView() {
            this.InitializeComponent();

            this.Loaded += new RoutedEventHandler(SelectSsid5GHzPopupView_Loaded);
        }

        void SelectSsid5GHzPopupView_Loaded(object sender, RoutedEventArgs e) {
            Keyboard.Focus(this.ssidViewBase.comboBox);
        }
    }
}
