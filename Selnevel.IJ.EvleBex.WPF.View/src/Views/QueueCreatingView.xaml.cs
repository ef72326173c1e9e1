/*
 * Code-behind that only builds the control's markup-defined content.
 */
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    public partial class QueueCreatingView : UserControl
    {
        public QueueCreatingView()
        {
            this.InitializeComponent();
        }
    }
}
