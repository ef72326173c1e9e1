/*
 * Only loads its XAML; the instruction screen has no logic in code.
 */
using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// WCKeyPushInstructionView.xaml 的交互逻辑
    /// </summary>
    public partial class WCKeyPushInstructionView : UserControl
    {
        public WCKeyPushInstructionView()
        {
            InitializeComponent();
        }
    }
}
