/*
 * Remaps arrow keys onto WPF focus traversal for screens that derive from this control: left and
 * right move focus up and down, and up and down move it left and right. Both public handlers are
 * meant to be wired to KeyDown on buttons or data grids, and they mark the key as handled before
 * passing the sender and direction to one shared helper. For a DataGrid, focus moves from the row
 * of the selected item, and for any other element it moves from the sender itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selnevel.IJ.Common.View.Views
{
    /// <summary>
    /// Adding focus/direction action of cursor key function in a specific UserControl Class, by inheriting this calass.
    /// Use this class in the case of avoiding to add the same action to a lot of views.
    /// </summary>
    public class DirectionFocusUserControl : UserControl
    {
        /// <summary>
        /// Adding handling of directional buttons as an action to fix focus, by design
        /// Change focus by left/right cursor keys.
        /// </summary>
        /// <param name="sender">TargetControl(Button or DataGrid)</param>
        /// <param name="e">key information of directional buttons (left/right cursor keys)</param>
        public void DirectionFocusVertical(object sender, KeyEventArgs e)
        {
            if (e?.Key == Key.Left)
            {
                // Marking the event handled stops it from routing to later handlers, so the
                // control's own arrow-key handling does not also run after the custom move.
                e.Handled = true;
                this.CustomMoveFocus(sender, FocusNavigationDirection.Up);
            }

            if (e.Key == Key.Right)
            {
                e.Handled = true;
                this.CustomMoveFocus(sender, FocusNavigationDirection.Down);
            }
        }

        /// <summary>
        /// Adding handling of directional buttons as an action to fix focus, by design
        /// Change focus by up/down cursor keys.
        /// </summary>
        /// <param name="sender">TargetControl(Button or DataGrid)</param>
        /// <param name="e">key information of directional buttons (up/down cursor keys)</param>
        public void DirectionFocusHorizontal(object sender, KeyEventArgs e)
        {
            // The mapping is crossed on purpose: up requests Left and down requests Right, the
            // reverse pairing of the vertical handler above.
            if (e?.Key == Key.Up)
            {
                e.Handled = true;
                this.CustomMoveFocus(sender, FocusNavigationDirection.Left);
            }

            if (e.Key == Key.Down)
            {
                e.Handled = true;
                this.CustomMoveFocus(sender, FocusNavigationDirection.Right);
            }
        }

        /// <summary>
        /// Move Focus as tile in com_exe screen
        /// </summary>
        /// <param name="sender">as TargetControl(sender)</param>
        /// <param name="focusNavigationDirection">TraversalRequest:Request focus movement for traversal. </param>
        private void CustomMoveFocus(object sender, FocusNavigationDirection focusNavigationDirection)
        {
            // When SelectedIndex is -1, or the selected row has not been generated yet,
            // ContainerFromIndex gives null and focus stays where it is.
            DataGrid obj = sender as DataGrid;

            if (obj != null)
            {
                (obj.ItemContainerGenerator?.ContainerFromIndex(obj.SelectedIndex) as DataGridRow)?.MoveFocus(new TraversalRequest(focusNavigationDirection));
            }
            else
            {
                (sender as FrameworkElement)?.MoveFocus(new TraversalRequest(focusNavigationDirection));
            }
        }
    }
}
