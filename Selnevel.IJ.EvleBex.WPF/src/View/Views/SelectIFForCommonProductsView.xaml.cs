/*
 * Interface-choice screen for common products; it derives from DirectionFocusUserControl and only
 * loads its XAML layout.
 */
using Selnevel.IJ.EvleBex.WPF.ViewModel.MyUserControl;
using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    public partial class SelectIFForCommonProductsView : DirectionFocusUserControl
    {
        public SelectIFForCommonProductsView()
        {
            InitializeComponent();
        }
    }
}
