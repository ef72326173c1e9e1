namespace Selnevel.IJ.EvleBex.WPF.View.Views {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class WelcomeView : UserControl {
        public WelcomeView() {
            this.InitializeComponent();
            this.Loaded += this.WelcomeView_Loaded;
        }

        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Provides the arguments of the event.</param>
        private void WelcomeView_Loaded(object sender, RoutedEventArgs e) {
            // ActualWidth is only measured after layout, which is why this runs on Loaded; the
            // button is widened to at least 239 but never narrowed.
            if(this.startButton.ActualWidth < 239) {
                this.startButton.Width = 239;
            }
            // Focus is set after any resize, so the start button receives Enter.
            Keyboard.Focus(this.startButton);
        }
    }
}
