/*
 * Sizes a data grid and controls its keyboard behavior. On load it focuses the first element,
 * stretches the last column when the first row is narrower than the grid, and sets the grid height
 * to show the header plus six and a half rows. Key presses inside the grid are swallowed except
 * Tab, arrows, Return and Alt, which go to the inherited DirectionFocusVertical. GotFocus and
 * SelectionChanged keep the focused row and the selected row in step.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Selnevel.IJ.Common.View.Views;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    public partial class SearchPrinterSuccessView : DirectionFocusUserControl
    {
        public SearchPrinterSuccessView()
        {
            this.InitializeComponent();
            Loaded += SearchPrinterSuccessView_Loaded;
        }

        private void SearchPrinterSuccessView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            dataGrid.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));

            // The first row's container is the size reference; on Loaded its ActualWidth and
            // ActualHeight reflect layout.
            DataGridRow row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(0);
            if (row.ActualWidth < dataGrid.ActualWidth)
            {
                // A star width lets the last column take the leftover space, so rows span the
                // grid.
                lastColumn.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            }
            DataGridColumnHeader header = (DataGridColumnHeader)dataGrid.Columns.ElementAtOrDefault(0).Header;
            // For example, with 1px grid borders, a 24px header with a 1px bottom border and 20px
            // rows: 1+24+1+130+1 = 157, so half of a seventh row shows.
            dataGrid.Height = dataGrid.BorderThickness.Top
                + header.ActualHeight
                + header.BorderThickness.Bottom
                + row.ActualHeight * 6.5
                + dataGrid.BorderThickness.Bottom;
        }

        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Every key starts as handled, so only the keys listed below reach the grid's own
            // handling.
            e.Handled = true;
            if (e.Key == Key.Tab ||
                e.Key == Key.Up ||
                e.Key == Key.Down ||
                e.Key == Key.Left ||
                e.Key == Key.Right ||
                e.Key == Key.Return ||
                e.SystemKey == Key.RightAlt ||
                e.SystemKey == Key.LeftAlt)
            {
                e.Handled = false;
                DirectionFocusVertical(sender, e);
            }
        }

        private void DataGrid_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            var row = e.OriginalSource as DataGridRow;
            if (row != null)
            {
                // Selecting the row that receives focus makes the selection follow keyboard focus.
                row.IsSelected = true;
            }
        }

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataGridRow row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(dataGrid.SelectedIndex);
            // With no selection or no generated container, row is null and the comparison is
            // false, so nothing moves; an already focused row is left alone.
            if (row?.IsFocused == false)
            {
                row.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            }
        }
    }
}
