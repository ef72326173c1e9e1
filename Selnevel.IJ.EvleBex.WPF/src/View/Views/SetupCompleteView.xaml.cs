/*
 * Shows the setup-complete screen and, once it has loaded, widens the test-print button to at
 * least 239 units.
 */
using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// SetupCompleteView.xaml の相互作用ロジック
    /// </summary>
    public partial class SetupCompleteView : UserControl
    {
        public SetupCompleteView()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(this.SetupCompleteView_Loaded);
        }
        /// <summary>
        /// 初期化後の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetupCompleteView_Loaded(object sender, RoutedEventArgs e)
        {
            // ActualWidth is only known after layout, which is why this check runs in Loaded; a
            // button laid out at 200 gets Width 239, while one at 260 keeps its width.
            if(this.testPrintButton.ActualWidth < 239)
            {
                this.testPrintButton.Width = 239;
            }
        }
    }
}
