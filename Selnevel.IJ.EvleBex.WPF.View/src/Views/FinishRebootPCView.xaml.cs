/*
 * Code-behind for the reboot-on-finish screen, which only loads its XAML-defined content.
 */
namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Achieve function in FinishRebootPC screen.
    /// </summary>
    public partial class FinishRebootPCView : UserControl
    {
        public FinishRebootPCView()
        {
            InitializeComponent();
        }
    }
}
