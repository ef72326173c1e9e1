/*
 * Code-behind for a user control that, once loaded, gives keyboard focus to the element named msg.
 */
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    public partial class EulaView : UserControl
    {
        public EulaView()
        {
            this.InitializeComponent();
            // Focus is set on Loaded, after the control is in the visual tree.
            Loaded += EulaView_Loaded;
        }

        private void EulaView_Loaded(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(msg);
        }
    }
}
