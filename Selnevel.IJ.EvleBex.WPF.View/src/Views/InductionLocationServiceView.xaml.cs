namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    using System.Windows;
    using System.Windows.Input;
    using Selnevel.IJ.Common.View.Views;
    using Selnevel.IJ.EvleBex.WPF.View.Properties;

    /// <summary>
    /// InductionLocationServiceView.xaml の相互作用ロジック
    /// </summary>
    public partial class InductionLocationServiceView : DirectionFocusUserControl
    {
        /// <summary>
        /// Initializes a new instance of the InductionLocationServiceView class.
        /// </summary>
        public InductionLocationServiceView()
        {
            this.InitializeComponent();
            // Width and focus are set on Loaded because ActualWidth is only known after layout.
            this.Loaded += new RoutedEventHandler(this.InductionLocationServiceView_Loaded);
        }

        /// <summary>
        /// Called after window loaded
        /// </summary>
        /// <param name="sender">origin of the event</param>
        /// <param name="e">event arguments</param>
        private void InductionLocationServiceView_Loaded(object sender, RoutedEventArgs e)
        {
            // After layout, the button is widened to at least 239 units if its measured width is
            // narrower; wider buttons keep their size.
            if (this.locationServiceSetting.ActualWidth < 239d)
            {
                this.locationServiceSetting.Width = 239d;
            }

            // Keyboard focus starts on the location service button once the view is loaded, so it
            // can be used from the keyboard without a click.
            Keyboard.Focus(this.locationServiceSetting);
        }
    }
}
