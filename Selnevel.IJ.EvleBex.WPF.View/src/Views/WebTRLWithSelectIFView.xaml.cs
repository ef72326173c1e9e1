namespace Selnevel.IJ.EvleBex.WPF.View.Views {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class WebTRLWithSelectIFView : UserControl {
        /// <summary>
        /// Focus is set on Loaded rather than in the constructor, because the manual button cannot
        /// take keyboard focus before the view is in the visual tree.
        /// </summary>
        public WebTRLWithSelectIFView() {
            this.InitializeComponent();
            this.Loaded += this.WebTRLWithSelectIFView_Loaded;
        }

        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Provides the arguments of the event.</param>
        private void WebTRLWithSelectIFView_Loaded(object sender, RoutedEventArgs e) {
            // Keyboard.Focus gives the manual button keyboard focus, so Enter opens the manual.
            Keyboard.Focus(this.manualButton);
        }
    }
}
