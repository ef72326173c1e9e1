/*
 * After the view loads, widens the test print button to at least 239 units.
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
            // ActualWidth is only measured after layout, which is done by the time Loaded fires.
            Loaded += SetupCompleteView_Loaded;
        }

        /// <summary>
        /// 画面ロード時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetupCompleteView_Loaded(object sender, RoutedEventArgs e)
        {
            // ボタン幅が最小値に満たない場合、ボタンのサイズ変更
            if (testPrintButton.ActualWidth < 239)
            {
                // For example, a measured width of 180 becomes 239, while 250 is left unchanged.
                testPrintButton.Width = 239;
            }
        }
    }
}
