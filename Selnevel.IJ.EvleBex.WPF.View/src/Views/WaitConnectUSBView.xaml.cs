/*
 * Code-behind for a wait-for-USB-connection page that loads its XAML and, once loaded, puts
 * keyboard focus on manualButton.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Selnevel.IJ.Common.View.Views;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summery>
    /// WaitConnectUSBView.xaml の相互作用ロジック
    /// </summery>
    public partial class WaitConnectUSBView : UserControl
    {
        #region Constructor

        /// <summary>
        /// <see cref="WaitConnectUSBView"/>クラスの新しいインスタンスを初期化します
        /// </summary>
        public WaitConnectUSBView()
        {
            ////リソースXAMLを読込む
            this.InitializeComponent();
            // Focus is deferred to Loaded because Keyboard.Focus cannot focus an element that is
            // not yet in a loaded visual tree.
            this.Loaded += this.WaitConnectUSBView_Loaded;
        }
        #endregion Constructor

        #region Eyvent Handler
        private void WaitConnectUSBView_Loaded(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(this.manualButton);
        }

        #endregion Eyvent Handler
    }
}
