namespace Selnevel.IJ.EvleBex.WPF.View.Views {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class WebTRLView : UserControl {
        /// <summary>
        /// Focus is deferred to Loaded; the button can only receive keyboard focus once the view is
        /// in the visual tree.
        /// </summary>
        public WebTRLView() {
            this.InitializeComponent();
            this.Loaded += this.WebTRLView_Loaded;
        }

        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Provides the arguments of the event.</param>
        private void WebTRLView_Loaded(object sender, RoutedEventArgs e) {
            // Keyboard focus goes straight to the manual button.
            Keyboard.Focus(this.manualButton);
        }
    }
}
