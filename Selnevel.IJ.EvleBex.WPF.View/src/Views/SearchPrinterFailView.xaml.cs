/*
 * Shows the search-failed screen; the constructor only loads the XAML layout and adds no logic.
 */
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// SearchPrinterFailView.xaml の相互作用ロジック
    /// </summary>
    public partial class SearchPrinterFailView : UserControl
    {
        public SearchPrinterFailView()
        {
            InitializeComponent();
        }

    }
}
