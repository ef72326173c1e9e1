/*
 * Code-behind whose constructor only builds the control's markup-defined content.
 */
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    public partial class SearchPrinterAfterDriverInstallView : UserControl
    {
        public SearchPrinterAfterDriverInstallView()
        {
            this.InitializeComponent();
        }
    }
}
