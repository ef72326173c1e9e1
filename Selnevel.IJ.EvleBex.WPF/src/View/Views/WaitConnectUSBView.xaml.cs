/*
 * Shows the wait-for-USB screen from its XAML and, once loaded, moves keyboard focus to the manual
 * button so keyboard users start there.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// WaitConnectUSBView.xaml 的交互逻辑
    /// </summary>
    public partial class WaitConnectUSBView : UserControl
    {
        public WaitConnectUSBView()
        {
            InitializeComponent();
            this.Loaded += WaitConnectUSBView_Loaded;
        }

        private void WaitConnectUSBView_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus is set here, not in the constructor, because the button must be loaded before
            // Keyboard.Focus takes effect.
            Keyboard.Focus(this.manualButton);
        }
    }
}
