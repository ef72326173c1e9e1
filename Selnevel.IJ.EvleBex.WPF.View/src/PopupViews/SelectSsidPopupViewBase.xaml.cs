using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    using Selnevel.IJ.Common.View.Views;

    /// <summary>
    /// SelectSsidPopupViewBase の相互作用ロジック
    /// </summary>
    public partial class SelectSsidPopupViewBase : DirectionFocusUserControl
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SelectSsidPopupViewBase()
        {
            this.InitializeComponent();

            this.Loaded += this.SelectSsidPopupViewBase_Loaded;
        }
        #endregion コンストラクタ

        #region イベントファンクション
        /// <summary>
        /// SelectSsidPopupView Loadedイベントファンクション
        /// </summary>
        /// <param name="sender">イベント指定オブジェクト</param>
        /// <param name="e">イベント引数クラス</param>
        private void SelectSsidPopupViewBase_Loaded(object sender, RoutedEventArgs e)
        {
            // Row 0 serves as the measure for both row width and row height, so the sizing is
            // skipped when no row has been generated yet.
            DataGridRow row = (DataGridRow)this.dataGrid.ItemContainerGenerator.ContainerFromIndex(0);
            if (row == null)
            {
                return;
            }

            // When the rows are narrower than the grid, the last column is given a star width so
            // that it takes up the remaining space.
            if (row.ActualWidth < this.dataGrid.ActualWidth)
            {
                this.lastColumn.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            }

            DataGridColumnHeader dataGridColumnHeader = (DataGridColumnHeader)this.dataGrid.Columns.ElementAtOrDefault(0).Header;
            // The height fits the header plus five and a half rows, so the half-visible row shows
            // that the list scrolls. For example, with borders of 1, a header of 24 and rows of
            // 20, the height is 1+24+0+110+1=136.
            this.dataGrid.Height = this.dataGrid.BorderThickness.Top + dataGridColumnHeader.ActualHeight + dataGridColumnHeader.BorderThickness.Bottom + (row.ActualHeight * 5.5) + this.dataGrid.BorderThickness.Bottom;
        }

        /// <summary>
        /// DataGrid, DataGridRow, Item化したコントロールのフォーカス制御
        /// DataGridにキーボード押下によるフォーカス、選択項目の表示更新を行わせるための処理
        /// </summary>
        /// <param name="sender">スクロールビューイベント指定オブジェクト</param>
        /// <param name="e">イベント引数クラス</param>
        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so only an index within range reaches
            // the row lookup.
            if (this.dataGrid.SelectedIndex >= 0 && this.dataGrid.SelectedIndex < this.dataGrid.Items.Count)
            {
                // Getting the DataGridRow
                DataGridRow row = (DataGridRow)this.dataGrid.ItemContainerGenerator.ContainerFromIndex(this.dataGrid.SelectedIndex);
                // ContainerFromIndex returns null for rows that have no generated container.
                // Moving focus onto the selected row keeps keyboard focus on the same row as the
                // selection.
                if (row != null && row.IsFocused == false)
                {
                    row.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                }
            }
        }

        /// <summary>
        /// DataGrid Preview Keydowns Keyboard event
        /// </summary>
        /// <param name="sender">PreviewKeyDown イベント指定オブジェクト</param>
        /// <param name="e">PreviewKeyDown イベント引数クラス</param>
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {  
            // Handled defaults to true, so every key not listed below is swallowed before the
            // grid's own key handling sees it.
            e.Handled = true;

            // Tab / Up / Down / Left / Right / Enter / Alt キーの場合のみ、
            // e.Handled を false に戻して DirectionFocusVertical でフォーカス移動を行う。
            // それ以外のキーは処理済みとして無視する。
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

                base.DirectionFocusVertical(sender, e);
            }
        }

        /// <summary>
        /// DataGrid　獲得フォーカスのイベント
        /// </summary>
        /// <param name="sender">DataGrid GotFocus イベントオブジェクト</param>
        /// <param name="e">DataGrid GotFocus イベント引数クラス</param>
        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            // 引数の型から行を検知
            DataGridRow row = e.OriginalSource as DataGridRow;

            // 選択
            if (row != null)
            {
                // Selecting a row as soon as it gains focus works together with SelectionChanged,
                // so selection and keyboard focus keep following each other.
                row.IsSelected = true;
            }
        }
        #endregion イベントファンクション
    }
}
