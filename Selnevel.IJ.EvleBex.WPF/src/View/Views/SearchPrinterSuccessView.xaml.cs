/*
 * Handles layout and keyboard use of the printer search results grid. On load it fixes the grid
 * height, moves focus into the grid and stretches the last column when the rows are narrower than
 * the grid. Only navigation keys get through to DirectionFocusVertical, and focus and selection
 * follow each other.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
	/// <summary>
	/// SearchPrinterSuccessView.xaml の相互作用ロジック
	/// </summary>
	public partial class SearchPrinterSuccessView : DirectionFocusUserControl
	{
		public SearchPrinterSuccessView()
		{
			InitializeComponent();
			this.Loaded += SearchPrinterSuccessView_Loaded;
		}

		private void SearchPrinterSuccessView_Loaded(object sender, RoutedEventArgs e)
		{
			//DataGrid サイズ変更（高さ）
			dataGrid.Height = 248.5;
			dataGrid.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));

			//DataGrid サイズ変更（幅）
			if (((DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(0)).ActualWidth < dataGrid.ActualWidth)
			{
				// With star width, the last column absorbs the leftover space, so in a 500-wide
				// grid, 400-wide rows grow until they reach its edge.
				lastColumn.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
			}

		}

		private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Every key is marked handled first, so keys outside the list below never reach the
			// grid; only the listed keys are released and passed on.
			e.Handled = true;

			//矢印キー入力、更新ボタン用独自処理
			if (e.Key == Key.Tab ||
				 e.Key == Key.Up ||
				 e.Key == Key.Down ||
				 e.Key == Key.Left||
				 e.Key == Key.Right ||
				 e.Key == Key.Return ||
				 e.SystemKey == Key.RightAlt || 
				 e.SystemKey == Key.LeftAlt)
			{
				e.Handled = false;
				DirectionFocusVertical(sender, e);
			}
		}	

		/// <summary>
		/// GotFocusイベント
		/// フォーカスを得たのがDataGridRowの場合、IsSelected=Trueに設定
		/// </summary>
		private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
		{
			DataGridRow row = e.OriginalSource as DataGridRow;
			if (row != null)
			{
				// Focusing a row selects it, and DataGrid_SelectionChanged then finds that the row
				// already has focus, so the two handlers do not bounce back and forth.
				row.IsSelected = true;
			}
		}

		/// <summary>
		/// SelectionChangedイベント
		/// 選択行が変わった場合、その行にフォーカスが無ければフォーカスを移動する.
		/// </summary>
		private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			DataGridRow row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(dataGrid.SelectedIndex);
			// With no selection, SelectedIndex is -1, ContainerFromIndex returns null and
			// row?.IsFocused yields null, which does not equal false, so no focus move is tried.
			if (row?.IsFocused == false)
			{
				row.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
			}
		}
	}
}
