namespace Selnevel.IJ.EvleBex.WPF.View.Views {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class WebTRLWithBackButtonView : UserControl {
        /// <summary>
        /// Same pattern as the other manual pages: focus waits for Loaded, since the button is not
        /// yet in the visual tree during construction.
        /// </summary>
        public WebTRLWithBackButtonView() {
            this.InitializeComponent();
            this.Loaded += this.WebTRLWithBackButtonView_Loaded;
        }

        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Provides the arguments of the event.</param>
        private void WebTRLWithBackButtonView_Loaded(object sender, RoutedEventArgs e) {
            // Keyboard focus lands on the manual button, not on the back button.
            Keyboard.Focus(this.manualButton);
        }
    }
}
