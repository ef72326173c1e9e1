using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    public partial class AutoRomUpdateNotSetView : UserControl
    {
        /// <summary>
        /// The automatic firmware update question; its two buttons are bound in the XAML.
        /// </summary>
        public AutoRomUpdateNotSetView()
        {
            this.InitializeComponent();
        }
    }
}
